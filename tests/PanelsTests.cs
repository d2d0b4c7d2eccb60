using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's panels played through the host: stat shares, sequel list, about panel, the three
/// releases and their reviews, a tech level 0 game.
/// </summary>
public class PanelsTests
{
	Play p;
	// Everything the commands printed: the engine logs the game's exceptions there while a command runs.
	string log = "";

	string Do(string c)
	{
		string s = p.Do(c);
		log += s;
		return s;
	}

	_main NewCompany()
	{
		p = Play.NewCompany();
		return _main.vars();
	}

	void NoException()
	{
		Assert.DoesNotContain("Exception", log + p.errors);
	}

	// A project as a save holds it: a genre, a theme, a platform of tech level 0 or 1 and an
	// engine the company owns; two days long.
	static Project Proj(_main g, string name, int type, int tech)
	{
		if (g.completedGameEngines.Count == 0)
			g.completedGameEngines.Add(new Project { name = "Engine", type = 1, TechLevel = 1, releasestatus = 2 });
		return new Project { name = name, type = type, TechLevel = tech, genres = new[] { 1, -1 }, themes = new[] { 2, -1 },
			platforms = new[] { g.completedHardware.FindIndex(h => h.TechLevel <= 1), -1, -1 }, barvalues = new[] { .3f, .3f, .4f }, endDate = 2 };
	}

	// Team 1 makes the project (queued here unless a panel queued it); days pass until it is
	// finished and the release window opens on it.
	void PlayUntilRelease(Project pr, bool queue = true)
	{
		if (queue)
			ProjectManager.me.team1Queue.Enqueue(pr);
		Do("click Canvas/TopBar/Speed/Fast");
		for (int i = 0; i < 40 && !Ui.Find("Canvas/Release").activeSelf; i++)
			Do("wait 0.5");
		Do("click Canvas/TopBar/Speed/Pause");
		Assert.Same(pr, ProjectManager.me.releasepanel.WIPGame);
	}

	// Presses release; the money falls by the cost the panel showed, which is returned.
	int Release(_main g, string term)
	{
		Match m = Regex.Match(Do("show Canvas/Release/Body/Panel/Cost"), term + ": (\\d+)K");
		Assert.True(m.Success, term);
		int shown = int.Parse(m.Groups[1].Value);
		float before = g.money;
		Do("click Canvas/Release/Body/Panel/Actions/Release");
		Assert.InRange(before - g.money, shown - 0.5f, shown + 0.5f);
		return shown;
	}

	// Opens the releases list and, through the row that reads text, the release window.
	void FromList(string text)
	{
		Do("click Canvas/Nav/Releases");
		Match m = Regex.Match(Do("show Canvas/Releases/Body/List"), "List/(Row\\(Clone\\)[#0-9]*)/Text \"" + text + "\"");
		Assert.True(m.Success, text);
		Do("click Canvas/Releases/Body/List/" + m.Groups[1].Value);
	}

	// The review window fades in the project's six scores; then the player closes it.
	void Reviewed(Project pr)
	{
		Do("wait 4");
		string s = Do("show Canvas/Review");
		for (int i = 0; i < 6; i++)
		{
			Assert.NotNull(pr.reviewtext[i]);
			// The critic's line is an English sentence, not its term.
			Assert.Contains("Critic" + (i + 1) + "/Blurb \"" + I2.Loc.LocalizationManager.GetTermTranslation(pr.reviewtext[i]) + "\"", s);
			Assert.NotEqual(pr.reviewtext[i], I2.Loc.LocalizationManager.GetTermTranslation(pr.reviewtext[i]));
			Assert.Contains("Critic" + (i + 1) + "/Score \"Score: " + pr.reviewScores[i].ToString("N1") + "/10\"", s);
		}
		Do("click Canvas/Review/Body/Close");
	}

	// Opens a new-project panel from the Nav, sets its controls and presses Start; returns what
	// the click printed.
	string Start(string choice, params string[] sets)
	{
		string w = choice == "OwnGame" ? "Canvas/CreateGame/Body/" : "Canvas/PublisherGame/Body/";
		Do("click Canvas/Nav/NewProject");
		Do("click Canvas/NewProject/Body/" + choice);
		foreach (string c in sets)
			Do("set " + w + c);
		return Do("click " + w + "Start");
	}

	[Fact]
	public void AnEngineThenAGameOnItAreStartedFromThePanelAndReleased()
	{
		_main g = NewCompany();
		Start("OwnGame", "Kind 1", "Name Forge", "Days 7");
		p.To(10);
		Assert.Equal("Forge", g.completedGameEngines[0].name);
		Start("OwnGame", "Kind 0", "Name Star Quest", "Genre1 3", "Theme1 5", "Platform1 0", "Days 7");
		Project game = CreateAGamePanelHander.me.WIPGame;
		Assert.Equal(new[] { 3, -1 }, game.genres);
		Assert.Equal(1f, game.barvalues[0] + game.barvalues[1] + game.barvalues[2], 4);
		PlayUntilRelease(game, false);
		Assert.Equal("Star Quest", game.name);
		Do("click Canvas/Release/Body/Panel/Actions/Release");
		Reviewed(game);
		NoException();
	}

	[Fact]
	public void StartWaitsForAGamesEngineGenreThemeAndPlatformButNotForHardwares()
	{
		_main g = NewCompany();
		Do("click Canvas/TopBar/Speed/Pause");
		Assert.StartsWith("button disabled", Start("OwnGame", "Genre1 1", "Theme1 2", "Platform1 0"));
		Do("click Canvas/CreateGame/Body/Close");
		g.completedGameEngines.Add(new Project { name = "Engine", type = 1, TechLevel = 1, releasestatus = 2 });
		foreach (string slot in new[] { "Genre1", "Theme1", "Platform1" })
		{
			Assert.StartsWith("button disabled", Start("OwnGame", slot + " -1"));
			Do("set Canvas/CreateGame/Body/" + slot + " 1");
		}
		Assert.Empty(ProjectManager.me.team1Queue);
		// Hardware needs none of them and keeps none, and gets its market: the stock platforms'
		// average today and its tech level's custom sensitivities.
		Start("OwnGame", "Kind 2", "TechLevel 3", "Team 1");
		Project box = ProjectManager.me.team2Queue.Peek();
		Assert.Equal(new[] { -1, -1 }, box.genres);
		List<Project> stock = g.completedHardware.FindAll(h => h.startDate <= g.day && h.endDate >= g.day);
		Assert.Equal(stock.Average(h => h.adjustedsaledatatoday), box.adjustedsaledatatoday, 2);
		Assert.Equal(staticglobs.pricesenscustoms[2, 2], box.priceSensitivity[1]);
		NoException();
	}

	[Fact]
	public void ShareSlidersSumToOneAndShowPercentages()
	{
		NewCompany();
		foreach (string w in new[] { "CreateGame", "PublisherGame" })
		{
			Do("click Canvas/Nav/NewProject");
			Do("click Canvas/NewProject/Body/" + (w == "CreateGame" ? "OwnGame" : "PublisherDeal"));
			Do("wait 0.2");
			string st = "Canvas/" + w + "/Body/Stats/";
			Do("set " + st + "Logic 0.2");
			Do("set " + st + "Graphics 0.3");
			// Zero is lifted to 0.01, so the shares are 0.2, 0.3 and 0.01 of 0.51.
			Do("set " + st + "Sound 0");
			string s = Do("show " + st.TrimEnd('/'));
			Assert.Contains("Logic/Percent \"39 %\"", s);
			Assert.Contains("Graphics/Percent \"59 %\"", s);
			Assert.Contains("Sound/Percent \"02 %\"", s);
			Project wip = w == "CreateGame" ? CreateAGamePanelHander.me.WIPGame : publisherCreateAGamePanelHandler.me.WIPGame;
			Assert.Equal(1f, wip.barvalues[0] + wip.barvalues[1] + wip.barvalues[2], 4);
			Assert.Equal(0.01f / 0.51f, wip.barvalues[2], 4);
			Assert.Equal(w == "PublisherGame", wip.isBackedByPublisher);
			Do("click Canvas/" + w + "/Body/Close");
		}
		// Reopened, the panel's fresh project takes even shares, and its sliders show them.
		Do("click Canvas/Nav/NewProject");
		Do("click Canvas/NewProject/Body/OwnGame");
		Assert.Contains("Graphics/Percent \"33 %\"", Do("show Canvas/CreateGame/Body/Stats"));
		Assert.Equal(1f / 3, CreateAGamePanelHander.me.WIPGame.barvalues[1], 4);
		NoException();
	}

	[Fact]
	public void SequelListShowsReleasedGamesNewestFirst()
	{
		_main g = NewCompany();
		g.completedVideoGames.Add(new Project { name = "Old", releasestatus = 2, reviewScores = new float[] { 5, 6, 7, 5, 6, 7 } });
		g.completedVideoGames.Add(new Project { name = "New", releasestatus = 2, reviewScores = new float[] { 9, 9, 9, 9, 9, 8.4f } });
		Do("click Canvas/Nav/NewProject");
		Do("click Canvas/NewProject/Body/Sequel");
		string s = Do("show Canvas/Sequel/Body/List");
		Assert.Contains("List/Prequel(Clone)/Name \"New\"", s);
		Assert.Contains("List/Prequel(Clone)/Score \"Average Score: 8.9\"", s);
		Assert.Contains("List/Prequel(Clone)#2/Name \"Old\"", s);
		Assert.Contains("List/Prequel(Clone)#2/Score \"Average Score: 6.0\"", s);
		NoException();
	}

	[Fact]
	public void AboutPanelShowsCurrentAndQueuedProjects()
	{
		_main g = NewCompany();
		Do("click Canvas/TopBar/Speed/Pause");
		Project cur = Proj(g, "Alpha", 0, 1), next = Proj(g, "Beta", 0, 1);
		cur.generatedPoints = new[] { 1234, 5, 6, 7 };
		next.barvalues = new[] { .2f, .3f, .5f };
		next.endDate = 300;
		ProjectManager.me.team1Queue.Enqueue(cur);
		ProjectManager.me.team1Queue.Enqueue(next);
		// Opening the projects window lets team 1 take Alpha; Beta stays queued.
		Do("click Canvas/Nav/Projects");
		Do("click Canvas/Projects/Body/Team1/Current");
		string a = Do("show Canvas/About/Body/Info");
		Assert.Contains("Info/Name \"Alpha\"", a);
		Assert.Contains("Info/Genres \"" + staticglobs.genres[1] + "\"", a);
		Assert.Contains("Info/Themes \"" + staticglobs.themes[2] + "\"", a);
		Assert.Contains("Points/Tech \"1,234\"", a);
		Assert.Contains("Points/Sound \"7\"", a);
		Assert.Contains("Shares/Sound slider=0.4", a);
		Assert.Contains("Sound/Percent \"40%\"", a);
		Do("click Canvas/About/Body/Back");
		Do("click Canvas/Projects/Body/Team1/Next");
		a = Do("show Canvas/About/Body/Info");
		Assert.Contains("Info/Name \"Beta (Queued)\"", a);
		Assert.Contains("Info/Dates \"1/1/1 - 11/21/1\"", a);
		Assert.Contains("Logic/Percent \"20%\"", a);
		NoException();
	}

	[Fact]
	public void ReleasesFromTheListChargeTheShownCostAndAnOnlineGameShutsDown()
	{
		_main g = NewCompany();
		g.money = 2000;
		Project game = Proj(g, "Quest", 0, 1), hw = Proj(g, "Box", 2, 1), mmo = Proj(g, "World", 3, 1);
		// A game pays 33 + 50 from its table; hardware and online games 30 + 150 from
		// globs.hardwareCost (the game table would give 65).
		game.adsliders = new[] { 2, 1, 0 };
		hw.adsliders = new[] { 1, 1, 0 };
		mmo.adsliders = new[] { 1, 1, 0 };
		// The online game finishes on the game's day: the window stays on the game, and both are
		// released from the list.
		ProjectManager.me.team2Queue.Enqueue(mmo);
		PlayUntilRelease(game);
		Do("click Canvas/Release/Body/Close");
		FromList("Quest - Waiting for Release");
		Assert.Equal(83, Release(g, "Cost"));
		Assert.Equal(2, game.releasestatus);
		Reviewed(game);
		FromList("World - Waiting for Release");
		Assert.Equal(180, Release(g, "Monthly Cost"));
		Reviewed(mmo);
		Assert.Contains(mmo, ProjectManager.me.ActiveMMO);
		FromList("World - Released");
		Assert.Contains("Shut Down Game", Do("show Canvas/Release/Body/Panel/Actions"));
		float money = g.money, monthly = g.exp7[0];
		Do("click Canvas/Release/Body/Panel/Actions/Release");
		Assert.Equal(3, mmo.releasestatus);
		Assert.Equal(money, g.money);
		p.To(29);
		Assert.Equal(monthly, g.exp7[0]);
		PlayUntilRelease(hw);
		Assert.Equal(180, Release(g, "Monthly Cost"));
		Assert.Equal(2, hw.releasestatus);
		Assert.False(Ui.Find("Canvas/Release").activeSelf);
		NoException();
	}

	[Fact]
	public void TechLevelZeroGameScores()
	{
		_main g = NewCompany();
		Project t0 = Proj(g, "Tiny", 0, 0);
		PlayUntilRelease(t0);
		Do("click Canvas/Release/Body/Panel/Actions/Release");
		Reviewed(t0);
		NoException();
		// The fault sat in one flavour roll in five per review: score it more times to reach it.
		for (int i = 0; i < 30; i++)
			ReleasedProjectHandler.reviewGame(t0);
	}

	// The first critic's score of pr, rolled from one seed, after used earlier releases of its
	// first genre.
	static float Score(_main g, Project pr, int used = 0)
	{
		g.genresused.Clear();
		g.whengenreused.Clear();
		for (int i = 0; i < used; i++)
		{
			g.genresused.Add(pr.genres[0]);
			g.whengenreused.Add(g.day);
		}
		Random.InitState(7);
		ReleasedProjectHandler.reviewGame(pr);
		return pr.reviewScores[0];
	}

	[Fact]
	public void ReviewsWeighTheTechGapTheTechPointsAndALoneGenreOnce()
	{
		_main g = NewCompany();
		Project pr = Proj(g, "Quest", 0, 3);
		g.completedGameEngines[0].TechLevel = 5;
		pr.generatedPoints = new[] { 79, 500, 0, 0 };
		float s = Score(g, pr);
		// A lone genre is recorded once, and that earlier use counts once against the next game.
		Assert.Equal(new List<int> { 1 }, g.genresused);
		Assert.Equal(s - 1 / 2.1f, Score(g, pr, 1), 3);
		// 80 tech points meet level 3's need: no shortfall of 2.25 - 2 * 79/80 and the full bonus
		// of 1.25, not 79/80/3.
		pr.generatedPoints[0] = 80;
		Assert.Equal(s + .275f + 1.25f - 79f / 240, Score(g, pr), 3);
		// A level-6 second platform: the loss of the 1.5 bonus, 0.25 for each of the 3 levels of the
		// gap and the engine's 0.95 for lagging behind it.
		float fit = Score(g, pr);
		pr.platforms[1] = g.completedHardware.FindIndex(h => h.TechLevel == 6);
		Assert.Equal(fit - 1.5f - .75f - .95f, Score(g, pr), 3);
		NoException();
	}
}
