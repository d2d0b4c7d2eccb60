/*
 * Drives the running game through the test host and checks timed and clicked behaviour, from
 * navigation and the year-end ledgers to awards, charts and the bug report. Most tests start a
 * company and set fields on the shared state from _main.vars() to a day just before the moment
 * under test. They then run the clock with p.To or waits and inspect UI text or state. Years pads
 * the ledger lists first, so jumps to late days find an entry for each year. Do and Shown wrap
 * host commands, and Do fails on any reported exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Apex.WorldGeometry;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game scene's own jobs played through the host: navigation, the day
/// clock, speed, notices, research, awards, charts, achievements, localized labels, bug report.
/// </summary>
public class GameJobsTests
{
	static _main G => _main.vars();

	/// <summary>
	/// Grows every ledger list to n years, as a save of a company that old holds them.
	/// </summary>
	static void Years(int n)
	{
		// Each public List<float> field is padded with its first entry, or 0 when empty, until it
		// holds n entries; for n = 3 a one-entry ledger [250] becomes [250, 250, 250], and lists
		// already that long are left alone.
		foreach (var f in typeof(_main).GetFields())
			if (f.GetValue(G) is List<float> l)
				while (l.Count < n)
					l.Add(l.Count > 0 ? l[0] : 0);
	}

	static Play NewCompany()
	{
		// Starts a company and runs it to day 2 before handing it to the test.
		Play p = Play.NewCompany();
		p.To(2);
		return p;
	}

	static bool Shown(Play p, string path)
	{
		// An element counts as shown only when the host's reply to show begins with its path; any
		// other reply counts as hidden.
		return p.Do("show " + path).StartsWith(path);
	}

	static string Do(Play p, string cmd)
	{
		// Fails the test when the reply mentions an Exception, so a click that throws inside the
		// game cannot pass quietly.
		string o = p.Do(cmd);
		Assert.DoesNotContain("Exception", o);
		return o;
	}

	static Project Game(string name, int start, float score, int status = 2)
	{
		// The end date is ten days after the start, and the first six review scores all get the
		// same value; a test passes status 1 for a game that must not count as released.
		Project g = new Project { name = name, startDate = start, endDate = start + 10, releasestatus = status };
		for (int i = 0; i < 6; i++)
			g.reviewScores[i] = score;
		return g;
	}

	/// <summary>
	/// The research ids offered in one research tab, and whether each can be clicked.
	/// </summary>
	static Dictionary<int, bool> Offered(string tab)
	{
		var d = new Dictionary<int, bool>();
		// Walks item slots 1 to 8 of the tab's panel and skips inactive ones; each key is a
		// research id and its value tells whether that slot's button is interactable. Tests
		// compare the keys in slot order.
		for (int k = 1; k <= 8; k++)
		{
			GameObject it = Ui.Find("Canvas/Research/Body/" + tab + "Panel/Item" + k);
			if (it.activeSelf)
				d[it.GetComponent<researchObjectTemplateHandler>().id] = it.GetComponent<Button>().interactable;
		}
		return d;
	}

	[Fact]
	public void WindowsTabsChoicesAndTheQuitConfirmNavigate()
	{
		Play p = NewCompany();
		Do(p, "click Canvas/Nav/Research");
		Assert.True(Shown(p, "Canvas/Research/Body/OfficePanel"));
		Do(p, "click Canvas/Research/Body/Tabs/Tech");
		Assert.False(Shown(p, "Canvas/Research/Body/OfficePanel"));
		Assert.True(Shown(p, "Canvas/Research/Body/TechPanel"));
		Do(p, "click Canvas/Research/Body/Close");
		Assert.False(Shown(p, "Canvas/Research"));
		Do(p, "click Canvas/Nav/NewProject");
		Do(p, "click Canvas/NewProject/Body/OwnGame");
		Assert.False(Shown(p, "Canvas/NewProject"));
		Assert.True(Shown(p, "Canvas/CreateGame"));

		// Quit asks first: the first click opens the confirm, a second or No closes it.
		Do(p, "click Canvas/TopBar/Menu");
		string yes = "show Canvas/GameMenu/Body/QuitConfirm/Yes";
		Assert.Contains("[button disabled]", p.Do(yes));
		Do(p, "click Canvas/GameMenu/Body/Quit");
		Assert.Contains("[button]", p.Do(yes));
		Do(p, "click Canvas/GameMenu/Body/Quit");
		Assert.Contains("[button disabled]", p.Do(yes));
		Do(p, "click Canvas/GameMenu/Body/Quit");
		Do(p, "click Canvas/GameMenu/Body/QuitConfirm/No");
		Assert.Contains("[button disabled]", p.Do(yes));
		// Cancelling the quit leaves the game running, so the top bar is still there.
		Assert.True(Shown(p, "Canvas/TopBar"));
		Do(p, "click Canvas/GameMenu/Body/Quit");
		Do(p, "click Canvas/GameMenu/Body/QuitConfirm/Yes");
		// Confirming leaves the game for the main menu: its new-game button appears and the top
		// bar is gone.
		Assert.True(Shown(p, "Canvas/Main/Buttons/NewGame"));
		Assert.False(Shown(p, "Canvas/TopBar"));
	}

	[Fact]
	public void YearEndAddsLedgersGrowsCompetitorsAndRecordsNetWorth()
	{
		Play p = NewCompany();
		// Starting at day 330 and running to 340 crosses one year boundary at day 336. The top bar
		// then shows year 2, and each ledger gains its second entry.
		G.day = 330;
		G.money = 250;
		p.To(340);
		Assert.Contains("Y</size>2", p.Do("show Canvas/TopBar/Date"));
		Assert.Contains("\"$" + G.money + "K\"", p.Do("show Canvas/TopBar/Money"));
		Assert.Contains("Fans: </size>1", p.Do("show Canvas/TopBar/Fans"));
		Assert.Equal(2, G.exp1.Count);
		Assert.Equal(2, G.rev8.Count);
		Assert.Equal(2, G.me1.Count);
		// The figure recorded for the finished year must equal cash plus the rent of every owned
		// location; for example, 250 plus rents of 50 and 30 gives 330.
		Assert.Equal(250f + G.Locations.Where(l => l.owned).Sum(l => (float)l.rent), G.me1[1]);
		List<float>[] coms = { G.com1, G.com2, G.com3, G.com4, G.com5, G.com6, G.com7 };
		// Each competitor's yearly ratio must fall in its own range from lo to hi, with 1e-4 of
		// slack for float rounding.
		float[] lo = { .85f, .75f, .92f, .96f, .92f, .95f, .7f }, hi = { 1.26f, 1.27f, 1.15f, 1.14f, 1.18f, 1.08f, 1.35f };
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(2, coms[i].Count);
			Assert.InRange(coms[i][1] / coms[i][0], lo[i] - 1e-4f, hi[i] + 1e-4f);
		}
	}

	[Fact]
	public void RandomEventsBeginAfterDay2250AndAreNoticed()
	{
		Play p = NewCompany();
		Years(20);
		G.day = 2200;
		p.To(2249);
		Assert.Equal(0, G.lastevent);
		SpeedControls.superSpeed8X();
		string log = "";
		// Polls in 0.05-second steps at 8x speed until an event fires or day 6000 is reached. The
		// host output is collected so that any exception can be caught afterwards.
		while (G.lastevent == 0 && G.day < 6000)
			log += p.Do("wait 0.05");
		Assert.DoesNotContain("Exception", log);
		// An event may land only on a multiple of 28 from day 2268 on; for example, 2268 = 28 ×
		// 81.
		Assert.True(G.lastevent >= 2268 && G.lastevent % 28 == 0, "event on day " + G.lastevent);
		string[] texts = { "event1text", "event2text", "event3text", "event4text" };
		// The message returned by Peek must be the translation of one of the four event terms.
		Assert.Contains(__MessageHandler.me.msgs.Peek().text, texts.Select(I2.Loc.LocalizationManager.GetTermTranslation));
	}

	[Fact]
	public void WinPanelOpensOnDay16800AndLeadsToTheMenu()
	{
		Play p = NewCompany();
		// Fifty-one year entries cover day 16800, which is the first day of year 50 at 336 days a
		// year (336 × 50).
		Years(51);
		G.day = 16795;
		p.To(16799);
		Assert.False(Shown(p, "Canvas/Win"));
		p.To(16800);
		Assert.True(Shown(p, "Canvas/Win"));
		Do(p, "click Canvas/Win/Body/MainMenu");
		Assert.True(Shown(p, "Canvas/Main"));
	}

	[Fact]
	public void AutosaveEvery1344DaysPausesSavesAndResumes()
	{
		Play p = NewCompany();
		Years(5);
		int before = SavedGamesManager.filenames.Count;
		// From day 1342 at the fast speed, two seconds of waiting reach the autosave on day 1344
		// (336 × 4).
		G.day = 1342;
		Do(p, "click Canvas/TopBar/Speed/Fast");
		Do(p, "wait 2");
		Assert.InRange(G.day, 1344, 1347);
		Assert.Equal(before + 1, SavedGamesManager.filenames.Count);
		// The new entry is appended at index before and flagged as an autosave. Its meta text ends
		// with the Auto marker, and its file is written in the save folder.
		Assert.True(SavedGamesManager.autosave[before]);
		Assert.EndsWith("| Auto", SavedGamesManager.filemetainfo[before]);
		Assert.True(File.Exists(Path.Combine(p.dir, SavedGamesManager.filenames[before] + ".txt")));
		Assert.False(Shown(p, "Canvas/Saving"));
		// After saving, the saving panel is gone and time runs again at scale 2.6, with Fast still
		// disabled.
		Assert.Equal(2.6f, Time.timeScale);
		Assert.Contains("[button disabled]", p.Do("show Canvas/TopBar/Speed/Fast"));
	}

	[Fact]
	public void TheFiftyFirstAutosaveDropsTheOldestAutosaveOnly()
	{
		Play p = NewCompany();
		Years(5);
		// An index as a long game leaves it: one manual save, then fifty autosaves.
		SavedGamesManager.filenames.Clear();
		SavedGamesManager.filemetainfo.Clear();
		SavedGamesManager.autosave.Clear();
		// Slot 1 is the only manual save. Slots 2 to 51 are the fifty autosaves, and each one is
		// backed by a file on disk.
		for (int i = 1; i <= 51; i++)
		{
			SavedGamesManager.filenames.Add(i.ToString());
			SavedGamesManager.filemetainfo.Add("save " + i);
			SavedGamesManager.autosave.Add(i > 1);
			File.WriteAllText(Path.Combine(p.dir, i + ".txt"), "{}");
		}
		SavedGamesManager.saveslotnumber = 51;
		G.day = 1342;
		// The autosave on day 1344 takes slot 52. With fifty autosaves already listed, it removes
		// the oldest autosave, slot 2, from both the index and the disk. Manual slot 1 stays
		// first, and the count stays at 51.
		p.To(1345);
		Assert.Equal(51, SavedGamesManager.filenames.Count);
		Assert.Equal("1", SavedGamesManager.filenames[0]);
		Assert.Equal("3", SavedGamesManager.filenames[1]);
		Assert.Equal("52", SavedGamesManager.filenames[50]);
		Assert.False(File.Exists(Path.Combine(p.dir, "2.txt")));
		Assert.True(File.Exists(Path.Combine(p.dir, "1.txt")));
		Assert.Equal(50, SavedGamesManager.autosave.FindAll(a => a).Count);
		// The index lists are static: leave none of these rows to the next test's fresh folder.
		SavedGamesManager.filenames.Clear();
		SavedGamesManager.filemetainfo.Clear();
		SavedGamesManager.autosave.Clear();
	}

	[Fact]
	public void ConventionsBringFansOnlyFromTheirUnlockYearsAndFansAgeAtYearEnd()
	{
		Play p = NewCompany();
		Years(32);
		G.conventionsServices[0] = G.conventionsServices[1] = G.conventionsServices[2] = 1;
		// Each convention's day in the year before it opens, then in the year it opens.
		int[] days = { 336 * 9 + 14, 336 * 19 + 154, 336 * 29 + 238, 336 * 10 + 14, 336 * 20 + 154, 336 * 30 + 238 };
		for (int i = 0; i < days.Length; i++)
		{
			G.day = days[i] - 2;
			G.lastevent = G.day;
			float fans = fanManager.me.getTotalFanCount();
			// A booth's fans wait for the flush at the month's start.
			p.To(days[i] + 1);
			Assert.Equal(fans, fanManager.me.getTotalFanCount());
			p.To(days[i] + 15);
			// Only the three opening-year dates (i ≥ 3) add fans by day 15 and leave a nonzero
			// exp7 entry for the year, which is indexed by day / 336.
			Assert.Equal(i >= 3, fanManager.me.getTotalFanCount() > fans);
			Assert.Equal(i >= 3, G.exp7[days[i] / 336] > 0);
		}
		// At the year's end the fans who joined at 12 (group 0, rating 0) are 13, and none leave.
		float all = fanManager.me.getTotalFanCount();
		int young = G.fansarray[12];
		G.day = G.lastevent = 336 * 31 - 2;
		// The jump crosses the start of year 31, on day 336 × 31 = 10416, where fansarray shifts
		// the count at 12 up one slot.
		p.To(336 * 31 + 1);
		Assert.True(young > 0 && G.fansarray[12] == 0 && G.fansarray[13] == young);
		Assert.Equal(all, fanManager.me.getTotalFanCount());
	}

	[Fact]
	public void SpeedButtonsPauseAndChangeTheClock()
	{
		Play p = NewCompany();
		Do(p, "click Canvas/TopBar/Speed/Pause");
		// While paused, ten seconds leave the day unchanged, and Pause shows as disabled.
		int day = G.day;
		Do(p, "wait 10");
		Assert.Equal(day, G.day);
		Assert.Contains("[button disabled]", p.Do("show Canvas/TopBar/Speed/Pause"));
		Do(p, "click Canvas/TopBar/Speed/Fast");
		Assert.Equal(2.8f, Time.timeScale);
		Do(p, "wait 10");
		// At scale 2.8, ten seconds are 28 scaled seconds, and 13 to 15 days pass, so a day lasts
		// about two scaled seconds.
		Assert.InRange(G.day - day, 13, 15);
		Assert.Contains("[button]", p.Do("show Canvas/TopBar/Speed/Pause"));
		Assert.Contains("[button disabled]", p.Do("show Canvas/TopBar/Speed/Fast"));
		Do(p, "click Canvas/TopBar/Speed/Normal");
		Assert.Equal(1.35f, Time.timeScale);
	}

	[Fact]
	public void NoticesShowOneAtATimeAndTheBoxCloses()
	{
		Play p = NewCompany();
		// Year 10 opens the first convention (a notice), and the booked booth reports 14 days on.
		Years(12);
		G.conventionsServices[1] = 1;
		G.day = 336 * 10 - 2;
		G.lastevent = G.day;
		// Running to day 3375 (336 × 10 + 15) queues both the convention-opening notice and the
		// booth report.
		p.To(336 * 10 + 15);
		Do(p, "click Canvas/TopBar/Speed/Pause");
		// With the clock paused, the first notice is on screen and one more waits in the queue.
		// Five seconds later the second notice replaces it, and the queue is empty.
		Assert.Contains("A new game convention is now open", p.Do("show Canvas/Notice/Frame/Text"));
		Assert.Single(__MessageHandler.me.msgs);
		Do(p, "wait 5");
		Assert.Contains("A modest crowd visited", p.Do("show Canvas/Notice/Frame/Text"));
		Assert.Empty(__MessageHandler.me.msgs);
		// Once the last notice has run its time, the handler stops. Its box collapses to zero
		// height, and both the frame image and the text are hidden.
		Do(p, "wait 6");
		Assert.False(__MessageHandler.me.inprog);
		Assert.Equal(0f, __MessageHandler.me.box.preferredHeight);
		Assert.False(Ui.Find("Canvas/Notice/Frame").GetComponent<Image>().enabled);
		Assert.EndsWith("Text [hidden]\n", p.Do("show Canvas/Notice/Frame/Text"));
	}

	[Fact]
	public void BuyingResearchChargesItAndOffersItsFollowUp()
	{
		Play p = NewCompany();
		Do(p, "click Canvas/Nav/Research");
		// Before any purchase, the office tab offers ids 0, 1 and 3. Buying 0 (Break Room) marks
		// it owned, leaves cash at 60, and brings 5 into the list in its place.
		Assert.Equal(new[] { 0, 1, 3 }, Offered("Office").Keys);
		Assert.Contains("Break Room", p.Do("show Canvas/Research/Body/OfficePanel/Item1/Text"));
		Do(p, "click Canvas/Research/Body/OfficePanel/Item1");
		Assert.True(G.researchstatus[0]);
		Assert.Equal(60f, G.money);
		Assert.Equal(new[] { 1, 3, 5 }, Offered("Office").Keys);
	}

	[Fact]
	public void ResearchNeedsItsPrerequisiteAndTheMoneyAtTheClick()
	{
		Play p = NewCompany();
		G.researchstatus[4] = true;
		Do(p, "click Canvas/Nav/Research");
		Do(p, "click Canvas/Research/Body/Tabs/Tech");
		// 4 owned: 7 (120K, too dear) and 8 (90K) are offered; 11 and 13 wait for 8 and 7.
		var offered = Offered("Tech");
		Assert.Equal(new[] { 7, 8 }, offered.Keys);
		Assert.False(offered[7]);
		Assert.True(offered[8]);
		// Cash is cut to 50 after the panel was drawn, so the button for 8 is still interactable.
		// The click must check the price again and refuse, leaving 8 unowned and cash at 50.
		G.money = 50;
		// The slot number is one more than the id's position in the offered order.
		int slot = new List<int>(offered.Keys).IndexOf(8) + 1;
		Do(p, "click Canvas/Research/Body/TechPanel/Item" + slot);
		Assert.False(G.researchstatus[8]);
		Assert.Equal(50f, G.money);
	}

	[Fact]
	public void AwardForLastYearsTopGamePaysThePrize()
	{
		Play p = NewCompany();
		Years(3);
		// A released game that started on day 400 belongs to year 1, which runs from day 336 to
		// 671. The ceremony around day 672, the start of year 2, judges it.
		G.completedVideoGames.Add(Game("Starfall", 400, 9.8f));
		G.day = 673;
		G.lastevent = G.day;
		float money = G.money;
		p.To(675);
		Assert.True(Shown(p, "Canvas/Awards"));
		Assert.Contains("\"Acme\"", p.Do("show Canvas/Awards/Body/Best/Studio"));
		Assert.Contains("\"Starfall\"", p.Do("show Canvas/Awards/Body/Best/Game"));
		Assert.Contains("$400K", p.Do("show Canvas/Awards/Body/Best/Prize"));
		// The winner's prize of 400 is added to cash.
		Assert.Equal(money + 400, G.money);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_4", GooglePlayManager.Instance.achievements);
	}

	[Fact]
	public void AwardsWeighOnlyLastYearsReleasedGamesAndWaitForOpenWindows()
	{
		Play p = NewCompany();
		Years(3);
		// Old started in year 0 and Unreleased has status 1, so neither counts despite its 10.
		// Best (day 600, 9.7) narrowly beats Close (9.69), and Meh trails.
		G.completedVideoGames.Add(Game("Old", 300, 10f));
		G.completedVideoGames.Add(Game("Unreleased", 400, 10f, 1));
		G.completedVideoGames.Add(Game("Close", 400, 9.69f));
		G.completedVideoGames.Add(Game("Meh", 400, 9.3f));
		G.completedVideoGames.Add(Game("Best", 600, 9.7f));
		G.day = 673;
		G.lastevent = G.day;
		float money = G.money;
		// While the charts window is open the awards panel waits, and it appears a day after the
		// window is closed.
		Do(p, "click Canvas/Nav/Charts");
		p.To(675);
		Assert.False(Shown(p, "Canvas/Awards"));
		Do(p, "click Canvas/Charts/Body/Close");
		p.To(676);
		Assert.True(Shown(p, "Canvas/Awards"));
		Assert.Contains("\"Best\"", p.Do("show Canvas/Awards/Body/Best/Game"));
		Assert.Contains("\"Close\"", p.Do("show Canvas/Awards/Body/RunnerUp/Game"));
		// With this field of games the total paid is 500, where a lone winner brought 400.
		Assert.Equal(money + 500, G.money);
	}

	[Fact]
	public void ChartsPlotCompetitorsAndTheAverageRating()
	{
		Play p = NewCompany();
		Do(p, "click Canvas/Nav/Charts");
		CompetitorGraphManager c = Ui.Find("Canvas/Charts/Body/CompetitorsPanel").GetComponent<CompetitorGraphManager>();
		// On day 2 each series holds two points, labelled Y1 and Y2. Series 0 to 6 are the
		// competitors, and series 7 is the player's studio.
		Assert.Equal(2, c.ser[0].pointValues.Count);
		Assert.Equal(G.com3[0], c.ser[2].pointValues[0].y);
		Assert.Equal("Bluepeak Softworks", c.ser[0].seriesName);
		Assert.Equal("Acme", c.ser[7].seriesName);
		Assert.Equal(new[] { "Y1", "Y2" }, c.grph.xAxis.axisLabels);
		Assert.All(c.grph.yAxis.axisLabels, l => Assert.EndsWith("K", l));
		Do(p, "click Canvas/Charts/Body/Tabs/Rating");
		// With no finished game the rating graph stays hidden. It is drawn only once a game exists
		// and the tab is opened again, plotting an average of 8 on a 0 to 10 axis in steps of 2.
		Assert.False(Shown(p, "Canvas/Charts/Body/RatingPanel/Graph"));
		G.completedVideoGames.Add(Game("Starfall", 0, 8f));
		Do(p, "click Canvas/Charts/Body/Tabs/Competitors");
		Do(p, "click Canvas/Charts/Body/Tabs/Rating");
		Assert.Contains("Graph x=[Y1 | Y2] y=[0 | 2 | 4 | 6 | 8 | 10]", p.Do("show Canvas/Charts/Body/RatingPanel/Graph"));
		AverageGameRatingChartHandler r = Ui.Find("Canvas/Charts/Body/RatingPanel").GetComponent<AverageGameRatingChartHandler>();
		Assert.Equal(8f, r.ser[0].pointValues[0].y, 3);
	}

	[Fact]
	public void ReleaseCountsForTheRatingPromptAndUnlocksAnAchievement()
	{
		Play p = NewCompany();
		// A game as a save holds it: genre, theme, an old platform and an engine the company owns.
		G.completedGameEngines.Add(new Project { name = "Engine", type = 1, TechLevel = 1, releasestatus = 2 });
		Project g = new Project { name = "Quest", endDate = 10, barvalues = new[] { 0.5f, 0.3f, 0.2f }, TechLevel = 1 };
		g.genres[0] = g.themes[0] = 0;
		// The platform is the first hardware entry whose tech level is at most 1.
		g.platforms[0] = G.completedHardware.FindIndex(h => h.TechLevel <= 1);
		ProjectManager.me.team1Queue.Enqueue(g);
		// Queued on team 1 with an end date of 10, the game reaches its release panel by day 14.
		p.To(14);
		int events = UniRate.Instance.eventCount;
		Do(p, "click Canvas/Release/Body/Panel/Actions/Release");
		// Releasing adds one to the rating-prompt event count and opens the review screen.
		Assert.Equal(events + 1, UniRate.Instance.eventCount);
		Assert.True(Shown(p, "Canvas/Review"));
		Do(p, "click Canvas/TopBar/Menu");
		Assert.Contains("YOUR_ACHIEVEMENT_ID_3", Do(p, "click Canvas/GameMenu/Body/Achievements"));
		// A sign-in the player asks for again reports its result to the caller's handler.
		SA.Common.Models.Result signin = null;
		// The result is read right after the call, so the handler must already have run with a
		// succeeded result.
		Ash.Online.OnlineManager.InitGameServices(r => signin = r, true);
		Assert.True(signin.IsSucceeded);
	}

	[Fact]
	public void LabelsComeFromTheLocalizationTerms()
	{
		Play p = NewCompany();
		// Top-bar and help text must match the translated terms, including the sprite tag in the
		// menu label.
		Assert.Contains("\"<sprite=0> Menu\"", p.Do("show Canvas/TopBar/Menu/Text"));
		Do(p, "click Canvas/Nav/Help");
		Assert.Contains("\"Welcome to your new studio.", p.Do("show Canvas/Help/Body/Welcome/Body/Text"));
	}

	[Fact]
	public void BugReportWritesAScreenSizedPngAndTheZeroHeightMapHasNoGround()
	{
		Play p = NewCompany();
		Do(p, "click Canvas/TopBar/Menu");
		Do(p, "click Canvas/GameMenu/Body/BugReport");
		// The short wait lets the screenshot be written before the file is read.
		Do(p, "wait 0.1");
		byte[] png = File.ReadAllBytes(Path.Combine(p.dir, "bugreport.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
		// Width and height are read as big-endian 32-bit integers from bytes 16 to 19 and 20 to
		// 23; for example, bytes 0, 0, 7, 128 give 1920.
		Assert.Equal(Screen.width, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(Screen.height, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
		Assert.Contains(png.Length + " bytes", p.Do("show Canvas/GameMenu/Body/Screenshot"));

		// The zero height map reports -10000 for any point. TrySampleHeight returns false while
		// still setting that value, and the map contains no point.
		IHeightMap map = new ZeroHeightMap();
		Assert.Equal(-10000f, map.SampleHeight(Vector3.zero));
		Assert.False(map.TrySampleHeight(new Vector3(1, 0, 1), out float h));
		Assert.Equal(-10000f, h);
		Assert.False(map.Contains(Vector3.zero));
	}
}
