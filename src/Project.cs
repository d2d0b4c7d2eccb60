using System.Collections.Generic;

/// <summary>
/// One project: a game, an engine, a piece of hardware or an online game (type). The same fields
/// serve all of them; platforms, genres and themes hold -1 for an empty slot.
/// </summary>
[System.Serializable]
public class Project
{
	public string name = string.Empty;
	/// <summary>
	/// 0 game, 1 engine, 2 hardware, 3 online game.
	/// </summary>
	public int type;
	/// <summary>
	/// 0 in development, 1 pending, 2 released, 3 shut down (_main.Gamestatus).
	/// </summary>
	public int releasestatus;
	public int priceRange;
	public bool isBackedByPublisher;
	public int thirdpartyinvestment;
	public int[] adsliders = new int[3];
	public List<float> expense = new List<float>();
	public List<float> miscfloat = new List<float>();
	public float[] reviewScores = new float[6];
	public string[] reviewtext = new string[6];
	public int[] platforms = new int[]{-1,-1,-1};
	public int TechLevel;
	public int[] genres = new int[]{-1,-1};
	public int[] themes = new int[]{-1,-1};
	public int[] generatedPoints = new int[4];
	public int gameEngine;
	public int esrbRating;
	public float[] priceSensitivity = new float[4];
	public float publisherMinRating;
	public int publisherRequiredPrice;
	public float publisherPenalty;
	public int startDate, endDate;
	public float[] salesdata = new float[50];
	public float adjustedsaledatatoday;
	public float[] barvalues = new float[3];
}
