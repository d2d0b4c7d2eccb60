/*
 * Plays the main menu through the host, checking the new-company form, saving, listing, loading,
 * deleting, rebuilding the save index, and settings that survive a restart. Saves are made in one
 * run; p.Restart then starts another run that rereads the index and the preferences from disk.
 * Rows are checked against the static SavedGamesManager lists and against the files in the save
 * folder. The Do helper here also fails on the host's replies for missing or inactive objects, so
 * a wrong path cannot pass as a no-op.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's jobs played through the host: new company, save, list, load,
/// delete, rebuild the index, settings kept across runs.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// This is the path prefix of the load list's rows. The host addresses the first row as
	/// Row(Clone) and the second as Row(Clone)#2.
	/// </summary>
	const string Rows = "Canvas/Load/Saves/Viewport/Content/";
	const string Options = "Canvas/Settings/Options/";

	static _main G => _main.vars();

	/// <summary>
	/// Runs the commands in order and joins their replies before making any check.
	/// </summary>
	static string Do(Play p, params string[] cmds)
	{
		string o = "";
		foreach (string c in cmds)
			o += p.Do(c);
		Assert.True(!o.Contains("Exception"), o);
		Assert.DoesNotContain("no object at", o);
		Assert.DoesNotContain("not active:", o);
		return o;
	}

	/// <summary>
	/// Plays a few days at the fast speed, then saves through the in-game menu.
	/// </summary>
	static void PlayAndSave(Play p, int days)
	{
		// Polls in 0.1-second waits until the day reaches the target, so it may end a little past
		// it. It then pauses and saves from the in-game menu, which is left open.
		int to = G.day + days;
		Do(p, "click Canvas/TopBar/Speed/Fast");
		while (G.day < to)
			Do(p, "wait 0.1");
		Do(p, "click Canvas/TopBar/Speed/Pause", "click Canvas/TopBar/Menu", "click Canvas/GameMenu/Body/Save");
	}

	static void QuitToMenu(Play p)
	{
		// Quit opens the confirm, and Yes leaves for the main menu.
		Do(p, "click Canvas/TopBar/Menu", "click Canvas/GameMenu/Body/Quit", "click Canvas/GameMenu/Body/QuitConfirm/Yes");
		Assert.NotNull(Ui.Find("Canvas/Main/Buttons"));
	}

	/// <summary>
	/// The text the host shows at path (line breaks shown as " | ").
	/// </summary>
	static string Text(Play p, string path)
	{
		// The first reply line must be the path, a space and a quoted value; the result lies
		// between the first quote and the last. For path X, the line X "Off" starts at index 3
		// with length 6 − 1 − 2 = 3, giving Off.
		string o = p.Do("show " + path).Split('\n')[0];
		Assert.StartsWith(path + " \"", o);
		return o.Substring(path.Length + 2, o.LastIndexOf('"') - path.Length - 2);
	}

	static string Shown(string meta)
	{
		// Matches the list's display of meta text, where line breaks appear as " | ".
		return meta.Replace("\n", " | ");
	}

	static int RowCount()
	{
		return Ui.Find(Rows.TrimEnd('/')).transform.childCount;
	}

	[Fact]
	public void NewCompanyStartsTheGameAndAnEmptyNameDoesNothing()
	{
		Play p = new Play();
		// With only a studio name set, Start keeps the form open. Once a player name is added, the
		// game starts with 100 cash in slot 1.
		Do(p, "click Canvas/Main/Buttons/NewGame", "set Canvas/NewGame/StudioName Acme", "click Canvas/NewGame/Start");
		Assert.StartsWith("Canvas/NewGame", p.Do("show Canvas/NewGame"));
		Do(p, "set Canvas/NewGame/PlayerName Ann", "set Canvas/NewGame/Difficulty 2", "click Canvas/NewGame/Start", "wait 1");
		Assert.NotNull(Ui.Find("Canvas/TopBar"));
		Assert.Equal("Acme", G.studioname);
		Assert.Equal("Ann", G.playername);
		Assert.Equal(2, G.difficulty);
		Assert.Equal(100f, G.money);
		Assert.Equal(1, G.saveslotnumber);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}

	[Fact]
	public void SaveWritesASlotAndAnIndexEntry()
	{
		Play p = Play.NewCompany();
		PlayAndSave(p, 3);
		Assert.True(File.Exists(Path.Combine(p.dir, "1.txt")));
		Assert.Equal(new[] { "1" }, SavedGamesManager.filenames);
		Assert.StartsWith("Acme\n", SavedGamesManager.filemetainfo[0]);
		// Meta text begins with the studio name and holds the day of the month, day % 28 + 1; for
		// example, day 31 shows /4/.
		Assert.Contains("/" + (G.day % 28 + 1) + "/", SavedGamesManager.filemetainfo[0]);
		QuitToMenu(p);
		// Restart rereads the index from disk, so the slot list and the slot number survive into
		// the new run.
		p.Restart();
		Assert.Equal(new[] { "1" }, SavedGamesManager.filenames);
		Assert.Equal(1, SavedGamesManager.saveslotnumber);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}

	/// <summary>
	/// A company saved twice, days apart, still in the game.
	/// </summary>
	static Play TwoSaves(out int day1, out int day2)
	{
		Play p = Play.NewCompany();
		PlayAndSave(p, 3);
		day1 = G.day;
		// The first save leaves the menu open, so it is closed before play continues toward the
		// second save.
		Do(p, "click Canvas/GameMenu/Body/Close");
		PlayAndSave(p, 30);
		day2 = G.day;
		return p;
	}

	/// <summary>
	/// Two saves made in one run are listed in the next, and a row loads its own slot.
	/// </summary>
	[Fact]
	public void SavesAreListedAndARowLoadsItsOwnSlotInTheNextRun()
	{
		Play p = TwoSaves(out int day1, out int day2);
		// Cash and staff are read after the second save, because that is the state its row must
		// restore.
		float money2 = G.money;
		int staff = G.EmployeeData.Count;
		QuitToMenu(p);
		p.Restart();
		Do(p, "click Canvas/Main/Buttons/Load");
		Assert.Equal(2, RowCount());
		// Rows follow index order, so the first row shows slot 1's meta text and the second shows
		// slot 2's.
		Assert.Equal(Shown(SavedGamesManager.filemetainfo[0]), Text(p, Rows + "Row(Clone)/Text"));
		Assert.Equal(Shown(SavedGamesManager.filemetainfo[1]), Text(p, Rows + "Row(Clone)#2/Text"));
		Assert.StartsWith("Acme | ", Text(p, Rows + "Row(Clone)/Text"));
		Do(p, "click " + Rows + "Row(Clone)#2/Load");
		Assert.NotNull(Ui.Find("Canvas/TopBar"));
		Assert.Equal(day2, G.day);
		Assert.Equal(money2, G.money);
		Assert.Equal("Acme", G.studioname);
		Assert.Equal(staff, G.EmployeeData.Count);
		Assert.Equal(7, G.Locations.Count);
		Assert.True(G.Locations[0].owned);
		Assert.True(G.loadedgame);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}

	/// <summary>
	/// Loading another slot in the same run reads that slot's file, not the reader still open on
	/// the first one (_SaveManager._LoadGlobs).
	/// </summary>
	[Fact]
	public void ASecondLoadInOneRunReadsItsOwnSlot()
	{
		Play p = TwoSaves(out int day1, out int day2);
		QuitToMenu(p);
		Do(p, "click Canvas/Main/Buttons/Load", "click " + Rows + "Row(Clone)/Load");
		Assert.Equal(day1, G.day);
		QuitToMenu(p);
		Do(p, "click Canvas/Main/Buttons/Load", "click " + Rows + "Row(Clone)#2/Load");
		Assert.Equal(day2, G.day);
	}

	[Fact]
	public void DeleteAsksThenCancelKeepsAndConfirmRemoves()
	{
		Play p = TwoSaves(out _, out _);
		QuitToMenu(p);
		// Delete only opens a confirm, and No closes it with the file and the index untouched.
		Do(p, "click Canvas/Main/Buttons/Load", "click " + Rows + "Row(Clone)/Delete");
		Assert.True(Ui.Find("Canvas/Load/ConfirmDelete").activeInHierarchy);
		Do(p, "click Canvas/Load/ConfirmDelete/No");
		Assert.False(Ui.Find("Canvas/Load/ConfirmDelete").activeInHierarchy);
		Assert.Equal(2, SavedGamesManager.filenames.Count);
		Assert.True(File.Exists(Path.Combine(p.dir, "1.txt")));
		// Close also keeps it, and goes back to the main menu.
		Do(p, "click " + Rows + "Row(Clone)/Delete", "click Canvas/Load/ConfirmDelete/Close");
		Assert.True(Ui.Find("Canvas/Main").activeInHierarchy);
		Assert.False(Ui.Find("Canvas/Load").activeInHierarchy);
		Assert.Equal(2, SavedGamesManager.filenames.Count);
		Do(p, "click Canvas/Main/Buttons/Load");
		Assert.Equal(2, RowCount());
		// Yes removes slot 1's file and index entry but keeps slot 2's, and the list is redrawn
		// with one row. Restart shows that the stored index dropped it too.
		Do(p, "click " + Rows + "Row(Clone)/Delete", "click Canvas/Load/ConfirmDelete/Yes");
		Assert.False(File.Exists(Path.Combine(p.dir, "1.txt")));
		Assert.True(File.Exists(Path.Combine(p.dir, "2.txt")));
		Assert.Equal(new[] { "2" }, SavedGamesManager.filenames);
		Assert.Equal(1, RowCount());
		Assert.Equal(Shown(SavedGamesManager.filemetainfo[0]), Text(p, Rows + "Row(Clone)/Text"));
		p.Restart();
		Assert.Equal(new[] { "2" }, SavedGamesManager.filenames);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}

	[Fact]
	public void RebuildIndexRenamesABadSlotAndKeepsTheGoodOnes()
	{
		Play p = Play.NewCompany();
		PlayAndSave(p, 2);
		QuitToMenu(p);
		// Writes a file in the save folder that does not parse as a save.
		File.WriteAllText(Path.Combine(p.dir, "7.txt"), "not a save {");
		Do(p, "click Canvas/Main/Buttons/RebuildIndex/Button");
		Assert.True(Ui.Find("Canvas/Main/Buttons/RebuildIndex/ConfirmCancel").activeInHierarchy);
		// Cancel leaves the bad file and the slot number untouched.
		Do(p, "click Canvas/Main/Buttons/RebuildIndex/ConfirmCancel/Cancel");
		Assert.True(File.Exists(Path.Combine(p.dir, "7.txt")));
		Assert.Equal(1, SavedGamesManager.saveslotnumber);
		// Confirming renames the unreadable file to .badtxt, keeps slot 1 in the index, sets the
		// slot number to 2, and returns to the main menu.
		Do(p, "click Canvas/Main/Buttons/RebuildIndex/Button", "click Canvas/Main/Buttons/RebuildIndex/ConfirmCancel/Confirm");
		Assert.True(File.Exists(Path.Combine(p.dir, "7.badtxt")));
		Assert.False(File.Exists(Path.Combine(p.dir, "7.txt")));
		Assert.Equal(new[] { "1" }, SavedGamesManager.filenames);
		Assert.Equal(2, SavedGamesManager.saveslotnumber);
		Assert.True(Ui.Find("Canvas/Main").activeInHierarchy);
		Do(p, "click Canvas/Main/Buttons/Load");
		Assert.StartsWith("Acme | ", Text(p, Rows + "Row(Clone)/Text"));
		Assert.Equal(1, RowCount());
		p.Restart();
		Assert.Equal(new[] { "1" }, SavedGamesManager.filenames);
		Assert.Equal(2, SavedGamesManager.saveslotnumber);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}

	[Fact]
	public void SettingsAreKeptAcrossARestartAndResetClearsThem()
	{
		Play p = new Play();
		const string Gr = Options + "Graphics/";
		Do(p, "click Canvas/Main/Buttons/Settings");
		// These are the defaults before any change.
		Assert.Equal("Off", Text(p, Gr + "AntiAliasing/Value"));
		Assert.Equal("Forced Only", Text(p, Gr + "AnisotropicFiltering/Value"));
		Assert.Equal("Enabled", Text(p, Gr + "Fullscreen/Value"));
		// Left on anti-aliasing goes from Off to 8X, and two clicks of Right on anisotropic
		// filtering go from Forced Only to Off. Left on VSync turns it off.
		Do(p, "click " + Gr + "AntiAliasing/Left", "click " + Gr + "AnisotropicFiltering/Right", "click " + Gr + "AnisotropicFiltering/Right",
			"click " + Gr + "VSync/Left", "set " + Options + "Sound/Music 10", "set " + Options + "Sound/Effects 5",
			"set " + Options + "UIScale 0.25", "click " + Gr + "Resolution");
		Assert.Equal("8X", Text(p, Gr + "AntiAliasing/Value"));
		Assert.Equal("Off", Text(p, Gr + "AnisotropicFiltering/Value"));
		// The third resolution button's label is kept, because the Resolution field must still
		// show it after the restart.
		string res = Text(p, "Canvas/Settings/Resolutions/Viewport/Content/ResolutionButton(Clone)#3/Text");
		// Fullscreen off, then a resolution, which turns it on again, then off.
		Do(p, "click " + Gr + "Fullscreen/Right", "click Canvas/Settings/Resolutions/Viewport/Content/ResolutionButton(Clone)#3");
		Assert.Equal("Enabled", Text(p, Gr + "Fullscreen/Value"));
		// Back and then quit end the run, so every value checked next must come from stored
		// preferences.
		Do(p, "click " + Gr + "Fullscreen/Right", "click Canvas/Settings/Back", "quit");
		p.Restart();
		Do(p, "wait 1", "click Canvas/Main/Buttons/Settings");
		Assert.Equal("8X", Text(p, Gr + "AntiAliasing/Value"));
		Assert.Equal("Off", Text(p, Gr + "AnisotropicFiltering/Value"));
		Assert.Equal("Disabled", Text(p, Gr + "Fullscreen/Value"));
		Assert.Equal("Disabled", Text(p, Gr + "VSync/Value"));
		Assert.Equal(10f, Ui.Find(Options + "Sound/Music").GetComponent<Slider>().value);
		Assert.Equal(5f, Ui.Find(Options + "Sound/Effects").GetComponent<Slider>().value);
		Assert.Equal(0.25f, Ui.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
		Assert.Equal(0.25f, Ui.Find(Options + "UIScale").GetComponent<Slider>().value);
		Assert.Equal(res, Text(p, Gr + "Resolution/Text"));
		// Reset, once confirmed, returns to the main menu and restores the defaults: anti-aliasing
		// Off, VSync Enabled and music at 20.
		Do(p, "click " + Options + "ResetPrefs", "click Canvas/Settings/ResetConfirm/Yes", "click Canvas/Main/Buttons/Settings");
		Assert.Equal("Off", Text(p, Gr + "AntiAliasing/Value"));
		Assert.Equal("Enabled", Text(p, Gr + "VSync/Value"));
		Assert.Equal(20f, Ui.Find(Options + "Sound/Music").GetComponent<Slider>().value);
		Assert.DoesNotContain("Exception", p.errors.ToString());
	}
}
