/*
 * Sorts finished games and hardware into pending and released lists, and scores a finished game.
 * reviewGame is static and reads shared state from _main.vars(). It builds six review scores for a
 * Project in stages: a random roll by difficulty, platform tech, genre and theme pairings, point
 * totals against tech-level tables, stat split, engine, and recent genre reuse. It then clamps the
 * scores, works out per-platform price sensitivity, records the genres used with the current day,
 * and picks localization keys for the review texts. For a publisher-backed game it finally charges
 * a penalty and posts a message if the rating or tech falls short.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using I2.Loc.SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ReleasedProjectHandler : MonoBehaviour
{
	/// <summary>
	/// Filled by CheckonLoad from projects whose releasestatus is 1, and by addPending.
	/// </summary>
	public List<Project> pending = new List<Project>();

	/// <summary>
	/// Filled by CheckonLoad from projects whose releasestatus is 2.
	/// </summary>
	public List<Project> released = new List<Project>();

	/// <summary>
	/// Reset by every reviewGame call and read later in that call's review-text loop; true when the
	/// game's genres appear five or more times among the recently used genres.
	/// </summary>
	public static bool resuedgenretoomuch = false;

	public static ReleasedProjectHandler me;

	/// <summary>
	/// Refreshed from _main.vars() both in CheckonLoad and at the start of reviewGame, so
	/// reviewGame does not depend on an instance having run Start.
	/// </summary>
	public static _main globs;

	public bool onlyonce;

	/// <summary>
	/// Age in days after which a recorded genre use is dropped, so only uses from the last 550 days
	/// count toward the reuse penalty.
	/// </summary>
	public static int genrefreqmax = 550;

	/// <summary>
	/// Minimum total of all four generated point values, indexed by TechLevel - 1, with levels
	/// below 1 mapped to index 0; with ten entries, TechLevel must not exceed 10.
	/// </summary>
	private static int[] statreqs = new int[10] { 80, 200, 450, 700, 1050, 1400, 1850, 2300, 2900, 3550 };

	/// <summary>
	/// Minimum for generatedPoints[0], indexed the same way as statreqs.
	/// </summary>
	private static int[] techreqs = new int[10] { 20, 50, 80, 130, 170, 235, 300, 400, 600, 850 };

	void Start()
	{
		me = this;
		CheckonLoad();
	}

	public void CheckonLoad()
	{
		globs = _main.vars();
		// Keeps repeated calls from adding the same projects twice; a releasestatus other than 1
		// or 2 puts the project in neither list.
		if (!onlyonce)
		{
			for (int i = 0; i < globs.completedVideoGames.Count; i++)
			{
				if (globs.completedVideoGames[i].releasestatus == 1)
				{
					pending.Add(globs.completedVideoGames[i]);
				}
				else if (globs.completedVideoGames[i].releasestatus == 2)
				{
					released.Add(globs.completedVideoGames[i]);
				}
			}
			for (int j = 0; j < globs.completedHardware.Count; j++)
			{
				if (globs.completedHardware[j].releasestatus == 1)
				{
					pending.Add(globs.completedHardware[j]);
				}
				else if (globs.completedHardware[j].releasestatus == 2)
				{
					released.Add(globs.completedHardware[j]);
				}
			}
			onlyonce = true;
		}
	}

	/// <summary>
	/// num indexes completedVideoGames when game is true, otherwise completedHardware; the project
	/// is appended without a duplicate check.
	/// </summary>
	public void addPending(bool game, int num)
	{
		if (game)
		{
			pending.Add(globs.completedVideoGames[num]);
		}
		else
		{
			pending.Add(globs.completedHardware[num]);
		}
	}

	/// <summary>
	/// Changes t's reviewScores, reviewtext and priceSensitivity, may rewrite its genres and
	/// themes, and appends to the shared genre-use lists; t needs at least six review scores, three
	/// platform slots and four generated point values.
	/// </summary>
	public static void reviewGame(Project t)
	{
		bool boughttechlevelwasilled = false;
		bool goodthemes = false;
		bool goodgenres = false;
		bool badengine = false;
		globs = _main.vars();
		float rollmin = -1f;
		float rollmax = 1f;
		// Difficulty sets the range of the base roll: 0 gives 0.5 to 2, 1 gives -0.25 to 0.75, 2
		// gives -1 to 0.25, and any other value keeps -1 to 1.
		switch (globs.difficulty)
		{
		case 0:
			rollmin = 0.5f;
			rollmax = 2f;
			break;
		case 1:
			rollmin = -0.25f;
			rollmax = 0.75f;
			break;
		case 2:
			rollmin = -1f;
			rollmax = 0.25f;
			break;
		}
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			t.reviewScores[i] = UnityEngine.Random.Range(rollmin, rollmax);
		}
		for (int j = 0; j < t.reviewScores.Length; j++)
		{
			// The integer overload excludes the upper bound, so bonus is -1, 0, 1 or 2, which adds
			// -0.8, 0.8 or 1.6 after division by 1.25.
			float bonus = UnityEngine.Random.Range(-1, 3);
			if (bonus != 0f)
			{
				t.reviewScores[j] += bonus / 1.25f;
			}
		}
		int platformtech = 0;
		// Negative platform slots are empty. platformtech becomes the highest tech level among the
		// chosen platforms.
		for (int k = 0; k < 3; k++)
		{
			if (t.platforms[k] >= 0 && globs.completedHardware[t.platforms[k]].TechLevel > platformtech)
			{
				platformtech = globs.completedHardware[t.platforms[k]].TechLevel;
			}
		}
		// A game at or above the best platform's tech gets +1.5; otherwise it loses 0.25 per level
		// of gap, with the gap capped at 4 levels (at most -1).
		if (platformtech <= t.TechLevel)
		{
			for (int l = 0; l < t.reviewScores.Length; l++)
			{
				t.reviewScores[l] += 1.5f;
			}
		}
		else
		{
			int techgap = platformtech - t.TechLevel;
			techgap = Mathf.Min(4, techgap);
			boughttechlevelwasilled = true;
			for (int m = 0; m < t.reviewScores.Length; m++)
			{
				t.reviewScores[m] -= techgap * 0.25f;
			}
		}
		int genrebonus = 0;
		int themebonus = 0;

		print("Post tech " + t.reviewScores[0]);
		for (int n = 0; n < t.reviewScores.Length; n++)
		{
			// A negative second genre or theme is replaced by the first and written back into the
			// project, so a single choice is paired with itself in the match tables.
			if (t.genres[1] < 0)
			{
				t.genres[1] = t.genres[0];
			}
			if (t.themes[1] < 0)
			{
				t.themes[1] = t.themes[0];
			}
			// Each match table value is shifted down by 1, so a value of 1 is neutral; pairings
			// that use the second genre count half.
			t.reviewScores[n] += staticglobs.genrematch[t.genres[0], t.genres[1]] - 1;
			t.reviewScores[n] += staticglobs.themematch[t.themes[0], t.themes[1]] - 1;
			t.reviewScores[n] += staticglobs.genrethemematch[t.genres[0], t.themes[0]] - 1;
			t.reviewScores[n] += staticglobs.genrethemematch[t.genres[0], t.themes[1]] - 1;
			t.reviewScores[n] += (staticglobs.genrethemematch[t.genres[1], t.themes[0]] - 1) / 2f;
			t.reviewScores[n] += (staticglobs.genrethemematch[t.genres[1], t.themes[1]] - 1) / 2f;
		}
		// These totals are only used to decide whether the good-genres and good-themes review
		// texts may appear.
		genrebonus += staticglobs.genrematch[t.genres[0], t.genres[1]] - 1;
		themebonus += staticglobs.themematch[t.themes[0], t.themes[1]] - 1;

		print("Post theme genre " + t.reviewScores[0]);
		int totalpoints = t.generatedPoints[0] + t.generatedPoints[1] + t.generatedPoints[2] + t.generatedPoints[3];
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			// Example at TechLevel 3: statreqs[2] is 450, so 300 total points give -1.35 + 300/450
			// ≈ -0.68; with techreqs[2] at 80, 40 tech points add a further -2.25 + 40/80*2 =
			// -1.25.
			if (totalpoints >= statreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[i] += 1f;
			}
			else
			{
				t.reviewScores[i] -= 1.35f;
				t.reviewScores[i] += (float)totalpoints / statreqs[Mathf.Max(0, t.TechLevel - 1)];
			}
			if (t.generatedPoints[0] < techreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[i] -= 2.25f;
				t.reviewScores[i] += (float)t.generatedPoints[0] / techreqs[Mathf.Max(0, t.TechLevel - 1)] * 2f;
			}
		}

		print("Post tech pts and gen pts " + t.reviewScores[0]);
		int statmatches = 0;
		int nontechpoints = t.generatedPoints[1] + t.generatedPoints[2] + t.generatedPoints[3];
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			int matches = 0;
			for (int stat = 0; stat < 3; stat++)
			{
				// Each non-tech stat's percentage of the non-tech points is compared with the
				// genre's target in statdist. Within 5 gives +0.75, within 9 gives +0.3, otherwise
				// -0.15, and all three within 5 adds 0.5 more. If all non-tech points are zero,
				// the float division gives NaN, every comparison fails and each stat costs 0.15.
				if ((float)t.generatedPoints[stat + 1] / nontechpoints * 100f >= staticglobs.statdist[t.genres[0], stat] - 5 && (float)t.generatedPoints[stat + 1] / nontechpoints * 100f <= staticglobs.statdist[t.genres[0], stat] + 5)
				{
					t.reviewScores[i] += 0.75f;
					matches++;
					statmatches++;
				}
				else if ((float)t.generatedPoints[stat + 1] / nontechpoints * 100f >= staticglobs.statdist[t.genres[0], stat] - 9 && (float)t.generatedPoints[stat + 1] / nontechpoints * 100f <= staticglobs.statdist[t.genres[0], stat] + 9)
				{
					t.reviewScores[i] += 0.3f;
				}
				else
				{
					t.reviewScores[i] -= 0.15f;
				}
			}
			if (matches == 3)
			{
				t.reviewScores[i] += 0.5f;
			}
		}

		print("Post stat dist " + t.reviewScores[0]);
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			// Tech points that meet the level requirement add 1.25; short of it they add the
			// fraction reached divided by 3, so 40 of 80 adds about 0.17.
			if (t.generatedPoints[0] >= techreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[i] += 1.25f;
			}
			else
			{
				t.reviewScores[i] += (float)t.generatedPoints[0] / techreqs[Mathf.Max(0, t.TechLevel - 1)] / 3f;
			}
		}
		print("Post tech reqs " + t.reviewScores[0]);
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			// The engine is compared with the highest platform tech level found earlier, not with
			// the game's own tech level.
			if (globs.completedGameEngines[t.gameEngine].TechLevel >= platformtech)
			{
				t.reviewScores[i] += 0.75f;
			}
			else
			{
				t.reviewScores[i] -= 0.2f;
				badengine = true;
			}
			// With researchstatus[14] set, each score has a 1 in 8 chance of +0.5.
			if (globs.researchstatus[14] && UnityEngine.Random.Range(0, 8) == 0)
			{
				t.reviewScores[i] += 0.5f;
			}
			// A score at or below zero is replaced by 0 or 1 at random, and a 1 is then halved to
			// 0.5.
			if (t.reviewScores[i] <= 0f)
			{
				t.reviewScores[i] = UnityEngine.Random.Range(0, 2);
				if (t.reviewScores[i] > 0f)
				{
					t.reviewScores[i] /= 2f;
				}
			}
		}
		print("Post engine check " + t.reviewScores[0] + " | was engine bad?"+badengine);
		int genreuses = 0;
		int secondgenreuses = 0;
		// Walks backwards so RemoveAt does not shift entries not yet visited; genresused and
		// whengenreused are parallel lists and must stay the same length.
		for (int i = globs.genresused.Count - 1; i >= 0; i--)
		{
			if (globs.day - globs.whengenreused[i] > genrefreqmax)
			{
				globs.genresused.RemoveAt(i);
				globs.whengenreused.RemoveAt(i);
			}
		}
		for (int i = 0; i < globs.genresused.Count; i++)
		{
			if (t.genres[0] == globs.genresused[i])
			{
				genreuses++;
			}
			// The second genre is counted only when it differs from the first, so a single-genre
			// game is not counted twice.
			if (t.genres[1] != t.genres[0] && t.genres[1] == globs.genresused[i])
			{
				secondgenreuses++;
			}
		}
		genreuses += secondgenreuses;
		resuedgenretoomuch = false;
		if (genreuses >= 5)
		{
			resuedgenretoomuch = true;
		}
		float scorefloor = 0.5f;
		if (globs.difficulty >= 2)
		{
			scorefloor = 2.15f;
		}
		for (int i = 0; i < 6; i++)
		{
			// Example: four recent uses subtract 4 / 2.1 ≈ 1.9, and no score drops below the floor
			// of 0.5, or 2.15 at difficulty 2 and above.
			t.reviewScores[i] = Mathf.Max(scorefloor, t.reviewScores[i] - genreuses / 2.1f);
		}
		print(t.reviewScores[0] + " | post over use of genres check");
		bool techmatchesplatform = false;
		bool platformsclose = false;
		// platforms[0] must be a valid hardware index here. A game within one level of its first
		// platform counts as matching for price sensitivity and the good-tech text; a game below
		// it loses 0.7 to 1.1 per level, so two levels below costs 1.4 to 2.2.
		int techdifference = t.TechLevel - globs.completedHardware[t.platforms[0]].TechLevel;
		if (techdifference == 0 || techdifference == 1 || techdifference == -1)
		{
			techmatchesplatform = true;
		}
		if (techdifference < 0)
		{
			for (int i = 0; i < t.reviewScores.Length; i++)
			{
				t.reviewScores[i] -= UnityEngine.Random.Range(0.7f, 1.1f)*Mathf.Abs(techdifference);
			}
		}
		print(t.reviewScores[0] + " POST TECHLEVEL PENALTY - THIS IS NEW");

		float average = 0f;
		for (int i = 0; i < 6; i++)
		{
			// Scores are capped at 10 before averaging. The average is not used later in this
			// method.
			if (t.reviewScores[i] > 10f)
			{
				t.reviewScores[i] = 10f;
			}
			average += t.reviewScores[i];
		}
		average /= 6f;
		int[] priceranges = new int[3] { -1, -1, -1 };
		for (int i = 0; i < priceranges.Length; i++)
		{
			if (t.platforms[i] >= 0)
			{
				priceranges[i] = globs.completedHardware[t.platforms[i]].priceRange;
			}
		}
		bool[] offplatform = new bool[3];
		bool[] ratingmatches = new bool[3];
		bool enginecurrent = false;
		// The engine counts as current when its tech level is at least the game's own.
		if (globs.completedGameEngines[t.gameEngine].TechLevel - t.TechLevel >= 0)
		{
			enginecurrent = true;
		}
		// offplatform marks a platform whose tech level is more than 1 away from the others.
		// platformsclose stays true only when every chosen platform is within 1 level of the rest.
		if (t.platforms[1] > -1)
		{
			if (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[0]].TechLevel) <= 1)
			{
				platformsclose = true;
				offplatform[0] = false;
				offplatform[1] = false;
				if (t.platforms[2] > -1 && (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1 || Mathf.Abs(globs.completedHardware[t.platforms[0]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1))
				{
					platformsclose = false;
					offplatform[2] = true;
				}
			}
			else
			{
				// A second platform more than one level from the first marks slot 1 as off, and
				// platformsclose stays false in this branch.
				offplatform[1] = true;
				if (t.platforms[2] > -1 && (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1 || Mathf.Abs(globs.completedHardware[t.platforms[0]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1))
				{
					platformsclose = false;
					offplatform[2] = true;
				}
			}
		}
		for (int i = 0; i < 6; i++)
		{
			// Scores are raised to at least 0.5, and any score below 1 gets 0.5 to 1.8 added, so
			// final scores fall between 1 and 10.
			t.reviewScores[i] = Mathf.Max(.5f, t.reviewScores[i]);
			if (t.reviewScores[i] < 1)
			{
				t.reviewScores[i] += UnityEngine.Random.Range(.5f, 1.8f);
			}
		}
		float[] sensitivity = new float[3];
		for (int i = 0; i < sensitivity.Length; i++)
		{
			if (t.platforms[i] >= 0)
			{
				// Base sensitivity comes from the platform's table at the game's price range.
				// Example: a base of 0.6 on an off platform becomes 0.12, and a tech mismatch
				// brings it to -0.13, which is raised to 0.05.
				sensitivity[i] = globs.completedHardware[t.platforms[i]].priceSensitivity[t.priceRange];
				if (t.esrbRating == globs.completedHardware[t.platforms[i]].esrbRating)
				{
					ratingmatches[i] = true;
				}
				if (offplatform[i])
				{
					sensitivity[i] = sensitivity[i] * 0.2f;
				}
				if (!techmatchesplatform)
				{
					sensitivity[i] = sensitivity[i] - 0.25f;
				}
				if (!enginecurrent)
				{
					sensitivity[i] = sensitivity[i] - 0.3f;
				}
				if (sensitivity[i] < 0.05f)
				{
					sensitivity[i] = 0.05f;
				}
				if (platformsclose)
				{
					sensitivity[i] += 0.1f;
				}
			}
		}
		// Multi-platform releases lower the used slots after the 0.05 floor, so these values can
		// drop below it; sensitivity[0] alone is reset afterwards, to 0.01 when negative.
		if (t.platforms[1] >= 0)
		{
			if (t.platforms[2] >= 0)
			{
				sensitivity[0] -= 0.15f;
				sensitivity[1] -= 0.2f;
				sensitivity[2] -= 0.2f;
			}
			else
			{
				sensitivity[0] -= 0.15f;
				sensitivity[1] -= 0.2f;
			}
		}
		// Recorded after scoring, so this game's genres count only toward later reviews.
		globs.genresused.Add(t.genres[0]);
		globs.whengenreused.Add(globs.day);
		if (t.genres[1] >= 0 && t.genres[1] != t.genres[0])
		{
			globs.genresused.Add(t.genres[1]);
			globs.whengenreused.Add(globs.day);
		}
		print(sensitivity[0]);
		print(sensitivity[1]);
		print(sensitivity[2]);
		if (sensitivity[0] < 0f)
		{
			sensitivity[0] = 0.01f;
		}
		t.priceSensitivity = sensitivity;
		for (int i = 0; i < 6; i++)
		{
			// Scores map to four key prefixes (up to 3, up to 5.5, up to 8.5, above), each with a
			// variant from 1 to 11.
			if (t.reviewScores[i] <= 3f)
			{
				int variant = UnityEngine.Random.Range(1, 12);
				t.reviewtext[i] ="rev1a"+ variant;
			}
			else if (t.reviewScores[i] <= 5.5f)
			{
				int variant = UnityEngine.Random.Range(1, 12);
				t.reviewtext[i] = "rev2a" + variant;
			}
			else if (t.reviewScores[i] <= 8.5f)
			{
				int variant = UnityEngine.Random.Range(1, 12);
				// In the third band, variant 7 survives only if the first roll is 7 and a 1-in-50
				// roll hits; otherwise the variant is rerolled, and a 7 then becomes 1 to 5.
				if (variant != 7 || UnityEngine.Random.Range(0, 50) != 1)
				{
					variant = UnityEngine.Random.Range(1, 12);
					if (variant == 7)
					{
						variant = UnityEngine.Random.Range(1, 6);
					}
				}
				t.reviewtext[i] = "rev3a" + variant;
			}
			else
			{
				int variant = UnityEngine.Random.Range(1, 12);
				t.reviewtext[i] = "rev4a" + variant;
			}
			// Each pass tries one of five special keys and writes it to a random slot. A slot the
			// loop has not reached yet is overwritten by its band key when the loop gets there, so
			// only special keys landing at or before the current index remain.
			switch (UnityEngine.Random.Range(0, 5))
			{
			case 0:
				if (!enginecurrent)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadengine";
				}
				break;
			case 1:
				if (offplatform[0] || offplatform[1] || offplatform[2])
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadplatforms";
				}
				break;
			case 2:
				if (techmatchesplatform && t.generatedPoints[0] >= techreqs[Mathf.Max(0, t.TechLevel - 1)])
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodtech";
				}
				break;
			case 3:
				if (themebonus > 0)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodthemes";
				}
				break;
			case 4:
				if (genrebonus > 0)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodgenres";
				}
				break;
			}
			if (statmatches == 3 && UnityEngine.Random.Range(0, 3) == 0)
			{
				t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodstats";
			}
			if (resuedgenretoomuch && UnityEngine.Random.Range(0, 2) == 0)
			{
				t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadreuse";
			}
		}
		if (t.isBackedByPublisher)
		{
			bool lowrating = false;
			bool lowtech = false;
			float finalaverage = 0f;
			for (int i = 0; i < 6; i++)
			{
				finalaverage += t.reviewScores[i];
			}
			finalaverage /= 6f;
			// The rating test uses the final six scores after all clamping.
			if (finalaverage < t.publisherMinRating)
			{
				lowrating = true;
			}
			// Both the game's and the engine's tech level are compared with
			// publisherRequiredPrice.
			if (t.TechLevel < t.publisherRequiredPrice || globs.completedGameEngines[t.gameEngine].TechLevel < t.publisherRequiredPrice)
			{
				lowtech = true;
			}
			// A single penalty charge covers either or both shortfalls; the message that follows
			// names which ones applied.
			if (lowtech || lowrating)
			{
				globs.expenseothertype(t.publisherPenalty, 1);
			}
			if (lowtech)
			{
				if (lowrating)
				{
					__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubboth"), true);
				}
				else
				{
					__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubtech"), true);
				}
			}
			else if (lowrating)
			{
				__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubrating"), true);
			}
		}
	}

	public void releaseHardware(int num)
	{
	}
}
