// Stand-in for UniRate: counts rating events and prints when it would ask the player to rate (every 3rd prompting event).
using System;

public class UniRate
{
	public static UniRate Instance = new UniRate();
	public int eventCount;

	public void LogEvent(bool canPromptForRating)
	{
		eventCount++;
		if (canPromptForRating && eventCount % 3 == 0) Console.WriteLine("UniRate: would ask the player to rate the game");
	}
}
