using System;
using System.IO;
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
		s = new Session(dir);
	}

	public string Do(string line)
	{
		string o = s.Do(line);
		errors.Write(o);
		return o;
	}

	public Session Restart()
	{
		s = new Session(dir);
		return s;
	}
}
