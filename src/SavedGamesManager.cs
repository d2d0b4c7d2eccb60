/*
 * Keeps the save-slot index as three static parallel lists (name, display info, autosave flag)
 * plus the next slot number, mirrored to tags in filedata.txt through ES2. recreateSavedGamesList
 * rebuilds the index by scanning numbered slot files, loaddata reads it back, and addfile and
 * removefile edit the lists and then rewrite the tags. The entries at one index in all three lists
 * describe the same save, so every change must touch all three lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SavedGamesManager : MonoBehaviour
{
	public static void recreateSavedGamesList()
	{
		if (ES2.Exists("filedata.txt"))
		{
			ES2.Delete("filedata.txt");
		}
		// A slot file is one whose name parses as an integer once ".txt" is removed.
		// "filedata.txt" and renamed ".badtxt" files fail that parse and are skipped.
		string[] files = ES2.GetFiles(string.Empty);
		List<int> slots = new List<int>();
		for (int i = 0; i < files.Length; i++)
		{
			if (files[i].Length >= 1)
			{
				string filename = files[i].Replace(".txt", string.Empty);
				try
				{
					int slot;
					if (int.TryParse(filename, out slot))
					{
						slots.Add(slot);
					}
				}
				catch (Exception)
				{
					Debug.Log("Not a valid file " + files[i] + ", probably a .badtxt");
				}
			}
		}
		// Sorted ascending, so the rebuilt index lists slots by number.
		slots.Sort();
		int highest = 0;
		List<string> names = new List<string>();
		List<string> metainfo = new List<string>();
		List<bool> autoflags = new List<bool>();
		for (int j = 0; j < slots.Count; j++)
		{
			try
			{
				// A slot missing any of these four tags is left out of the index, though its file
				// stays on disk.
				if (ES2.Exists(slots[j] + ".txt?tag=" + slots[j] + "difficulty") && ES2.Exists(slots[j] + ".txt?tag=" + slots[j] + "studioname") && ES2.Exists(slots[j] + ".txt?tag=" + slots[j] + "money") && ES2.Exists(slots[j] + ".txt?tag=" + slots[j] + "day"))
				{
					// highest ends as the highest valid slot. With slots 3 and 7 the next slot number
					// is 8, and with none it is 1.
					if (slots[j] > highest)
					{
						highest = slots[j];
					}
					int day = ES2.Load<int>(slots[j] + ".txt?tag=" + slots[j] + "day");
					string studio = ES2.Load<string>(slots[j] + ".txt?tag=" + slots[j] + "studioname");
					float money = ES2.Load<float>(slots[j] + ".txt?tag=" + slots[j] + "money");
					names.Add(slots[j].ToString());
					// The calendar has 12 months of 28 days (336 days a year), and the integer
					// division happens before FloorToInt. For example, day 365 gives year 2, month
					// 2 and day 2, shown as "2/2/2".
					int year = Mathf.FloorToInt(day / 336) + 1;
					int month = Mathf.FloorToInt(day / 28) % 12 + 1;
					int dayofmonth = day % 28 + 1;
					string date = string.Empty + month + "/" + dayofmonth + "/" + year;
					string info = studio + "\n" + date + " | $" + money.ToString("N2") + "K";
					metainfo.Add(info);
					autoflags.Add(false);
				}
			}
			catch (Exception)
			{
				// A slot whose tags fail to load is renamed to .badtxt, which the integer parse
				// above skips on later scans.
				ES2.Rename(slots[j] + ".txt", slots[j] + ".badtxt");
				Debug.Log("Not a valid file " + slots[j]);
			}
		}
		ES2.Save<string>(names, "filedata.txt?tag=filenames");
		ES2.Save<string>(metainfo, "filedata.txt?tag=filemetainfo");
		ES2.Save<int>(highest + 1, "filedata.txt?tag=saveslotnumber");
		ES2.Save<bool>(autoflags, "filedata.txt?tag=autosave");
		filenames = names;
		filemetainfo = metainfo;
		saveslotnumber = highest + 1;
		autosave = autoflags;
		// Clears both rebuild flags, then loads the main menu scene.
		PlayerPrefs.SetInt("recreateSaves", 0);
		PlayerPrefs.SetInt("recreateSavesGO", 0);
		PlayerPrefs.Save();
		SceneManager.LoadScene("_MainMenu");
	}

	/// <summary>
	/// Loads the index only when the filenames tag exists. Any exception is swallowed, so when a tag
	/// fails every list keeps its previous contents.
	/// </summary>
	public static void loaddata()
	{
		try
		{
			if (ES2.Exists("filedata.txt?tag=filenames"))
			{
				// All four tags are read before any list is replaced, so the parallel lists stay the
				// same length.
				var names = ES2.LoadList<string>("filedata.txt?tag=filenames");
				var metainfo = ES2.LoadList<string>("filedata.txt?tag=filemetainfo");
				int slotnumber = ES2.Load<int>("filedata.txt?tag=saveslotnumber");
				autosave = ES2.LoadList<bool>("filedata.txt?tag=autosave");
				filenames = names;
				filemetainfo = metainfo;
				saveslotnumber = slotnumber;
			}
		}
		catch
		{
		}
		print(filenames.Count + " | " + filemetainfo.Count);
	}

	/// <summary>
	/// Appends one entry to each list and rewrites all four tags. saveslotnumber is saved as it
	/// stands and is not advanced here. When more than 50 entries are autosaves, the first autosave
	/// in list order is removed, and only one is removed per call.
	/// </summary>
	public static void addfile(string filename, string filemetainfoa, bool isauto)
	{
		filenames.Add(filename);
		filemetainfo.Add(filemetainfoa);
		autosave.Add(isauto);
		ES2.Save<string>(filenames, "filedata.txt?tag=filenames");
		ES2.Save<string>(filemetainfo, "filedata.txt?tag=filemetainfo");
		ES2.Save<int>(saveslotnumber, "filedata.txt?tag=saveslotnumber");
		ES2.Save<bool>(autosave, "filedata.txt?tag=autosave");
		int autocount = 0;
		for (int i = 0; i < autosave.Count; i++)
		{
			if (autosave[i])
			{
				autocount++;
			}
		}
		if (autocount > 50)
		{
			for (int j = 0; j < autosave.Count; j++)
			{
				if (autosave[j])
				{
					removefile(j);
					j = int.MaxValue;
					break;
				}
			}
		}
	}

	/// <summary>
	/// indexnum is a list position, not a slot number. The slot's file is deleted, the entry is
	/// removed from all three lists, and three tags are rewritten, leaving saveslotnumber
	/// unchanged.
	/// </summary>
	public static void removefile(int indexnum)
	{
		ES2.Delete(filenames[indexnum] + ".txt");
		filenames.RemoveAt(indexnum);
		filemetainfo.RemoveAt(indexnum);
		autosave.RemoveAt(indexnum);
		ES2.Save<string>(filenames, "filedata.txt?tag=filenames");
		ES2.Save<string>(filemetainfo, "filedata.txt?tag=filemetainfo");
		ES2.Save<bool>(autosave, "filedata.txt?tag=autosave");
	}

	public static List<string> filenames = new List<string>();

	public static List<string> filemetainfo = new List<string>();

	public static List<bool> autosave = new List<bool>();

	/// <summary>
	/// Stays 0 until loaddata or recreateSavedGamesList sets it.
	/// </summary>
	public static int saveslotnumber = 0;
}
