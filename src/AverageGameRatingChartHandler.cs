using UnityEngine;
using I2.Loc;

public class AverageGameRatingChartHandler : MonoBehaviour {

	public WMG_Axis_Graph grph;
	public WMG_Series[] ser;

	public _main globs;
	public Project t;
	private int updatenum;
	
	// Update is called once per frame
	void Update () 
	{
		updatenum++;
		// Rebuilds about every 500 frames, so the chart follows new releases without rebuilding
		// every frame.
		if(updatenum>500)
		{
			OnEnable ();
			updatenum = 0;
		}
	}

	void OnEnable() 
	{
		globs = _main.vars ();
		if (globs.completedVideoGames.Count > 0) {
			grph.gameObject.SetActive (true);
			grph.Init ();
			int years = 2;
			// A year is 336 days. There are always at least two points; from year 2 on, one per
			// elapsed year plus one, capped at 26. E.g. day 1000 is year 2, so years is 3.
			if (Mathf.FloorToInt (globs.day / 336) >= years) {
				years = 1 +  Mathf.Min (25,Mathf.FloorToInt (globs.day / 336));
			}
			int offset = 0;
			grph.xAxis.AxisNumTicks = years;
			// Past year 25 the window slides: day 10080 is year 30, offset 5, labels Y6 to Y31.
			if (Mathf.FloorToInt (globs.day / 336) > 25) {
				offset = Mathf.FloorToInt (globs.day / 336) - 25;
			}
			WMG_List<Vector2> points = new WMG_List<Vector2> ();
			for (int i = 0; i < years; i++) {
				
				///start year details
				float totalscore = 0f;
				float gamesreleased = 0;
				float averagescore = 0f;
				for (int j = 0; j < globs.completedVideoGames.Count; j++) {
					// Every game started in or before this year counts, so each point is a running
					// average, not that year's alone.
					if (Mathf.FloorToInt (globs.completedVideoGames [j].startDate / 336) <= offset + i) {
						totalscore += (globs.completedVideoGames [j].reviewScores [0] + globs.completedVideoGames [j].reviewScores [1]
						+ globs.completedVideoGames [j].reviewScores [2] + globs.completedVideoGames [j].reviewScores [3] + globs.completedVideoGames [j].reviewScores [4] + globs.completedVideoGames [j].reviewScores [5]) / 6;
						gamesreleased++;
					}
				}
		
				//check this year for parameters
				if (gamesreleased == 0) {
					averagescore = 0;
				} else {
					averagescore = totalscore / gamesreleased;
				}
			
			
				//use parameters to determine how the line should show
				points.Add (new Vector2 ((i + 1), averagescore));
			}
			ser [0].pointValues.SetList (points);
	
			WMG_List<string> axislabels = new WMG_List<string> ();
			for (int i = 0; i < years; i++) {
				axislabels.Add ("Y" + (offset + i + 1));
			}
			// Set series and axis labels
			ser [0].seriesName =  LocalizationManager.GetTermTranslation("Average Rating");
			grph.xAxis.axisLabels = axislabels;
			// Make the graph update with the new values
			grph.Refresh ();
		}else{
			grph.gameObject.SetActive (false);
		}
	}
}
