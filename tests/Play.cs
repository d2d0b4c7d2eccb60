using System;
using System.IO;
using System.Collections.Generic;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh data folder and host session, played with the host's typed commands.
/// </summary>
public class Play
{
	public readonly string dir = Path.Combine(Path.GetTempPath(), "gst-" + Guid.NewGuid().ToString("N"));
	public Session s;
	/// <summary>
	/// Everything the session printed, errors included: the engine logs the game's exceptions
	/// instead of throwing them.
	/// </summary>
	public readonly StringWriter errors = new StringWriter();

	public Play()
	{
		Directory.CreateDirectory(dir);
		Console.SetError(errors);
		Restart();
	}

	/// <summary>
	/// A company founded through the main menu's new-game panel, with no exception on the way.
	/// </summary>
	public static Play NewCompany()
	{
		Play p = new Play();
		foreach (string c in new[] { "click Canvas/Main/Buttons/NewGame", "set Canvas/NewGame/PlayerName Ann", "set Canvas/NewGame/StudioName Acme", "click Canvas/NewGame/Start" })
			p.Do(c);
		Assert.DoesNotContain("Exception", p.errors.ToString());
		return p;
	}

	/// <summary>
	/// Plays at the game's 33x speed (under a day a frame) until the day counter reaches day, with
	/// no exception meanwhile.
	/// </summary>
	public void To(int day)
	{
		SpeedControls.superSpeed2X();
		while (_main.vars().day < day)
			Do("wait 0.05");
		Assert.DoesNotContain("Exception", errors.ToString());
	}

	public string Do(string line)
	{
		string o = s.Do(line);
		errors.Write(o);
		return o;
	}

	/// <summary>
	/// A new run of the program on the same folder. Statics outlive a run in this one process, so
	/// those that a run leaves behind and the next one reads start afresh, as in a new process.
	/// </summary>
	public Session Restart()
	{
		SavedGamesManager.filenames = new List<string>();
		SavedGamesManager.filemetainfo = new List<string>();
		SavedGamesManager.autosave = new List<bool>();
		SavedGamesManager.saveslotnumber = 0;
		_SaveManager.reader = null;
		_SaveManager.writer = null;
		s = new Session(dir);
		return s;
	}
}
