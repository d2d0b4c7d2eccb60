/*
 * Fills two award boxes each time the panel is enabled, using the player's completed games
 * released in the previous 336-day year. A game whose six review scores average at least rreq is a
 * candidate. The first candidate reaching req wins box 0 and its reward, and a later candidate
 * takes box 1. A box left empty shows a random competitor and game read from CSV files.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVFile;
using I2.Loc;

public class AwardsPanelHandler : MonoBehaviour {
	public AwardBoxPointers[] abp;
	float req = 9.7f;
	float rreq = 9.35f;
	int reward1 = 400;
	int reward2 = 100;
	// Use this for initialization

	void OnEnable() 
	{
		_main globs = _main.vars ();
		List<Project> possibleIND = new List<Project> ();
		List<float> indscores = new List<float> ();
		int curryear = Mathf.FloorToInt (globs.day / 336);

		Project IND = new Project ();
		Project RIND =  new Project ();
		bool gotind = false;
		bool gotrind = false;

		for (int i = 0; i < globs.completedVideoGames.Count; i++) {

			// Only released games whose start date falls in the year before the current one count.
			// For example, on day 700 curryear is 2, so games started on days 336 to 671 qualify.
			if (globs.completedVideoGames [i].releasestatus >= (int)_main.Gamestatus.released && Mathf.FloorToInt (globs.completedVideoGames [i].startDate / 336) == curryear-1) {
				float score = 0;
				for (int j = 0; j < 6; j++)
					score += globs.completedVideoGames [i].reviewScores [j];
				score /= 6;
				if (score >= rreq) {
					possibleIND.Add (globs.completedVideoGames [i]);
					indscores.Add (score);
				}
			}
		}
		for (int i = 0; i < indscores.Count; i++) 
		{
			// Once box 0 is taken, every other candidate overwrites RIND, including those at or
			// above req. Box 1 therefore ends with the last qualifying game in list order.
			if (indscores [i] >= req && gotind == false) {
					IND = possibleIND [i];
					gotind = true;
			} else if (indscores [i] >= rreq) {
				RIND = possibleIND [i];
				gotrind = true;
			}
		

		}
		abp [0].textobj [3].text=  LocalizationManager.GetTermTranslation("Prize")+ ": $400K";
		abp [1].textobj [3].text= LocalizationManager.GetTermTranslation("Prize")+ ": $100K";
		string[,] names = CSV.LoadCsv ("competitors", 0);
		string[,] games = CSV.LoadCsv ("listofgames", 0);
		int randomgame = Random.Range (0, games.GetLength (0));
		int randomgame2 = Random.Range (0, games.GetLength (0));
		// Rerolls so that the two fallback game titles differ.
		while (randomgame2 == randomgame) {
			randomgame2 = Random.Range (0, games.GetLength (0));
		}
		if (gotind == true) {
			abp[0].textobj [1].text = globs.studioname;
			abp [0].textobj [2].text = IND.name;
		
			globs.revenueothertype (reward1, (int)_main.Revtype.prize);
			_OnlineHandler.logAchievement (3);
		} else {
			abp[0].textobj [1].text = names[Random.Range (0, names.GetLength (0)),0];
			abp [0].textobj [2].text = games [randomgame, 0];		
		}
		if (gotrind) {
			abp[1].textobj [1].text = globs.studioname;
			abp [1].textobj [2].text = RIND.name;
			globs.revenueothertype (reward2, (int)  _main.Revtype.prize);

		} else {
			abp[1].textobj [1].text = names[Random.Range (0, names.GetLength (0)),0];
			abp [1].textobj [2].text = games [randomgame2, 0];		
		}

	}
}
