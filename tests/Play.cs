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
