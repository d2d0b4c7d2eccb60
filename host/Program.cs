using System;
using System.IO;

/// <summary>
/// The console start: `--data DIR` (default data/ under the working directory) holds saves and
/// PlayerPrefs; commands come one a line on standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string dir = "data";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
			{
				dir = args[i + 1];
			}
		}
		Session session = new Session(Path.GetFullPath(dir));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(session.Do(line));
			if (line.Trim() == "quit")
			{
				return;
			}
		}
		Console.Write(session.Do("quit"));
	}
}
