/*
 * Runs the game calendar through a repeating Updater tick that reads, shows and advances the
 * shared _main day counter. Each tick first does month-end work (fan flush, random events,
 * hardware sales blending, salaries) on the old day. It then increments the day and does
 * year-start work (ledger slots, raises, competitor growth) on the new day. The same tick also
 * raises awards, loan checks, bankruptcy and win panels, conventions and a four-yearly autosave.
 * That autosave pauses play until checkforsave sees savedone, while a coroutine redraws money once
 * per real second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using I2.Loc;

public class TopBarManager : MonoBehaviour
{
	public TextMeshProUGUI Date;
	public TextMeshProUGUI Money;
	public TextMeshProUGUI Fans;
	public GameObject MenuButton;
	public _main globs;
	public Sprite conpic;
	/// <summary>
	/// Set when yearly awards come due while another window is open; every later tick shows the
	/// awards as soon as no window is open, then clears it.
	/// </summary>
	public bool awardswaiting;
	/// <summary>
	/// Indexed 0 to 3 by eventCreator, one picture per random event kind, so it needs at least four
	/// entries.
	/// </summary>
	public Sprite[] eventpics;
	public GameObject winpanel;
	/// <summary>
	/// Holds the result of the autosave call; checkforsave polls it to lift the blackout and resume
	/// play.
	/// </summary>
	public bool savedone = false;
	public GameObject blackoutpanel;

	/// <summary>
	/// Fills the fan text and hardware sales values right away so they exist before the first month
	/// end, then starts the tick with no delay and a 2-second repeat.
	/// </summary>
	void Start()
	{
		globs = _main.vars();
		Fans.text = "<size=15>" + LocalizationManager.GetTermTranslation("Fans") + ": </size>" + Mathf.FloorToInt(fanManager.me.getTotalFanCount()).ToString("N0");
		InvokeRepeating("Updater", 0f, 2f);

		gethardwareadjusted();
		StartCoroutine(moneyUpdater());
	}

	/// <summary>
	/// Never exits on its own; it redraws the money text once per real second, between the tick's
	/// own redraws.
	/// </summary>
	public IEnumerator moneyUpdater()
	{
		while (true)
		{
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
			Money.text = "$" + globs.money.ToString("N0") + "K";
		}
	}


	/// <summary>
	/// Blocks before the day increment see the old day and blocks after it see the new one, so
	/// moving a block across the increment shifts the day it fires on.
	/// </summary>
	public void Updater()
	{
		ProjectManager.me.checkdate();
		// 336-day years of twelve 28-day months, all shown 1-based; day 400 gives year 400/336+1 =
		// 2, month 400/28 = 14, 14%12+1 = 3, and day 400%28+1 = 9.
		int tempyear = Mathf.FloorToInt(globs.day / 336) + 1;

		int tempmonth = Mathf.FloorToInt(globs.day / 28) % 12 + 1;

		int tempday = globs.day % 28 + 1;

		Date.text = "<size=15>M</size>" + tempmonth + " <size=15>D</size>" + tempday + " <size=15>Y</size>" + tempyear;

		// While the tutorial flag is set only the date is redrawn and the day does not advance.
		if (tutorialManager.stopall)
			return;

		// Seeds one zeroed slot for the first year of each ledger list if it is empty.
		if (globs.day < 4)
		{
			if (globs.exp1.Count == 0)
			{
				globs.exp1.Add(0);
				globs.exp2.Add(0f);
				globs.exp3.Add(0f);
				globs.exp4.Add(0f);
				globs.exp5.Add(0f);
				globs.exp6.Add(0f);
				globs.exp7.Add(0f);
				globs.exp8.Add(0f);
				globs.exp9.Add(0f);
				globs.rev1.Add(0f);
				globs.rev2.Add(0f);
				globs.rev3.Add(0f);
				globs.rev4.Add(0f);
				globs.rev5.Add(0f);
				globs.rev6.Add(0f);
				globs.rev7.Add(0f);
				globs.rev8.Add(0f);
			}
		}

		// Month end (day 0, 28, 56 ...); the fan text is redrawn last so it includes this month's
		// flush and events.
		if (globs.day % 28 == 0)
		{
			fanManager.me.flushFanHoldArray(globs.fansarray);
			eventCreator();
			gethardwareadjusted();
			doSalaries();
			Fans.text = "<size=15>" + LocalizationManager.GetTermTranslation("Fans") + ": </size>" + Mathf.FloorToInt(fanManager.me.getTotalFanCount()).ToString("N0");
		}

		// Awards come on the third day of each year past day 500, so the first is day 674; if a
		// window is open they wait through awardswaiting.
		if (globs.day % 336 == 2 && globs.day > 500)
		{
			if (WindowManager.anyopen())
			{
				awardswaiting = true;
			}
			else
			{
				WindowManager.awards.SetActive(true);
			}
		}

		if (awardswaiting && !WindowManager.anyopen())
		{
			WindowManager.awards.SetActive(true);
			awardswaiting = false;
		}

		Money.text = "$" + globs.money.ToString("N0") + "K";


		globs.day++;


		// Checked after the increment, so this runs on the first day of each new year, e.g. day
		// 672, shown as year 3.
		if (globs.day % 336 == 0)
		{

			fanManager.me.ageFans();
			globs.exp1.Add(0f); //hardware rev exp
			globs.exp2.Add(0f);
			globs.exp3.Add(0f); //R&D exp
			globs.exp4.Add(0f);
			globs.exp5.Add(0f);
			globs.exp6.Add(0f);
			globs.exp7.Add(0f);
			globs.exp8.Add(0f);
			globs.exp9.Add(0f);
			globs.rev1.Add(0f); //hardware rev
			globs.rev2.Add(0f);
			globs.rev3.Add(0f);  //R&D rev
			globs.rev4.Add(0f);
			globs.rev5.Add(0f);
			globs.rev6.Add(0f);
			globs.rev7.Add(0f);
			globs.rev8.Add(0f);
			salaryIncrease();
			//Update competitor enterprise stats
			globs.com1.Add(globs.com1[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.85f, 1.26f));
			globs.com2.Add(globs.com2[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.75f, 1.27f));
			globs.com3.Add(globs.com3[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.92f, 1.15f));
			globs.com4.Add(globs.com4[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.96f, 1.14f));
			globs.com5.Add(globs.com5[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.92f, 1.18f));
			globs.com6.Add(globs.com6[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.95f, 1.08f));
			globs.com7.Add(globs.com7[Mathf.FloorToInt(globs.day / 336) - 1] * Random.Range(.7f, 1.35f));
			// Yearly value record: cash floored at zero plus the rent of every owned location.
			float ticketValue = 0f;
			for (int i = 0; i < globs.Locations.Count; i++)
			{
				if (globs.Locations[i].owned)
					ticketValue += globs.Locations[i].rent;
			}
			globs.me1.Add(Mathf.Max(0, globs.money) + (ticketValue));


		}

		SaleBoxManager.me.releasedSales();

		loanManager.loancheck();

		// Reshown on every tick while money stays at or below -800 and gameover is unset.
		if (globs.money <= -800f && !globs.gameover)
		{
			WindowManager.bankruptpanel.SetActive(true);
		}

		// 16800 / 336 = 50, so the win panel appears on the first day of year 51.
		if (globs.day == 16800)
		{
			winpanel.SetActive(true);
		}

		conventions();

		// Blacks out the screen and pauses before saving; checkforsave undoes both once savedone
		// is true, and otherwise keeps polling.
		if (globs.day > 100 && globs.day % (336 * 4) == 0) //do autosave every four years but not day 0
		{
			savedone = false;
			blackoutpanel.SetActive(true);
			SpeedControls.pause();
			savedone = _SaveManager._Save(true);
			StartCoroutine(checkforsave());
		}
	}

	/// <summary>
	/// Checks the flag every 0.1 real seconds until the save is done, then resumes.
	/// </summary>
	IEnumerator checkforsave()
	{
		// Each pass either finishes or starts a fresh instance of itself after the wait, so
		// polling is a chain of coroutines rather than a loop.
		if (savedone)
		{
			savedone = false;
			blackoutpanel.SetActive(false);
			SpeedControls.resume();
			StopCoroutine(checkforsave());
		}
		else
		{
			// The game is paused, so the wait counts real seconds.
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
			StartCoroutine(checkforsave());
		}
	}

	/// <summary>
	/// The menu's save button: a manual save into a new slot.
	/// </summary>
	public void savegame()
	{
		_SaveManager._Save(false);
	}

	/// <summary>
	/// Employee 0 is skipped. The raise is 1.75% with researchstatus[3], else 3.5%, capped at
	/// 15000: 10000 becomes 10175 or 10350, and 14800 at 3.5% (15318) is held to 15000.
	/// </summary>
	public void salaryIncrease()
	{
		_main globs = _main.vars();
		if (globs.researchstatus[3])
		{
			for (int i = 1; i < globs.EmployeeData.Count; i++)
			{
				globs.EmployeeData[i].salary = Mathf.Min(15000, (globs.EmployeeData[i].salary * 1.0175f));
			}
		}
		else
		{
			for (int i = 1; i < globs.EmployeeData.Count; i++)
			{
				globs.EmployeeData[i].salary = Mathf.Min(15000, (globs.EmployeeData[i].salary * 1.035f));
			}
		}
	}

	/// <summary>
	/// Charges every employee's salary, index 0 included, to expense category 2 at each month end.
	/// </summary>
	public void doSalaries()
	{
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			globs.expenseothertype(globs.EmployeeData[i].salary, 2);
		}
	}

	/// <summary>
	/// Three conventions run from years 11, 21 and 31 on day-of-year 14, 154 and 238 (the first on
	/// day 3374). Each reads its tier from conventionsServices and pays either its own low cost or
	/// a third, two thirds or all of a shared cost.
	/// </summary>
	public void conventions()
	{
		if (globs.day % 2 == 1) //only want this ocurring evey other tick so it only calls once a day
			return;
		int rando = 0;
		float currCost = 0;
		int rangeloww = 0;
		int rangehigh = 0;
		int totalfans = 0;

		if (globs.day > (336 * 10) && (globs.day % 336) == 14)
		{
			rando = globs.conventionsServices[1];  //0 - none       1 - Low   2 - Booths   3 - Fed Bau   4 - Booth mix Fed Bau
			if (rando > 0)
			{
				switch (rando)
				{
					case 1:
						currCost = globs.conventionsCost[1];
						rangehigh = 50;
						rangeloww = 15;
						break;
					case 2:
						currCost = globs.conventionsCost[4] * 0.33f;
						rangehigh = 200;
						rangeloww = 50;
						break;
					case 3:
						currCost = globs.conventionsCost[4] * 0.66f;
						rangehigh = 500;
						rangeloww = 100;
						break;
					case 4:
						currCost = globs.conventionsCost[4];
						rangehigh = 800;
						rangeloww = 300;
						break;
				}
				totalfans = 0;

				// 3 brackets × 4 ratings × 12 groups makes 144 draws with an exclusive upper
				// bound; tier 1 adds 15 to 49 each, 2160 to 7056 in all.
				for (int i = 0; i < 3; i++)  //for each starting age bracket
				{
					for (int j = 0; j < 4; j++) //for each star rating
					{
						for (int k = 0; k < 12; k++) //for each group
						{
							int fanadd = Random.Range(rangeloww, rangehigh);
							fanManager.me.addFans(k, i, j, fanadd);
							totalfans += fanadd;
						}
					}
				}
			}
		}
		//Review - this games
		if (globs.day > (336 * 20) && (globs.day % 336) == 154)
		{
			rando = globs.conventionsServices[0];  //0 - none       1 - Low   2 - Booths   3 - Fed Bau   4 - Booth mix Fed Bau
			if (rando > 0)
			{
				switch (rando)
				{
					case 1:
						currCost = globs.conventionsCost[0];
						rangehigh = 80;
						rangeloww = 15;
						break;
					case 2:
						currCost = globs.conventionsCost[3] * 0.33f;
						rangehigh = 250;
						rangeloww = 100;
						break;
					case 3:
						currCost = globs.conventionsCost[3] * 0.66f;
						rangehigh = 650;
						rangeloww = 200;
						break;
					case 4:
						currCost = globs.conventionsCost[3];
						rangehigh = 1500;
						rangeloww = 300;
						break;
				}
				totalfans = 0;

				for (int i = 0; i < 3; i++)  //for each starting age bracket
				{
					for (int j = 0; j < 4; j++) //for each star rating
					{
						for (int k = 0; k < 12; k++) //for each group
						{
							int fanadd = Random.Range(rangeloww, rangehigh);
							fanManager.me.addFans(k, i, j, fanadd);
							totalfans += fanadd;
						}
					}
				}
			}
		}
		//Doc
		if (globs.day > (336 * 30) && (globs.day % 336) == 238)
		{
			rando = globs.conventionsServices[2];  //0 - none       1 - Low   2 - Booths   3 - Fed Bau   4 - Booth mix Fed Bau
			if (rando > 0)
			{
				switch (rando)
				{
					case 1:
						currCost = globs.conventionsCost[2];
						rangehigh = 70;
						rangeloww = 15;
						break;
					case 2:
						currCost = globs.conventionsCost[5] * 0.33f;
						rangehigh = 200;
						rangeloww = 30;
						break;
					case 3:
						currCost = globs.conventionsCost[5] * 0.66f;
						rangehigh = 500;
						rangeloww = 120;
						break;
					case 4:
						rangehigh = 800;
						rangeloww = 200;
						currCost = globs.conventionsCost[5];
						break;
				}
				totalfans = 0;

				for (int i = 0; i < 3; i++)  //for each starting age bracket
				{
					for (int j = 0; j < 4; j++) //for each star rating
					{
						for (int k = 0; k < 12; k++) //for each group
						{
							int fanadd = Random.Range(rangeloww, rangehigh);
							fanManager.me.addFans(k, i, j, fanadd);
							totalfans += fanadd;
						}
					}
				}
			}
		}

		// Uses rando from the last block checked; tiers 1 and 2 share one message text.
		switch (rando)
		{
			case 1:
			case 2:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("boothturnout1") + " +" + totalfans.ToString("N0") + " " + LocalizationManager.GetTermTranslation("Fans"), false);
				break;
			case 3:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("boothturnout2") + " +" + totalfans.ToString("N0") + " " + LocalizationManager.GetTermTranslation("Fans"), false);
				break;
			case 4:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("boothturnout3") + " +" + totalfans.ToString("N0") + " " + LocalizationManager.GetTermTranslation("Fans"), false);
				break;
		}
		// Recorded on every even tick under category 7; currCost stays 0 when no convention fired.
		globs.expenseothertype(currCost, 7);
	}

	/// <summary>
	/// Called at each month end; the unlock notices fall on days 3360, 6720 and 10080, just before
	/// each convention's first run.
	/// </summary>
	public void eventCreator()
	{
		switch (globs.day)
		{
			case 336 * 10:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("unlockcon"), false);
				break;
			case 336 * 20:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("unlockcon"), false);
				break;
			case 336 * 30:
				__MessageHandler.NewMessage(conpic, LocalizationManager.GetTermTranslation("unlockcon"), false);
				break;
		}

		if (globs.day < 2250)
			return;

		// From day 2250 an event needs over 600 days since the last and a 1-in-14 roll. chooser
		// 0-29 then picks fans (0-9), revenue of 20-99 (10-19), an expense of 5-39 (20-25) or a 5%
		// cut (26-29).
		if (globs.day - globs.lastevent > 600 && UnityEngine.Random.Range(0, 14) == 0)
		{
			globs.lastevent = globs.day;
			int chooser = UnityEngine.Random.Range(0, 30);
			if (chooser < 10)
			{
				__MessageHandler.NewMessage(eventpics[0], LocalizationManager.GetTermTranslation("event1text"), false);
				fanManager.me.addFans(UnityEngine.Random.Range(0, 12), UnityEngine.Random.Range(0, 3), UnityEngine.Random.Range(0, 4), UnityEngine.Random.Range(250, 5000)); //turns out there are 3 age brackets
			}
			if (chooser >= 10 && chooser < 20)
			{
				__MessageHandler.NewMessage(eventpics[1], LocalizationManager.GetTermTranslation("event2text"), false);
				globs.revenueothertype(UnityEngine.Random.Range(20, 100), 6);
			}
			if (chooser >= 20 && chooser < 26)
			{
				__MessageHandler.NewMessage(eventpics[2], LocalizationManager.GetTermTranslation("event3text"), false);
				globs.expenseothertype(UnityEngine.Random.Range(5, 40), 8);
			}
			if (chooser >= 26)
			{
				__MessageHandler.NewMessage(eventpics[3], LocalizationManager.GetTermTranslation("event4text"), false);
				// Cuts only the first positive fansarray entry within 2000, rounded down, then
				// leaves the method.
				for (int i = 0; i < 2000; i++)
				{
					if (globs.fansarray[i] > 0)
					{
						globs.fansarray[i] = (Mathf.FloorToInt(globs.fansarray[i] * .95f));
						i = 3000;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Blends each sales figure linearly between this year's and next year's salesdata, with
	/// indexes capped at 49. At day 504, currid is 1 and control 0.5, giving half of salesdata[1]
	/// plus half of salesdata[2].
	/// </summary>
	public void gethardwareadjusted()
	{
		int currid = Mathf.FloorToInt(globs.day / 336);
		float control = (globs.day % 336) / 336f;
		float control2 = 1f - control;
		for (int i = 0; i < 42; i++)
		{
			// Only entries whose endDate has not passed change; completedHardware needs 42
			// entries.
			if (globs.completedHardware[i].endDate >= globs.day)
			{
				globs.completedHardware[i].adjustedsaledatatoday = globs.completedHardware[i].salesdata[Mathf.Min(49, currid)] *
				control2 + globs.completedHardware[i].salesdata[Mathf.Min(49, currid + 1)] * control;
			}
		}
	}


}
