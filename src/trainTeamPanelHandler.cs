/*
 * Trains a whole team at once: the player picks a team, a stat and a method. Update prices that as
 * per-employee cost times headcount, and startTraining charges it and raises every member's stats.
 * OnEnable recounts team sizes from the shared _main employee list and hides teams that are empty
 * or have anyone away. The three selections reset to -1 on each enable.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class trainTeamPanelHandler : MonoBehaviour
{
	public Button[] teambuttons;
	public Button[] stats;
	public Button[] method;
	private _main globs;
	public GameObject myPanel;
	private int selectedTeam = -1;
	private int selectedStat = -1;
	private int selectedMethod = -1;
	private float cost;
	public Button startTrainingButton;
	/// <summary>
	/// Headcount per team 0 to 2, used both to show teams and to price training.
	/// </summary>
	private int[] teamsize = new int[3];
	/// <summary>
	/// Per-employee price in K for textbook, online class and university, matched by index to
	/// daysToDo and both trainmods arrays.
	/// </summary>
	private float[] trainCost = { 12, 28, 64 };
	private int[] daysToDo = { 7, 14, 28 };
	public float[] trainmods = new float[] { .05f, .09f, .19f };
	public float[] trainmodsother = new float[] { .02f, .04f, .06f };
	public TextMeshProUGUI costText;
	public PanelManager pm;
	private void OnEnable()
	{
		globs = _main.vars();
		selectedTeam = -1;
		selectedMethod = -1;
		selectedStat = -1;
		startTrainingButton.interactable = false;
		teamsize[0] = 0;
		teamsize[1] = 0;
		teamsize[2] = 0;
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			teamsize[globs.EmployeeData[i].team]++;
			if (globs.EmployeeData[i].isaway)
			{
				// Assumes team values are 0 to 2, since teamsize has 3 slots.
				teamsize[globs.EmployeeData[i].team] = teamsize[globs.EmployeeData[i].team] - 10000;
			}
		}

		for (int i = 0; i < stats.Length; i++)
		{
			stats[i].interactable = true;
		}
		for (int i = 0; i < method.Length; i++)
		{
			method[i].interactable = true;
		}

		for (int i = 0; i < teambuttons.Length; i++)
		{
			teambuttons[i].interactable = true;

			// A team shows only if it has members and none away: three members with one away give
			// 3 - 10000 = -9997.
			if (teamsize[i] <= 0)
			{
				teambuttons[i].gameObject.SetActive(false);
			}
			else
			{
				teambuttons[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Rebuilds the method labels every frame, with whole-team prices once a team is chosen (4
	/// members at university: 4 × 64 = 256K) and per-employee prices before that.
	/// </summary>
	private void Update()
	{
		cost = 0;
		if (selectedTeam >= 0)
		{
			for (int i = 0; i < method.Length; i++)
			{
				TextMeshProUGUI myText = method[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>();
				switch (i)
				{
					case 0:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("Textbook");
						break;
					case 1:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("Online Class");
						break;
					case 2:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("University");
						break;
				}
				myText.text += " | ";
				int teamprice = Mathf.FloorToInt(teamsize[selectedTeam] * trainCost[i]);
				myText.text += I2.Loc.LocalizationManager.GetTermTranslation("Cost") + ": $" + teamprice.ToString("N2") + "K";
			}
		}
		else
		{
			for (int i = 0; i < method.Length; i++)
			{
				TextMeshProUGUI myText = method[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>();
				switch (i)
				{
					case 0:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("Textbook");
						break;
					case 1:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("Online Class");
						break;
					case 2:
						myText.text = I2.Loc.LocalizationManager.GetTermTranslation("University");
						break;
				}
				myText.text += " | ";
				myText.text += I2.Loc.LocalizationManager.GetTermTranslation("Cost per employee") + ": $" + trainCost[i].ToString("N2") + "K";
			}
		}

		// cost stays 0 until both team and method are chosen.
		if (selectedMethod >= 0 && selectedTeam >= 0 && teamsize[selectedTeam] > 0)
			cost = trainCost[selectedMethod] * teamsize[selectedTeam];



		costText.text = I2.Loc.LocalizationManager.GetTermTranslation("Cost") + ": $" + cost.ToString("N2") + "K";
		// Start needs all three choices and money of at least cost.
		if (globs.money >= cost && selectedTeam >= 0 && selectedStat >= 0 && selectedMethod >= 0)
		{
			startTrainingButton.interactable = true;
		}
		else
		{
			startTrainingButton.interactable = false;
		}
	}

	/// <summary>
	/// The pressed button is disabled to mark the choice and the others are re-enabled;
	/// selectMethodType and switchTeam work the same way.
	/// </summary>
	public void selectStatType(int num)
	{
		selectedStat = num;
		for (int i = 0; i < stats.Length; i++)
		{
			stats[i].interactable = true;
		}
		stats[num].interactable = false;
	}

	public void selectMethodType(int num)
	{
		selectedMethod = num;
		for (int i = 0; i < method.Length; i++)
		{
			method[i].interactable = true;
		}
		method[num].interactable = false;
	}

	public void switchTeam(int num)
	{
		selectedTeam = num;
		for (int i = 0; i < teambuttons.Length; i++)
		{
			teambuttons[i].interactable = true;
		}
		teambuttons[num].interactable = false;
	}

	public void startTraining()
	{
		// Charges the cost last computed in Update.
		globs.expenseothertype(cost, 2);
		int daystowtrain = 0;
		switch (selectedMethod)
		{
			case 0:
				daystowtrain = daysToDo[0];
				break;
			case 1:
				daystowtrain = daysToDo[1];
				break;
			case 2:
				daystowtrain = daysToDo[2];
				break;
		}
		// Every team member goes away for 7, 14 or 28 days and gets the cyclic raise: the chosen
		// stat gains trainmods, the next three gain trainmodsother, each capped at 1.
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			if (globs.EmployeeData[i].team == selectedTeam)
			{
				globs.EmployeeData[i].isaway = true;
				globs.EmployeeData[i].training = true;
				globs.EmployeeData[i].awayuntil = globs.day + daystowtrain;
				globs.EmployeeData[i].startaway = globs.day;
				int statup = selectedStat;
				globs.EmployeeData[i].stats[statup] = Mathf.Min((globs.EmployeeData[i].stats[statup] + trainmods[selectedMethod]), 1f);
				statup = (statup + 1) % 4;
				globs.EmployeeData[i].stats[statup] = Mathf.Min((globs.EmployeeData[i].stats[statup] + (trainmodsother[selectedMethod])), 1f);
				statup = (statup + 1) % 4;
				globs.EmployeeData[i].stats[statup] = Mathf.Min((globs.EmployeeData[i].stats[statup] + (trainmodsother[selectedMethod])), 1f);
				statup = (statup + 1) % 4;
				globs.EmployeeData[i].stats[statup] = Mathf.Min((globs.EmployeeData[i].stats[statup] + (trainmodsother[selectedMethod])), 1f);
			}
		}
		myPanel.SetActive(false);
	}

}
