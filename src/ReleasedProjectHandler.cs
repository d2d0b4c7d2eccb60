using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using I2.Loc.SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ReleasedProjectHandler : MonoBehaviour
{
	public List<Project> pending = new List<Project>();

	public List<Project> released = new List<Project>();

	public static bool resuedgenretoomuch = false;

	public static ReleasedProjectHandler me;

	public static _main globs;

	public bool onlyonce;

	public static int genrefreqmax = 550;

	private static int[] statreqs = new int[10] { 80, 200, 450, 700, 1050, 1400, 1850, 2300, 2900, 3550 };

	private static int[] techreqs = new int[10] { 20, 50, 80, 130, 170, 235, 300, 400, 600, 850 };

	void Start()
	{
		me = this;
		CheckonLoad();
	}

	/// <summary>
	/// The onlyonce guard stops a second call from adding the same projects to pending and released
	/// again. Status 1 means pending and 2 means released; any other status is left out of both
	/// lists.
	/// </summary>
	public void CheckonLoad()
	{
		globs = _main.vars();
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
	/// Scores all six reviews in a fixed order of stages, each adding to or taking from the running
	/// score. The stages also set the flags that later pick the review texts and the price
	/// sensitivity.
	/// </summary>
	public static void reviewGame(Project t)
	{
		bool boughttechlevelwasilled = false;
		bool goodthemes = false;
		bool goodgenres = false;
		bool flag = false;
		globs = _main.vars();
		float num = -1f;
		float num2 = 1f;
		// The base roll range depends on difficulty: 0 gives 0.5 to 2, 1 gives -0.25 to 0.75, and
		// 2 gives -1 to 0.25. Any other value keeps -1 to 1.
		switch (globs.difficulty)
		{
		case 0:
			num = 0.5f;
			num2 = 2f;
			break;
		case 1:
			num = -0.25f;
			num2 = 0.75f;
			break;
		case 2:
			num = -1f;
			num2 = 0.25f;
			break;
		}
		for (int i = 0; i < t.reviewScores.Length; i++)
		{
			t.reviewScores[i] = UnityEngine.Random.Range(num, num2);
		}
		for (int j = 0; j < t.reviewScores.Length; j++)
		{
			// The integer overload of Random.Range leaves out its upper bound, so this draws -1,
			// 0, 1 or 2. After the division by 1.25 the bonus is -0.8, 0, 0.8 or 1.6.
			float num3 = UnityEngine.Random.Range(-1, 3);
			if (num3 != 0f)
			{
				t.reviewScores[j] += num3 / 1.25f;
			}
		}
		int num4 = 0;
		// Negative platform slots are empty. num4 becomes the highest tech level among the chosen
		// platforms.
		for (int k = 0; k < 3; k++)
		{
			if (t.platforms[k] >= 0 && globs.completedHardware[t.platforms[k]].TechLevel > num4)
			{
				num4 = globs.completedHardware[t.platforms[k]].TechLevel;
			}
		}
		if (num4 <= t.TechLevel)
		{
			for (int l = 0; l < t.reviewScores.Length; l++)
			{
				t.reviewScores[l] += 1.5f;
			}
		}
		else
		{
			int num5 = num4 - t.TechLevel;
			num5 = Mathf.Min(4, num5);
			boughttechlevelwasilled = true;
			for (int m = 0; m < t.reviewScores.Length; m++)
			{
				t.reviewScores[m] -= (float)num5 * 0.25f;
			}
		}
		int num6 = 0;
		int num7 = 0;

		print("Post tech " + t.reviewScores[0]);
		for (int n = 0; n < t.reviewScores.Length; n++)
		{
			// An empty second genre or theme is filled with the first one. This keeps the
			// match-table lookups below from ever using -1.
			if (t.genres[1] < 0)
			{
				t.genres[1] = t.genres[0];
			}
			if (t.themes[1] < 0)
			{
				t.themes[1] = t.themes[0];
			}
			t.reviewScores[n] += (float)(staticglobs.genrematch[t.genres[0], t.genres[1]] - 1);
			t.reviewScores[n] += (float)(staticglobs.themematch[t.themes[0], t.themes[1]] - 1);
			t.reviewScores[n] += (float)(staticglobs.genrethemematch[t.genres[0], t.themes[0]] - 1);
			t.reviewScores[n] += (float)(staticglobs.genrethemematch[t.genres[0], t.themes[1]] - 1);
			t.reviewScores[n] += (float)(staticglobs.genrethemematch[t.genres[1], t.themes[0]] - 1) / 2f;
			t.reviewScores[n] += (float)(staticglobs.genrethemematch[t.genres[1], t.themes[1]] - 1) / 2f;
		}
		num6 += staticglobs.genrematch[t.genres[0], t.genres[1]] - 1;
		num7 += staticglobs.themematch[t.themes[0], t.themes[1]] - 1;

		print("Post theme genre " + t.reviewScores[0]);
		int num8 = t.generatedPoints[0] + t.generatedPoints[1] + t.generatedPoints[2] + t.generatedPoints[3];
		for (int num9 = 0; num9 < t.reviewScores.Length; num9++)
		{
			// Tech levels 0 and 1 both use the first threshold. For example, a level-3 game needs
			// 450 total points for +1. With 300 points it gets -1.35 + 300/450, about -0.68.
			if (num8 >= ReleasedProjectHandler.statreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[num9] += 1f;
			}
			else
			{
				t.reviewScores[num9] -= 1.35f;
				t.reviewScores[num9] += (float)num8 / (float)ReleasedProjectHandler.statreqs[Mathf.Max(0, t.TechLevel - 1)];
			}
			if (t.generatedPoints[0] < ReleasedProjectHandler.techreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[num9] -= 2.25f;
				t.reviewScores[num9] += (float)t.generatedPoints[0] / (float)ReleasedProjectHandler.techreqs[Mathf.Max(0, t.TechLevel - 1)] * 2f;
			}
		}

		print("Post tech pts and gen pts " + t.reviewScores[0]);
		int num10 = 0;
		int num11 = t.generatedPoints[1] + t.generatedPoints[2] + t.generatedPoints[3];
		for (int num12 = 0; num12 < t.reviewScores.Length; num12++)
		{
			int num13 = 0;
			for (int num14 = 0; num14 < 3; num14++)
			{
				// A stat gets +0.75 when its share of the non-tech points is within 5 percentage
				// points of the genre's target. Within 9 points it gets +0.3, and otherwise -0.15.
				// With 30/50/20 points and a target of 28 for the first stat, 30% counts as a
				// match. If all three are 0, the float division gives NaN and every comparison
				// fails.
				if ((float)t.generatedPoints[num14 + 1] / (float)num11 * 100f >= (float)(staticglobs.statdist[t.genres[0], num14] - 5) && (float)t.generatedPoints[num14 + 1] / (float)num11 * 100f <= (float)(staticglobs.statdist[t.genres[0], num14] + 5))
				{
					t.reviewScores[num12] += 0.75f;
					num13++;
					num10++;
				}
				else if ((float)t.generatedPoints[num14 + 1] / (float)num11 * 100f >= (float)(staticglobs.statdist[t.genres[0], num14] - 9) && (float)t.generatedPoints[num14 + 1] / (float)num11 * 100f <= (float)(staticglobs.statdist[t.genres[0], num14] + 9))
				{
					t.reviewScores[num12] += 0.3f;
				}
				else
				{
					t.reviewScores[num12] -= 0.15f;
				}
			}
			if (num13 == 3)
			{
				t.reviewScores[num12] += 0.5f;
			}
		}

		print("Post stat dist " + t.reviewScores[0]);
		for (int num15 = 0; num15 < t.reviewScores.Length; num15++)
		{
			if (t.generatedPoints[0] >= ReleasedProjectHandler.techreqs[Mathf.Max(0, t.TechLevel - 1)])
			{
				t.reviewScores[num15] += 1.25f;
			}
			else
			{
				t.reviewScores[num15] += (float)t.generatedPoints[0] / (float)ReleasedProjectHandler.techreqs[Mathf.Max(0, t.TechLevel - 1)] / 3f;
			}
		}
		print("Post tech reqs " + t.reviewScores[0]);
		for (int num16 = 0; num16 < t.reviewScores.Length; num16++)
		{
			if (globs.completedGameEngines[t.gameEngine].TechLevel >= num4)
			{
				t.reviewScores[num16] += 0.75f;
			}
			else
			{
				t.reviewScores[num16] -= 0.2f;
				flag = true;
			}
			if (globs.researchstatus[14] && UnityEngine.Random.Range(0, 8) == 0)
			{
				t.reviewScores[num16] += 0.5f;
			}
			if (t.reviewScores[num16] <= 0f)
			{
				// The integer Random.Range gives 0 or 1 here. A 1 is halved, so a score at or
				// below zero becomes 0 or 0.5.
				t.reviewScores[num16] = UnityEngine.Random.Range(0, 2);
				if (t.reviewScores[num16] > 0f)
				{
					t.reviewScores[num16] /= 2f;
				}
			}
		}
		print("Post engine check " + t.reviewScores[0] + " | was engine bad?"+flag);
		int num17 = 0;
		int num18 = 0;
		// This loop runs backwards so that RemoveAt does not skip entries. genresused and
		// whengenreused are parallel lists and must always be added to and removed from together.
		for (int num19 = globs.genresused.Count - 1; num19 >= 0; num19--)
		{
			if (globs.day - globs.whengenreused[num19] > ReleasedProjectHandler.genrefreqmax)
			{
				globs.genresused.RemoveAt(num19);
				globs.whengenreused.RemoveAt(num19);
			}
		}
		for (int num20 = 0; num20 < globs.genresused.Count; num20++)
		{
			if (t.genres[0] == globs.genresused[num20])
			{
				num17++;
			}
			if (t.genres[1] != t.genres[0] && t.genres[1] == globs.genresused[num20])
			{
				num18++;
			}
		}
		// Each recent use of either genre counts. Five or more uses flag overuse, and every point
		// subtracts 1/2.1, so 5 uses take about 2.38 off. The floor is 0.5, or 2.15 on difficulty
		// 2 and above.
		num17 += num18;
		resuedgenretoomuch = false;
		if (num17 >= 5)
		{
			resuedgenretoomuch = true;
		}
		float num21 = 0.5f;
		if (globs.difficulty >= 2)
		{
			num21 = 2.15f;
		}
		for (int num22 = 0; num22 < 6; num22++)
		{
			t.reviewScores[num22] = Mathf.Max(num21, t.reviewScores[num22] - (float)num17 / 2.1f);
		}
		print(t.reviewScores[0] + " | post over use of genres check");
		bool flag2 = false;
		bool flag3 = false;
		int num23 = 0;
		num23 = t.TechLevel - globs.completedHardware[t.platforms[0]].TechLevel;
		if (num23 == 0 || num23 == 1 || num23 == -1)
		{
			flag2 = true;
		}
		if (num23 < 0)
		{
			for (int num24 = 0; num24 < t.reviewScores.Length; num24++)
			{
				// For each tech level the game is behind its first platform, each review loses a
				// random 0.7 to 1.1.
				t.reviewScores[num24] -= UnityEngine.Random.Range(0.7f, 1.1f)*Mathf.Abs(num23);
			}
		}
		print(t.reviewScores[0] + " POST TECHLEVEL PENALTY - THIS IS NEW");

		float num25 = 0f;
		for (int num26 = 0; num26 < 6; num26++)
		{
			// Scores are capped at 10 before averaging. The average in num25 is not used later in
			// this method.
			if (t.reviewScores[num26] > 10f)
			{
				t.reviewScores[num26] = 10f;
			}
			num25 += t.reviewScores[num26];
		}
		num25 /= 6f;
		int[] array = new int[3] { -1, -1, -1 };
		for (int num30 = 0; num30 < array.Length; num30++)
		{
			if (t.platforms[num30] >= 0)
			{
				array[num30] = globs.completedHardware[t.platforms[num30]].priceRange;
			}
		}
		bool[] array2 = new bool[3];
		bool[] array3 = new bool[3];
		bool flag4 = false;
		if (globs.completedGameEngines[t.gameEngine].TechLevel - t.TechLevel >= 0)
		{
			flag4 = true;
		}
		// array2 marks a platform whose tech level is more than 1 away from the others. flag3
		// stays true only when every chosen platform is within 1 level of the rest.
		if (t.platforms[1] > -1)
		{
			if (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[0]].TechLevel) <= 1)
			{
				flag3 = true;
				array2[0] = false;
				array2[1] = false;
				if (t.platforms[2] > -1 && (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1 || Mathf.Abs(globs.completedHardware[t.platforms[0]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1))
				{
					flag3 = false;
					array2[2] = true;
				}
			}
			else
			{
				array2[1] = true;
				if (t.platforms[2] > -1 && (Mathf.Abs(globs.completedHardware[t.platforms[1]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1 || Mathf.Abs(globs.completedHardware[t.platforms[0]].TechLevel - globs.completedHardware[t.platforms[2]].TechLevel) > 1))
				{
					flag3 = false;
					array2[2] = true;
				}
			}
		}
		for (int i = 0; i < 6; i++)
		{
			// Scores are floored at 0.5, and anything still below 1 gets a random 0.5 to 1.8. So
			// no review stays under 1.
			t.reviewScores[i] = Mathf.Max(.5f, t.reviewScores[i]);
			if (t.reviewScores[i] < 1)
			{
				t.reviewScores[i] += UnityEngine.Random.Range(.5f, 1.8f);
			}
		}
		float[] array4 = new float[3];
		for (int num32 = 0; num32 < array4.Length; num32++)
		{
			if (t.platforms[num32] >= 0)
			{
				array4[num32] = globs.completedHardware[t.platforms[num32]].priceSensitivity[t.priceRange];
				if (t.esrbRating == globs.completedHardware[t.platforms[num32]].esrbRating)
				{
					array3[num32] = true;
				}
				if (array2[num32])
				{
					array4[num32] = array4[num32] * 0.2f;
				}
				if (!flag2)
				{
					array4[num32] = array4[num32] - 0.25f;
				}
				if (!flag4)
				{
					array4[num32] = array4[num32] - 0.3f;
				}
				// The floor of 0.05 is applied before the +0.1 for matching platform tech.
				if (array4[num32] < 0.05f)
				{
					array4[num32] = 0.05f;
				}
				if (flag3)
				{
					array4[num32] += 0.1f;
				}
			}
		}
		// Releasing on two or three platforms lowers each platform's sensitivity. Only the first
		// entry is moved back up from below zero afterwards.
		if (t.platforms[1] >= 0)
		{
			if (t.platforms[2] >= 0)
			{
				array4[0] -= 0.15f;
				array4[1] -= 0.2f;
				array4[2] -= 0.2f;
			}
			else
			{
				array4[0] -= 0.15f;
				array4[1] -= 0.2f;
			}
		}
		// The genres are recorded only after the overuse count, so this release does not count
		// against itself. They are stamped with today's day.
		globs.genresused.Add(t.genres[0]);
		globs.whengenreused.Add(globs.day);
		if (t.genres[1] >= 0 && t.genres[1] != t.genres[0])
		{
			globs.genresused.Add(t.genres[1]);
			globs.whengenreused.Add(globs.day);
		}
		print(array4[0]);
		print(array4[1]);
		print(array4[2]);
		if (array4[0] < 0f)
		{
			array4[0] = 0.01f;
		}
		t.priceSensitivity = array4;
		for (int num35 = 0; num35 < 6; num35++)
		{
			if (t.reviewScores[num35] <= 3f)
			{
				// The integer Random.Range gives 1 to 11, which picks one of eleven text variants
				// per score band.
				int stype = UnityEngine.Random.Range(1, 12);
				t.reviewtext[num35] ="rev1a"+ stype;
			}
			else if (t.reviewScores[num35] <= 5.5f)
			{
				int stype2 = UnityEngine.Random.Range(1, 12);
				t.reviewtext[num35] = "rev2a" + stype2;
			}
			else if (t.reviewScores[num35] <= 8.5f)
			{
				int num36 = UnityEngine.Random.Range(1, 12);
				// Variant 7 in this band is kept only when it is rolled first and also passes a
				// 1-in-50 check. Otherwise the variant is rerolled, and a 7 on the reroll is
				// replaced by 1 to 5.
				if (num36 != 7 || UnityEngine.Random.Range(0, 50) != 1)
				{
					num36 = UnityEngine.Random.Range(1, 12);
					if (num36 == 7)
					{
						num36 = UnityEngine.Random.Range(1, 6);
					}
				}
				t.reviewtext[num35] = "rev3a" + num36;
			}
			else
			{
				int num37 = UnityEngine.Random.Range(1, 12);
				t.reviewtext[num35] = "rev4a" + num37;
			}
			// There is one flavour roll per review, and it may overwrite any of the six texts,
			// including ones already written. A text set for a later review can still be replaced
			// by its own band text.
			switch (UnityEngine.Random.Range(0, 5))
			{
			case 0:
				if (!flag4)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadengine";
				}
				break;
			case 1:
				if (array2[0] || array2[1] || array2[2])
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadplatforms";
				}
				break;
			case 2:
				if (flag2 && t.generatedPoints[0] >= ReleasedProjectHandler.techreqs[Mathf.Max(0, t.TechLevel - 1)])
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodtech";
				}
				break;
			case 3:
				if (num7 > 0)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodthemes";
				}
				break;
			case 4:
				if (num6 > 0)
				{
					t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodgenres";
				}
				break;
			}
			if (num10 == 3 && UnityEngine.Random.Range(0, 3) == 0)
			{
				t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revgoodstats";
			}
			if (ReleasedProjectHandler.resuedgenretoomuch && UnityEngine.Random.Range(0, 2) == 0)
			{
				t.reviewtext[UnityEngine.Random.Range(0, 6)] = "revbadreuse";
			}
		}
		if (t.isBackedByPublisher)
		{
			bool flag7 = false;
			bool flag8 = false;
			float num40 = 0f;
			for (int num41 = 0; num41 < 6; num41++)
			{
				num40 += t.reviewScores[num41];
			}
			num40 /= 6f;
			// The publisher check uses the average of the final scores. The game's tech level and
			// the engine's tech level are compared against publisherRequiredPrice. One penalty is
			// charged whether one check fails or both do, and the message names which checks
			// failed.
			if (num40 < t.publisherMinRating)
			{
				flag7 = true;
			}
			if (t.TechLevel < t.publisherRequiredPrice || globs.completedGameEngines[t.gameEngine].TechLevel < t.publisherRequiredPrice)
			{
				flag8 = true;
			}
			if (flag8 || flag7)
			{
				globs.expenseothertype(t.publisherPenalty, 1);
			}
			if (flag8)
			{
				if (flag7)
				{
					__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubboth"), true);
				}
				else
				{
					__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubtech"), true);
				}
			}
			else if (flag7)
			{
				__MessageHandler.NewMessage(null, LocalizationManager.GetTermTranslation("badpubrating"), true);
			}
		}
	}

	public void releaseHardware(int num)
	{
	}
}
