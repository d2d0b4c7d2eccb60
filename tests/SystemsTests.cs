/*
 * Checks the game's money, loans, project flow, sales, bankruptcy and loading by starting a
 * company with Play.NewCompany, changing game data directly through G, and letting days pass with
 * p.To. Shown tells whether a UI path is active by how the show command's output starts. The
 * checks against day numbers only hold in the order the tests run them, because each p.To advances
 * the same clock.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's systems played through the host: money, loans, projects, sales, the
/// bankrupt panel, and a loaded game's queues.
/// </summary>
public class SystemsTests
{
	static _main G => _main.vars();

	static bool Shown(Play p, string path)
	{
		// The show command prints "not active" first for an inactive object.
		return !p.Do("show " + path).StartsWith("not active");
	}

	[Fact]
	public void DayTickPaysSalariesOnTheFirstOfTheMonth()
	{
		Play p = Play.NewCompany();
		G.EmployeeData[0].salary = 30;
		p.To(28);
		// A new company starts with 100K. Day 29 is the first of month 2, as the date read below
		// shows, so the 30K salary is paid then and not before.
		Assert.Equal(100f, G.money);
		p.To(29);
		Assert.Equal(70f, G.money);
		Assert.Equal(30f, G.exp2[0]);
		Assert.Contains("$70K", p.Do("show Canvas/TopBar/Money"));
		Assert.Contains("M</size>2 <size=15>D</size>1 ", p.Do("show Canvas/TopBar/Date"));
	}

	[Fact]
	public void LoanPaysOutIsPaidMonthlyAndRepaid()
	{
		Play p = Play.NewCompany();
		p.To(3);
		p.Do("click Canvas/Manage/Loans");
		p.Do("click Canvas/Loans/Loan1/Button");
		// 100 + 500: the first loan pays out 500K.
		Assert.Equal(600f, G.money);
		Assert.Contains("Repay", p.Do("show Canvas/Loans/Loan1/Button"));
		// The due date is 336 days after the loan is taken, so this recovers the day it was taken.
		int taken = G.loanDueDate[0] - 336;
		p.To(taken + 27);
		Assert.Equal(600f - 1, G.money);
		p.To(taken + 28);
		// The first 50K payment falls on taken+28; the balance left, 550K, means 600K was owed in
		// all.
		Assert.Equal(600f - 1 - 50, G.money);
		Assert.Equal(550f, G.loanRemaining[0]);
		Assert.Equal(50f, G.exp4[0]);
		// Short of the balance, the repay button is off.
		p.Do("click Canvas/TopBar/Speed/Pause");
		string box = p.Do("show Canvas/Loans/Loan1");
		Assert.Contains("Due: $550K", box);
		// About 549K is less than the 550K due, so Repay is off.
		Assert.Contains("Button [button disabled]", box);

		// The second loan pays for repaying the first at once; the second runs its year out.
		p.Do("click Canvas/Loans/Loan2/Button");
		int second = G.loanDueDate[1] - 336;
		float money = G.money;
		p.Do("click Canvas/Loans/Loan1/Button");
		// Repaying takes the whole 550K balance at once.
		Assert.Equal(money - 550, G.money);
		Assert.False(G.loanOut[0]);
		Assert.Contains("Accept", p.Do("show Canvas/Loans/Loan1/Button"));
		p.To(second + 335);
		Assert.True(G.loanOut[1]);
		p.To(second + 336);
		Assert.False(G.loanOut[1]);
		Assert.InRange(G.loanRemaining[1], -0.1f, 0.1f);
		// Payments in all: the first loan's 50 + 550, plus 1750 over the second loan's year.
		Assert.Equal(50f + 550 + 1750, G.exp4[0] + G.exp4[1], 1);
	}

	static Project Queued(string name, int type, int days)
	{
		// endDate here is a length in days; a team that takes the project moves it on from the day
		// it starts, as the next test checks.
		Project q = new Project { name = name, type = type, startDate = 0, endDate = days };
		q.barvalues = new[] { 0.5f, 0.3f, 0.2f };
		return q;
	}

	[Fact]
	public void QueuedGameIsMadeAndFinishedIntoTheReleaseWindow()
	{
		Play p = Play.NewCompany();
		Project game = Queued("Quest", 0, 10);
		ProjectManager.me.team1Queue.Enqueue(game);
		int start = G.day;
		p.To(start + 1);
		Assert.Same(game, ProjectManager.me.teamProjects[0]);
		Assert.Equal(start + 10, game.endDate);
		p.To(start + 5);
		Assert.True(game.generatedPoints[0] > 0 && game.generatedPoints[1] > game.generatedPoints[3]);
		Assert.False(Shown(p, "Canvas/Release"));
		p.To(start + 11);
		Assert.Contains(game, G.completedVideoGames);
		Assert.Equal(1, game.releasestatus);
		Assert.Contains(game, ReleasedProjectHandler.me.pending);
		Assert.False(ProjectManager.me.teamWorking[0]);
		Assert.Equal(1, G.EmployeeData[0].projectcompletions[0]);
		Assert.Contains("\"Quest\"", p.Do("show Canvas/Release/Body/Panel/Header"));
		Assert.Equal(0, ProjectManager.me.releasepanel.panelnum);
	}

	[Fact]
	public void FinishedProjectsAreFiledByType()
	{
		Play p = Play.NewCompany();
		ProjectManager pm = ProjectManager.me;
		Project engine = Queued("Engine", 1, 2), hardware = Queued("Box", 2, 4), online = Queued("World", 3, 6);
		pm.team1Queue.Enqueue(engine);
		pm.team2Queue.Enqueue(hardware);
		pm.team3Queue.Enqueue(online);
		pm.team1Queue.Enqueue(Queued("Next", 0, 50));
		// With team 3 locked, the online project stays in its queue.
		G.teamsunlocked[2] = false;
		int start = G.day;
		p.To(start + 3);
		// The engine is ready at once and opens no window; the team takes its next project.
		Assert.Contains(engine, G.completedGameEngines);
		Assert.Equal(2, engine.releasestatus);
		Assert.False(Shown(p, "Canvas/Release"));
		Assert.Equal("Next", pm.teamProjects[0].name);
		Assert.Single(pm.team3Queue);
		p.To(start + 5);
		// The stock hardware fills indices 0 to 41, so the new hardware lands at 42.
		Assert.Same(hardware, G.completedHardware[42]);
		Assert.Equal(1, hardware.releasestatus);
		// The release panel picks its layout by type: 0 for a game, 1 for hardware, 2 for an
		// online game.
		Assert.Equal(1, pm.releasepanel.panelnum);
		Assert.Contains("\"Box\"", p.Do("show Canvas/Release/Body/Panel/Header"));
		p.Do("click Canvas/Release/Body/Panel/Actions/Release");

		G.teamsunlocked[2] = true;
		p.To(start + 12);
		Assert.Contains(online, G.completedVideoGames);
		Assert.Contains(online, pm.ActiveMMO);
		Assert.Equal(2, pm.releasepanel.panelnum);
		Assert.Contains("\"World\"", p.Do("show Canvas/Release/Body/Panel/Header"));
	}

	[Fact]
	public void ReleasedGameEarnsInItsFirstMonthAndNothingAYearPastItsEnd()
	{
		Play p = Play.NewCompany();
		p.To(2);
		Project game = new Project { name = "Hit", type = 0, releasestatus = 2, priceRange = 1 };
		game.platforms[0] = 0;
		game.priceSensitivity[0] = 0.7f;
		for (int i = 0; i < 6; i++)
			game.reviewScores[i] = 6;
		// The game ended 337 days ago, more than the 336-day year, so it earns nothing.
		game.endDate = G.day - 337;
		G.completedVideoGames.Add(game);
		p.To(20);
		Assert.Equal(0f, G.rev2[0]);
		Assert.Equal(100f, G.money);

		game.endDate = G.day;
		p.To(48);
		// A fair game on one big platform makes a few hundred K a month.
		Assert.InRange(G.rev2[0], 100f, 1000f);
		// The 1K taken from the money in this month is also seen in the loan test.
		Assert.Equal(100f - 1 + G.rev2[0], G.money, 2);
	}

	[Fact]
	public void OnlineGamesAndOwnHardwareCostMonthlyAndHardwareSellsDaily()
	{
		Play p = Play.NewCompany();
		Project online = new Project { name = "World", type = 3, releasestatus = 2, thirdpartyinvestment = 1, endDate = -400 };
		online.miscfloat.Add(20);
		G.completedVideoGames.Add(online);
		Project box = new Project { name = "Box", type = 2, releasestatus = 2, priceRange = 1, thirdpartyinvestment = 1, adjustedsaledatatoday = 1000 };
		box.miscfloat.Add(30);
		box.priceSensitivity[1] = 0.5f;
		G.completedHardware.Add(box);
		int from = G.day;
		p.To(27);
		Assert.Equal(0f, G.exp7[0]);
		p.To(28);
		// The running costs: the last monthly amount plus the support (100) or investment (100) tier.
		Assert.Equal(20f + 100 + 30 + 100, G.exp7[0]);
		Assert.Equal(0f, G.rev2[0]);
		// Hardware sells 1000 * 0.5 * 0.0075 = 3.75K each day since it was added.
		Assert.Equal((28 - from) * 1000 * 0.5f * 0.0075f, G.rev1[0], 2);
	}

	[Fact]
	public void BankruptPanelOpensAtMinus800()
	{
		Play p = Play.NewCompany();
		p.To(2);
		// -799 stays open; -800 opens the bankrupt panel at the next day's check.
		G.money = -799;
		p.To(3);
		Assert.False(Shown(p, "Canvas/Bankrupt"));
		G.money = -800;
		p.To(4);
		Assert.True(Shown(p, "Canvas/Bankrupt"));
		p.Do("click Canvas/Bankrupt/Body/MainMenu");
		Assert.True(Shown(p, "Canvas/Main/Buttons/NewGame"));
	}

	[Fact]
	public void LoadedGameGetsItsQueuesBack()
	{
		Play p = Play.NewCompany();
		ProjectManager.me.team1Queue.Enqueue(Queued("Now", 0, 40));
		ProjectManager.me.team1Queue.Enqueue(Queued("Later", 3, 60));
		p.To(3);
		p.Do("click Canvas/TopBar/Menu");
		Assert.DoesNotContain("Exception", p.Do("click Canvas/GameMenu/Body/Save"));

		// Restart clears the save statics, so the load reads only what the save wrote.
		p.Restart();
		p.Do("click Canvas/Main/Buttons/Load");
		Assert.DoesNotContain("Exception", p.Do("click Canvas/Load/Saves/Viewport/Content/Row(Clone)/Load"));
		ProjectManager pm = ProjectManager.me;
		Assert.True(G.loadedgame);
		Project now = pm.teamProjects[0];
		Assert.Equal("Now", now.name);
		Assert.True(pm.teamWorking[0]);
		Assert.Equal("Later", pm.team1Queue.Peek().name);
		// The boss sits at the first desk again, and the loaded game plays on.
		Assert.Contains("\"Ann\"", p.Do("show Loc1/Desk1/Canvas/Tag/Name"));
		int points = now.generatedPoints[1];
		p.To(G.day + 2);
		// The project restored from the save keeps gaining points.
		Assert.True(now.generatedPoints[1] > points);
	}
}
