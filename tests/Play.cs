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

	public Play()
	{
		Directory.CreateDirectory(dir);
		s = new Session(dir);
	}

	public string Do(string line)
	{
		return s.Do(line);
	}

	public Session Restart()
	{
		s = new Session(dir);
		return s;
	}
}
