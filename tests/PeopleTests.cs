/*
 * Drives the game's employee screens through typed host commands and checks both what the screens
 * print and the game data behind them. Each test first calls Company, which seats extra employees
 * and reloads the Game scene so the scene builds its desks and avatars from that data; only then
 * may commands run. Every command goes through Do, which keeps its output so NoErrors can look for
 * logged exceptions at the end. WaitDay and the "wait" commands move the game clock, so the
 * day-based checks only hold if the steps run in the order written.
 */
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Employees, training, office avatars and locations, played through the host.
/// </summary>
public class PeopleTests
{
	Play p;
	_main g;
	/// <summary>
	/// Collects the output of every command this test runs; NoErrors reads it together with the
	/// session's own error log.
	/// </summary>
	readonly StringBuilder log = new StringBuilder();

	string Do(string c)
	{
		string r = p.Do(c);
		log.Append(r);
		return r;
	}

	void NoErrors()
	{
		Assert.DoesNotContain("Exception", log.ToString() + p.errors);
	}

	// A new company, then extra employees (E2, E3, ...) seated in order from location 0 chair 1, as
	// a loaded save holds them, and the game scene entered again with them.
	void Company(int extra, float money)
	{
		// Both p and g are replaced here, so every test must call Company before it uses Do, g or
		// WaitDay.
		p = Play.NewCompany();
		g = _main.vars();
		g.money = money;
		// Chair 0 of location 0 is left alone and seating starts at chair 1; chair is advanced by
		// the post-increment in the initializer below.
		int loc = 0, chair = 1;
		for (int i = 2; i < extra + 2; i++)
		{
			// When a location's chairs run out, seating moves to chair 0 of the next location.
			// With Company(3), E2 and E3 take chairs 1 and 2, and
			// AvatarsStaySeatedWithNoFreeSpotOrOutOfView expects E4 to sit outside the location on
			// screen.
			if (chair == g.Locations[loc].ChairInUse.Length)
			{
				loc++;
				chair = 0;
			}
			// Each location that gets an employee is marked owned, and each chair is marked used
			// and linked to its employee by UID, so that the data reads like a loaded save.
			g.Locations[loc].owned = true;
			g.Locations[loc].ChairInUse[chair] = true;
			g.Locations[loc].EmpUID[chair] = i;
			EmployeeData e = new EmployeeData { name = "E" + i, ID = i, UID = i, location = loc, chair = chair++, salary = 2 };
			for (int k = 0; k < 4; k++)
			{
				// Every stat starts at 0.5, so training results can be checked against known
				// values.
				e.stats[k] = .5f;
			}
			g.EmployeeData.Add(e);
		}
		// The scene is loaded again so that it reads the employees just added; two frames are then
		// stepped before any command runs.
		Engine.LoadScene("Game");
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// The first row has no suffix, and the rows after it are Row(Clone)#2, #3 and so on, so row #n
	/// shows the nth employee, En.
	/// </summary>
	const string Rows = "Canvas/Employees/All/List/Row(Clone)";

	// Waits day by day (at the fast speed) until the given day.
	void WaitDay(int day)
	{
		Do("click Canvas/TopBar/Speed/Fast");
		// This loop has no step limit: it relies on Fast speed moving g.day forward, and each
		// check in 0.1 steps.
		while (g.day < day)
		{
			Do("wait 0.1");
		}
	}

	[Fact]
	public void EmployeesPageTeamViewChangeTeamAndFire()
	{
		Company(10, 1000);
		Do("click Canvas/Manage/Employees");
		// Ann plus E2 to E11 makes 11 employees. Page 2 holds only E11, so a page shows ten rows.
		Assert.Contains("11 Employees", Do("show Canvas/Employees/Bar/Header"));
		string pages = Do("show Canvas/Employees/All/Pages");
		Assert.Contains("P1 [button disabled]", pages);
		Assert.Contains("P2 [button]", pages);
		Assert.DoesNotContain("P3", pages);
		// The first row is Ann's, and its Fire button is off.
		Assert.Contains("Fire [button disabled]", Do("show " + Rows + "/Fire"));

		Do("click Canvas/Employees/All/Pages/P2");
		string list = Do("show Canvas/Employees/All/List");
		Assert.Contains("\"E11\"", list);
		Assert.DoesNotContain("Ann", list);
		Assert.DoesNotContain("Row(Clone)#2", list);
		Do("click Canvas/Employees/All/Pages/P1");

		Do("click " + Rows + "#3/Team3");
		// Team buttons are one-based and the team field is zero-based: Team3 on E3's row sets team
		// 2.
		Assert.Equal(2, g.EmployeeData[2].team);
		Assert.Contains("Team3 [button disabled]", Do("show " + Rows + "#3/Team3"));
		Do("click Canvas/Employees/Bar/TeamTab");
		Do("click Canvas/Employees/Team/Team3");
		list = Do("show Canvas/Employees/Team/List");
		Assert.Contains("\"E3\"", list);
		Assert.DoesNotContain("Row(Clone)#2", list);
		Assert.Contains("Team 3", Do("show Canvas/Employees/Bar/Header"));

		Do("click Canvas/Employees/Bar/AllTab");
		Do("click " + Rows + "#2/Fire");
		Assert.Contains("FireConfirm", Do("show " + Rows + "#2"));
		Do("click " + Rows + "#2/FireConfirm/Cancel");
		Assert.Equal(11, g.EmployeeData.Count);
		Assert.Contains("Badges", Do("show " + Rows + "#2"));
		// The avatar is kept before firing, because the employee entry leaves the list and the
		// nametag must still be checked afterwards.
		EmployeeAvatarHandler av = g.EmployeeData[1].av;
		Do("click " + Rows + "#2/Fire");
		Do("click " + Rows + "#2/FireConfirm/Confirm");
		Assert.Equal(10, g.EmployeeData.Count);
		Assert.DoesNotContain(g.EmployeeData, e => e.name == "E2");
		// Firing E2 frees the chair it was given in Company, location 0 chair 1, and clears the
		// avatar's nametag.
		Assert.False(g.Locations[0].ChairInUse[1]);
		Assert.Equal("", av.nametag.text);
		// With ten employees left, everyone fits on one page, so the pager is gone.
		Assert.DoesNotContain("Pages", Do("show Canvas/Employees/All"));
		Assert.DoesNotContain("E2\"", Do("show Canvas/Employees/All/List"));
		NoErrors();
	}

	[Fact]
	public void TrainCertifyTrainTeamAndComeBack()
	{
		Company(3, 1000);
		// Team 2 (E4 alone) makes a game, but not while E4 is away.
		Project game = new Project { endDate = 100 };
		// Team 2 gets a project, and E4 is then made its only member, so its points show whether
		// E4 is working.
		ProjectManager.me.team2Queue.Enqueue(game);
		Do("click Canvas/Manage/Employees");
		Do("click " + Rows + "#4/Team2");
		Do("click " + Rows + "#2/TrainArea/Box/Train");
		Do("click Canvas/Employees/Train/Panel/TrainDesign");
		Assert.Contains("University - 28 Days - $64K", Do("show Canvas/Employees/TrainStat/Panel/University/Text"));
		Do("click Canvas/Employees/TrainStat/Panel/University");
		EmployeeData e2 = g.EmployeeData[1];
		// 1000 - 64 = 936: University training charges the $64K its label shows.
		Assert.Equal(936, g.money);
		for (int k = 0; k < 4; k++)
		{
			// Design training raised stat 2 from 0.5 to 0.69 and each other stat to 0.56.
			Assert.Equal(k == 2 ? .69f : .56f, e2.stats[k], 3);
		}
		Assert.True(e2.isaway);
		int start = g.day;
		Assert.Equal(start + 28, e2.awayuntil);
		Assert.Contains("Train [button disabled]", Do("show " + Rows + "#2/TrainArea/Box/Train"));

		Do("click " + Rows + "#3/TrainArea/Box/Train");
		Do("click Canvas/Employees/Train/Panel/CertifyOnline");
		Assert.Contains("14 Days - $100K", Do("show Canvas/Employees/Certify/Panel/Attempt/Text"));
		Do("click Canvas/Employees/Certify/Panel/Attempt");
		// 936 - 100 = 836 for the online certification.
		Assert.Equal(836, g.money);
		Assert.True(g.EmployeeData[2].isaway && g.EmployeeData[2].certifiying);
		Assert.Equal(start + 14, g.EmployeeData[2].awayuntil);

		Do("click Canvas/Manage/TeamTraining");
		Assert.DoesNotContain("Teams/Team1", Do("show Canvas/TeamTraining/Teams"));
		Do("click Canvas/TeamTraining/Teams/Team2");
		Do("click Canvas/TeamTraining/Stats/Speed");
		Do("click Canvas/TeamTraining/Methods/Online");
		Do("click Canvas/TeamTraining/Start");
		EmployeeData e4 = g.EmployeeData[3];
		// 836 - 808 = 28K for training team 2's one member online; Speed is stat 3, which rises
		// from 0.5 to 0.59.
		Assert.Equal(808, g.money);
		Assert.True(e4.isaway);
		Assert.Equal(.59f, e4.stats[3], 3);
		Assert.Equal(start + 14, e4.awayuntil);
		int points = game.generatedPoints[0];

		// E4 is away until start+14, so team 2's points must not have moved by then.
		WaitDay(start + 14);
		Assert.Equal(points, game.generatedPoints[0]);
		// By start+27, E4 and E3 are back and the game has gained points, while E2's 28 days are
		// not over yet.
		WaitDay(start + 27);
		Assert.True(e2.isaway);
		Assert.False(e4.isaway || g.EmployeeData[2].isaway || g.EmployeeData[2].certifiying);
		Assert.True(game.generatedPoints[0] > points);
		// checkdate runs for a day at that day's end, when the clock moves past it.
		WaitDay(start + 29);
		Assert.False(e2.isaway || e2.training);
		Do("click Canvas/Employees/Bar/AllTab");
		Assert.Contains("Train [button]", Do("show " + Rows + "#2/TrainArea/Box/Train"));
		NoErrors();
	}

	[Fact]
	public void AvatarsSitWanderTalkWalkBackAndShowBubbles()
	{
		Company(1, 1000);
		// E2 was seated at chair 1, which the scene shows as Desk2 of Loc1.
		Assert.Contains("\"E2\"", Do("show Loc1/Desk2/Canvas/Tag/Name"));
		EmployeeAvatarHandler a = g.EmployeeData[0].av, b = g.EmployeeData[1].av;
		Vector3 chair = b.transform.position;
		Assert.Contains("Desk2/Avatar at (2, 0, 0) Sitting\n", Do("show Loc1/Desk2/Avatar"));
		// Both get up at once (patience is random), and team 1 works, making skill bubbles.
		a.patience = b.patience = 10;
		ProjectManager.me.team1Queue.Enqueue(new Project { endDate = 90 });
		// The nametag's grandparent is the desk; skill bubbles are parented under it, so its child
		// count shows whether a bubble is up.
		Transform desk = b.nametag.transform.parent.parent;
		Do("click Canvas/TopBar/Speed/Fast");
		bool turned = false, stepped = false, talked = false, back = false, bubble = false;
		// At most 3000 steps of 0.05, and the loop stops once b is back in its chair after
		// talking. Each flag, once set, stays set.
		for (int i = 0; i < 3000 && !back; i++)
		{
			Do("wait 0.05");
			Vector3 at = b.transform.position;
			bool standing = b.anim.GetBool("standing");
			// While standing, b turns to a yaw of about 178 degrees.
			turned |= standing && Mathf.Abs(b.transform.eulerAngles.y - 178) < 1;
			// The sidestep out of the chair, before the walk starts.
			stepped |= standing && !b.inroute && b.intention == 0 && at.x < chair.x - .1f;
			// Talking counts only if both avatars are talking, b stands on its meeting point, and
			// the two stand on different points.
			talked |= b.anim.GetBool("Talking") && a.anim.GetBool("Talking") && (at - b.mycurrentpoint.pos).magnitude < .01f && a.mycurrentpoint != b.mycurrentpoint;
			back = talked && b.anim.GetBool("Sitting") && !b.inroute && (at - chair).magnitude < .01f;
			bubble |= desk.childCount > 1;
		}
		Assert.True(turned && stepped && talked && back && bubble, turned + " " + stepped + " " + talked + " " + back + " " + bubble + p.errors);
		// Bubbles go back to the pool and are reused: two a day made over weeks, a handful exist.
		int made = (Do("show Office/Bubbles") + Do("show Loc1")).Split("Bubble(Clone)").Length - 1;
		Assert.InRange(made, 1, 4);
		// A bubble in flight when its building is hidden still ends and goes back to the pool.
		for (int i = 0; i < 100 && desk.childCount == 1; i++)
		{
			Do("wait 0.05");
		}
		Do("click Canvas/Location/Right");
		Do("wait 2");
		// The desk's only child is the one it started with, so the bubble ended even though its
		// building was hidden.
		Assert.Equal(1, desk.childCount);
		NoErrors();
	}

	[Fact]
	public void TrainingNeedsTheMoneyAndStopsAtTheCap()
	{
		Company(2, 20);
		// Ann's stat 0 is already at the cap of 1; E2's 0.97 sits just under it.
		g.EmployeeData[0].stats[0] = 1;
		g.EmployeeData[1].stats[0] = .97f;
		Do("click Canvas/Manage/Employees");
		// E3 moves to team 2, making it a one-member team for the team-training check below.
		Do("click " + Rows + "#3/Team2");
		Do("click " + Rows + "/TrainArea/Box/Train");
		string train = Do("show Canvas/Employees/Train/Panel");
		// The first row is Ann: Dev training is off for a stat at the cap, while Quality stays on.
		Assert.Contains("TrainDev [button disabled]", train);
		Assert.Contains("TrainQuality [button]", train);
		Do("click Canvas/Employees/Train/Panel/Back");
		Do("click " + Rows + "#2/TrainArea/Box/Train");
		Do("click Canvas/Employees/Train/Panel/TrainDev");
		string methods = Do("show Canvas/Employees/TrainStat/Panel");
		// With 20K, only Textbook is affordable.
		Assert.Contains("Textbook [button]", methods);
		Assert.Contains("Online [button disabled]", methods);
		Assert.Contains("University [button disabled]", methods);
		Do("click Canvas/Employees/TrainStat/Panel/Textbook");
		// Training stops at 1 rather than going past it, sets badge 4, and costs 20 - 8 = 12K.
		Assert.Equal(1f, g.EmployeeData[1].stats[0]);
		Assert.True(g.EmployeeData[1].badges[4]);
		Assert.Equal(8, g.money);

		// Team 1 has someone away; team 2 (one member) costs 12 a head, more than the money.
		Do("click Canvas/Manage/TeamTraining");
		Assert.DoesNotContain("Teams/Team1", Do("show Canvas/TeamTraining/Teams"));
		Do("click Canvas/TeamTraining/Teams/Team2");
		Do("click Canvas/TeamTraining/Stats/Dev");
		// Start stays off until a method is chosen, and then while 12K is more than the 8K on
		// hand.
		Assert.Contains("Start [button disabled]", Do("show Canvas/TeamTraining/Start"));
		Do("click Canvas/TeamTraining/Methods/Textbook");
		Assert.Contains("Cost: $12.00K", Do("show Canvas/TeamTraining/Cost"));
		Assert.Contains("Start [button disabled]", Do("show Canvas/TeamTraining/Start"));
		g.money = 12;
		// The panel refreshes its button during a frame, so one short wait is needed after the
		// money changes.
		Do("wait 0.05");
		Assert.Contains("Start [button]", Do("show Canvas/TeamTraining/Start"));
		NoErrors();
	}

	[Fact]
	public void AvatarsStaySeatedWithNoFreeSpotOrOutOfView()
	{
		Company(3, 1000);
		point[] spots = Ui.Find("Loc1/Floor/Group").GetComponent<GroupPoint>().points;
		foreach (point s in spots)
		{
			// Every floor spot in Loc1 is taken, so an avatar that gets up has nowhere to go.
			s.occupied = true;
		}
		foreach (EmployeeData e in g.EmployeeData)
		{
			e.av.patience = 10;
		}
		Do("click Canvas/TopBar/Speed/Fast");
		Do("wait 40");
		// E4 sits in Denver, not the location shown.
		Assert.All(g.EmployeeData, e => Assert.True(e.av.anim.GetBool("Sitting") && !e.av.inroute));
		// Freeing spot 2 lets one avatar at the shown location walk there and reserve it; E4, at
		// the other location, stays seated.
		spots[2].occupied = false;
		Do("wait 20");
		EmployeeAvatarHandler walked = g.EmployeeData.Find(e => e.av.mycurrentpoint == spots[2]).av;
		Assert.Equal(0, walked.location);
		Assert.Equal(walked.gameObject, spots[2].reservedfor);
		Assert.True(g.EmployeeData[3].av.anim.GetBool("Sitting"));
		NoErrors();
	}

	[Fact]
	public void LocationsBrowseBuyAndSwitchCamera()
	{
		Company(0, 3000);
		Assert.Contains("Minneapolis", Do("show Canvas/Location/Name"));
		Assert.DoesNotContain("Buy", Do("show Canvas/Location"));
		Do("click Canvas/Location/Right");
		Do("click Canvas/Location/Right");
		string loc = Do("show Canvas/Location");
		Assert.Contains("Denver, CO", loc);
		// Denver costs $2,500K; buying it from 3000 leaves 500.
		Assert.Contains("$2,500.00K", loc);
		Assert.Contains("Purchase [button]", loc);
		// The camera moves to the shown location's stored position, and only that building is
		// active.
		Assert.Equal(g.Locations[1].camerapos, maincam.me.transform.localPosition);
		Assert.StartsWith("not active", Do("show Loc1"));
		Assert.StartsWith("Loc2", Do("show Loc2"));
		Do("click Canvas/Location/Buy/Purchase");
		Assert.Equal(500, g.money);
		Assert.True(g.Locations[1].owned);
		Assert.DoesNotContain("Buy", Do("show Canvas/Location"));
		Do("wait 1");
		Do("click Canvas/Location/Right");
		// The switch after a purchase rebuilds avatars; the bought location's empty desks stay empty.
		Assert.False(Ui.Find("Loc2/Desk1/Avatar/Model1").activeSelf);
		loc = Do("show Canvas/Location");
		Assert.Contains("Austin, TX", loc);
		Assert.Contains("Purchase [button disabled]", loc);
		// Austin's price is more than the 500 left, so Purchase is off and clicking it buys
		// nothing.
		Assert.Contains("Not Enough Money", loc);
		Assert.StartsWith("button disabled", Do("click Canvas/Location/Buy/Purchase"));
		Assert.False(g.Locations[2].owned);
		for (int i = 0; i < 3; i++)
		{
			Do("wait 1");
			Do("click Canvas/Location/Left");
		}
		Assert.Contains("Bellevue, WA", Do("show Canvas/Location/Name"));
		Assert.Equal(g.Locations[6].camerafov, maincam.me.orthographicSize);
		// Enabled again, the navigator shows the first location, where its arrows now start.
		locationnavigator.me.gameObject.SetActive(false);
		locationnavigator.me.gameObject.SetActive(true);
		Assert.Contains("Minneapolis", Do("show Canvas/Location/Name"));
		Assert.Equal(g.Locations[0].camerapos, maincam.me.transform.localPosition);
		NoErrors();
	}
}
