using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SavedGamesManager : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the save index from disk. It keeps each file whose name without ".txt" parses as an
	/// int and that holds all four tags. It writes the index, clears both recreate flags, then
	/// loads _MainMenu.
	/// </summary>
	public static void recreateSavedGamesList()
	{
		// The index file is dropped first so it is written afresh from what the slot files hold.
		if (ES2.Exists("filedata.txt"))
		{
			ES2.Delete("filedata.txt");
		}
		string[] files = ES2.GetFiles(string.Empty);
		global::System.Collections.Generic.List<int> list = new global::System.Collections.Generic.List<int>();
		for (int i = 0; i < files.Length; i++)
		{
			if (files[i].Length >= 1)
			{
				string text = files[i].Replace(".txt", string.Empty);
				try
				{
					int item;
					bool flag = int.TryParse(text, out item);
					if (flag)
					{
						list.Add(item);
					}
				}
				catch (Exception)
				{
					Debug.Log("Not a valid file " + files[i] + ", probably a .badtxt");
				}
			}
		}
		// Sorts numerically, so slot 2 is listed before slot 10, unlike a string sort.
		list.Sort();
		int num = 0;
		global::System.Collections.Generic.List<string> list2 = new global::System.Collections.Generic.List<string>();
		global::System.Collections.Generic.List<string> list3 = new global::System.Collections.Generic.List<string>();
		global::System.Collections.Generic.List<bool> list4 = new global::System.Collections.Generic.List<bool>();
		for (int j = 0; j < list.Count; j++)
		{
			try
			{
				// A slot missing any of these four tags is skipped without being renamed.
				if (ES2.Exists(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "difficulty" })) && ES2.Exists(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "studioname" })) && ES2.Exists(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "money" })) && ES2.Exists(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "day" })))
				{
					// num ends as the highest valid slot. With slots 3 and 7 the next slot number
					// is 8, and with none it is 1.
					if (list[j] > num)
					{
						num = list[j];
					}
					int num2 = ES2.Load<int>(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "day" }));
					string text2 = ES2.Load<string>(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "studioname" }));
					float num3 = ES2.Load<float>(string.Concat(new object[] { list[j], ".txt?tag=", list[j], "money" }));
					list2.Add(list[j].ToString());
					// The calendar uses 28-day months, 12 to a year (336 days), shown as
					// month/day/year. Day 0 gives "1/1/1" and day 365 gives "2/2/2".
					int num4 = Mathf.FloorToInt((float)(num2 / 336)) + 1;
					int num5 = Mathf.FloorToInt((float)(num2 / 28)) % 12 + 1;
					int num6 = num2 % 28 + 1;
					string text3 = string.Empty + num5 + "/" + num6 + "/" + num4;
					// Money is shown with two decimals and a K suffix, e.g. "$1,234.50K"; the
					// separators follow the current culture.
					string text4 = text2 + "\n" + text3 + " | $" + num3.ToString("N2") + "K";
					list3.Add(text4);
					// Every rebuilt entry is marked as a manual save, losing any earlier autosave
					// marking.
					list4.Add(false);
				}
			}
			catch (Exception)
			{
				// A slot whose load throws is renamed to .badtxt. That name no longer parses as an
				// int, so later rebuilds skip it.
				ES2.Rename(list[j] + ".txt", list[j] + ".badtxt");
				Debug.Log("Not a valid file " + list[j]);
			}
		}
		ES2.Save<string>(list2, "filedata.txt?tag=filenames");
		ES2.Save<string>(list3, "filedata.txt?tag=filemetainfo");
		ES2.Save<int>(num + 1, "filedata.txt?tag=saveslotnumber");
		ES2.Save<bool>(list4, "filedata.txt?tag=autosave");
		SavedGamesManager.filenames = list2;
		SavedGamesManager.filemetainfo = list3;
		SavedGamesManager.saveslotnumber = num + 1;
		SavedGamesManager.autosave = list4;
		// Both flags are reset and flushed before the scene change.
		PlayerPrefs.SetInt("recreateSaves", 0);
		PlayerPrefs.SetInt("recreateSavesGO", 0);
		PlayerPrefs.Save();
		global::UnityEngine.SceneManagement.SceneManager.LoadScene("_MainMenu");
	}

	/// <summary>
	/// Loads the index only when the filenames tag exists. Any exception is swallowed, so when a tag
	/// fails every list keeps its previous contents.
	/// </summary>
	public static void loaddata()
	{
		try
		{
			bool flag = ES2.Exists("filedata.txt?tag=filenames");
			if (flag)
			{
				// All four tags are read before any list is replaced, so the parallel lists stay the
				// same length.
				var names = ES2.LoadList<string>("filedata.txt?tag=filenames");
				var metainfo = ES2.LoadList<string>("filedata.txt?tag=filemetainfo");
				int slotnumber = ES2.Load<int>("filedata.txt?tag=saveslotnumber");
				SavedGamesManager.autosave = ES2.LoadList<bool>("filedata.txt?tag=autosave");
				SavedGamesManager.filenames = names;
				SavedGamesManager.filemetainfo = metainfo;
				SavedGamesManager.saveslotnumber = slotnumber;
			}
		}
		catch
		{
		}
		print(string.Concat(new object[]
		{
			SavedGamesManager.filenames.Count,
			" | ",
			SavedGamesManager.filemetainfo.Count
		}));
	}

	/// <summary>
	/// Appends one entry to each parallel list and saves all four tags. With more than 50
	/// autosaves, it then removes the lowest-indexed autosave.
	/// </summary>
	public static void addfile(string filename, string filemetainfoa, bool isauto)
	{
		SavedGamesManager.filenames.Add(filename);
		SavedGamesManager.filemetainfo.Add(filemetainfoa);
		SavedGamesManager.autosave.Add(isauto);
		ES2.Save<string>(SavedGamesManager.filenames, "filedata.txt?tag=filenames");
		ES2.Save<string>(SavedGamesManager.filemetainfo, "filedata.txt?tag=filemetainfo");
		ES2.Save<int>(SavedGamesManager.saveslotnumber, "filedata.txt?tag=saveslotnumber");
		ES2.Save<bool>(SavedGamesManager.autosave, "filedata.txt?tag=autosave");
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < SavedGamesManager.autosave.Count; i++)
		{
			if (SavedGamesManager.autosave[i])
			{
				num++;
			}
		}
		// At 51 autosaves the first flagged entry is removed, leaving 50; at most one is removed
		// per call.
		bool flag = num > 50;
		if (flag)
		{
			for (int j = 0; j < SavedGamesManager.autosave.Count; j++)
			{
				bool flag2 = SavedGamesManager.autosave[j];
				if (flag2)
				{
					num2 = j;
					SavedGamesManager.removefile(num2);
					j = int.MaxValue;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Deletes the slot file, then removes the same index from all three lists. indexnum must be in
	/// range, and saveslotnumber is left unchanged.
	/// </summary>
	public static void removefile(int indexnum)
	{
		ES2.Delete(SavedGamesManager.filenames[indexnum] + ".txt");
		SavedGamesManager.filenames.RemoveAt(indexnum);
		SavedGamesManager.filemetainfo.RemoveAt(indexnum);
		SavedGamesManager.autosave.RemoveAt(indexnum);
		ES2.Save<string>(SavedGamesManager.filenames, "filedata.txt?tag=filenames");
		ES2.Save<string>(SavedGamesManager.filemetainfo, "filedata.txt?tag=filemetainfo");
		ES2.Save<bool>(SavedGamesManager.autosave, "filedata.txt?tag=autosave");
	}

	/// <summary>
	/// filenames, filemetainfo and autosave are parallel: entry i of each describes the same slot,
	/// so they must stay equal in length and order.
	/// </summary>
	public static global::System.Collections.Generic.List<string> filenames = new global::System.Collections.Generic.List<string>();

	public static global::System.Collections.Generic.List<string> filemetainfo = new global::System.Collections.Generic.List<string>();

	public static global::System.Collections.Generic.List<bool> autosave = new global::System.Collections.Generic.List<bool>();

	public static int saveslotnumber = 0;
}
