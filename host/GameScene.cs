using System.Collections;
using System.Collections.Generic;
using System.IO;
using SRDebugger.Internal;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene ("Game"): the canvas with the top bar, notices, and every window not built by
/// GameSceneOffice, then the links between the two parts.
/// </summary>
public static class GameScene
{
	static GameObject canvas;

	public static void Build()
	{
		canvas = Ui.Obj(null, "Canvas");
		canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<staticglobs>();
		GameSceneOffice.Build(canvas);
		GameObject sys = Ui.Obj(canvas, "Systems");
		sys.AddComponent<ReleasedProjectHandler>();
		sys.AddComponent<SaleBoxManager>();
		sys.AddComponent<fanManager>();
		reloadScene rs = sys.AddComponent<reloadScene>();
		WindowManager wm = sys.AddComponent<WindowManager>();
		GameObject templates = Ui.Obj(canvas, "Templates", false);

		// Top bar: date, money, fans, menu, speed, and the buttons that open windows.
		GameObject top = Ui.Obj(canvas, "TopBar");
		TopBarManager tb = top.AddComponent<TopBarManager>();
		tb.Date = Ui.Label(top, "Date");
		tb.Money = Ui.Label(top, "Money");
		tb.Fans = Ui.Label(top, "Fans");
		tb.eventpics = new Sprite[4];
		GameObject menu = Win("GameMenu");
		tb.MenuButton = Open(top, "Menu", menu);
		tb.MenuButton.transform.GetChild(0).gameObject.AddComponent<setMenuTextButton>();
		SpeedControls sc = Ui.Add<SpeedControls>(top, "Speed");
		string[] speeds = { "Pause", "Normal", "Fast" };
		for (int i = 0; i < 3; i++)
		{
			int k = i;
			Ui.Button(sc.gameObject, speeds[i], () => sc.ChangeSpeed(k), speeds[i]);
		}
		GameObject nav = Ui.Obj(canvas, "Nav");

		// Notices: child 0 is the frame whose Image and Outline hide while collapsed.
		__MessageHandler mh = Ui.Add<__MessageHandler>(canvas, "Notice");
		mh.box = mh.gameObject.AddComponent<LayoutElement>();
		GameObject frame = Ui.Obj(mh.gameObject, "Frame");
		frame.AddComponent<Image>();
		frame.AddComponent<Outline>();
		mh.pic = Ui.Add<Image>(frame, "Pic");
		mh.TextObj = Ui.Label(frame, "Text");

		// The in-game menu: save, achievements, bug report, back to the main menu after a confirm.
		GameObject mb = Body(menu);
		Ui.Button(mb, "Save", tb.savegame, "Save Game");
		Ui.Button(mb, "Achievements", _OnlineHandler.showAchievements, "Achievements");
		TextMeshProUGUI shot = null;
		Ui.Button(mb, "BugReport", () => tb.StartCoroutine(BugShot(tb, shot)), "Report a Bug");
		shot = Ui.Label(mb, "Screenshot");
		ConfirmCancelButtonHandler quit = Ui.Add<ConfirmCancelButtonHandler>(mb, "Quit");
		Button qb = quit.gameObject.AddComponent<Button>();
		qb.onClick.AddListener(quit.FirstClick);
		quit.MainButtonTextObj = Ui.Label(quit.gameObject, "Text", "Quit to Menu");
		quit.ConfirmCancelButtons = Ui.Obj(mb, "QuitConfirm");
		quit.ConfirmCancelButtons.AddComponent<LayoutElement>();
		Ui.Button(quit.ConfirmCancelButtons, "Yes", rs.ReloadScene, "Yes");
		Ui.Button(quit.ConfirmCancelButtons, "No", quit.CancelClick, "No");

		// End states: the win and bankrupt panels, and the blackout while autosaving.
		tb.winpanel = Win("Win");
		Ui.Label(Body(tb.winpanel), "Text", "You made it through fifty years!");
		Ui.Button(Body(tb.winpanel), "MainMenu", rs.ReloadScene, "Main Menu");
		wm.bankruptobj = Win("Bankrupt");
		Ui.Label(Body(wm.bankruptobj), "Text", "Bankrupt!");
		Ui.Button(Body(wm.bankruptobj), "MainMenu", rs.ReloadScene, "Main Menu");
		tb.blackoutpanel = Ui.Obj(canvas, "Saving", false);
		Ui.Label(tb.blackoutpanel, "Text", "Saving...");

		// Projects: three teams' current and queued projects, and the about panel.
		GameObject projects = Win("Projects");
		GameObject about = Win("About");
		ManageProjectPanelHandler mpp = projects.AddComponent<ManageProjectPanelHandler>();
		mpp.Header = Ui.Label(Body(projects), "Header");
		mpp.AboutProjPanel = about;
		mpp.Teams = new TeamButtonHolder[3];
		string[] slots = { "Current", "Next", "Later" };
		for (int t = 0; t < 3; t++)
		{
			mpp.Teams[t] = Ui.Add<TeamButtonHolder>(Body(projects), "Team" + (t + 1));
			Ui.Label(mpp.Teams[t].gameObject, "Name", "Team " + (t + 1));
			mpp.Teams[t].projectButtons = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				int n = t * 3 + s;
				mpp.Teams[t].projectButtons[s] = Ui.Button(mpp.Teams[t].gameObject, slots[s], () => mpp.ViewProject(n)).gameObject;
			}
		}
		AboutProjectTemplateHandler ap = Ui.Add<AboutProjectTemplateHandler>(Body(about), "Info");
		mpp.AboutProj = ap;
		ap.nameText = Ui.Label(ap.gameObject, "Name");
		ap.genreText = Ui.Label(ap.gameObject, "Genres");
		ap.themeText = Ui.Label(ap.gameObject, "Themes");
		ap.dateText = Ui.Label(ap.gameObject, "Dates");
		ap.points = Ui.Add<StatPointBoxesUI>(ap.gameObject, "Points");
		ap.points.TextObjs = Labels(ap.points.gameObject, "Tech", "Logic", "Graphics", "Sound");
		ap.shares = Ui.Add<StatSliderDisplayUI>(ap.gameObject, "Shares");
		Stats(ap.shares.gameObject, out ap.shares.SliderObj, out ap.shares.percentageTextObj, null);
		ChangePanel back = Ui.Add<ChangePanel>(Body(about), "Back");
		back.ToPanel = projects;
		back.MyPanel = about;
		Ui.Label(back.gameObject, "Text", "Back");
		back.gameObject.AddComponent<Button>().onClick.AddListener(back.changePanel);

		// New projects: a choice list, the own and the publisher game panels with stat shares, the sequel list.
		GameObject choose = Win("NewProject");
		choose.AddComponent<ScrollRect>();
		GameObject own = Win("CreateGame");
		own.AddComponent<CreateAGamePanelHander>();
		GameObject pub = Win("PublisherGame");
		pub.AddComponent<publisherCreateAGamePanelHandler>();
		GameObject seq = Win("Sequel");
		Choice(choose, "OwnGame", own, "Make a Game");
		Choice(choose, "PublisherDeal", pub, "Publisher Deal");
		Choice(choose, "Sequel", seq, "Make a Sequel");
		foreach (GameObject p in new[] { own, pub })
		{
			StatSliderAdjustUI ss = Ui.Add<StatSliderAdjustUI>(Body(p), "Stats");
			ss.ispublisher = p == pub;
			Stats(ss.gameObject, out ss.SliderObj, out ss.percentageTextObj, ss.updated);
			Setup(p.GetComponent<CreateAGamePanelHander>(), Body(p), p == own);
		}
		SequelPanelHandler sph = Ui.Add<SequelPanelHandler>(Body(seq), "List");
		sph.headerText = Ui.Label(Body(seq), "Header");
		PickSequelTemplateHandler row = Ui.Add<PickSequelTemplateHandler>(templates, "Prequel");
		row.nameText = Ui.Label(row.gameObject, "Name");
		row.scoreText = Ui.Label(row.gameObject, "Score");
		sph.template = row.gameObject;

		// Release: the panel sits at window/Body/Panel, and Body's fourth child holds the online game.
		GameObject rel = Win("Release");
		ReleaseGamePanelManager rp = Ui.Add<ReleaseGamePanelManager>(Body(rel), "Panel");
		rp.gamenamemain = Ui.Obj(Body(rel), "Name");
		rp.gamenamefield = Ui.Input(rp.gamenamemain, "Field", s => rp.inputUpdate());
		Ui.Add<MMOUpdateHandler>(Body(rel), "Online");
		rp.headertext = Ui.Label(rp.gameObject, "Header");
		rp.pricepoint = Setting(rp.gameObject, "Price", 3, out rp.pricepointtext, rp.PricePointUpdate);
		rp.thirdpartyslider = Setting(rp.gameObject, "Invest", 5, out rp.thirdpartytextobj, rp.thirdpartyupdate);
		rp.costtext = Ui.Label(rp.gameObject, "Cost");
		GameObject acts = Ui.Obj(rp.gameObject, "Actions");
		rp.buttonobj = Ui.Button(acts, "Release", rp.ReleaseGame);
		rp.buttontext = rp.buttonobj.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
		rp.updatebutton = Ui.Button(acts, "Update", null, "Update").gameObject;

		// Releases: finished projects waiting for release and released ones; a row opens the release window on its project.
		GameObject rels = Win("Releases");
		Ui.Add<releaselisthandler>(Body(rels), "List").template = Ui.Button(templates, "Row", null).gameObject;

		// Reviews: six critics in pairs, then the average.
		GameObject rev = Win("Review");
		ReviewGamePanelManager rv = Ui.Add<ReviewGamePanelManager>(Body(rev), "Panel");
		rp.reviewpanel = rev;
		rp.revman = rv;
		rv.headertext = Ui.Label(rv.gameObject, "Header");
		rv.revs = new ReviewObj[6];
		for (int i = 0; i < 6; i++)
		{
			ReviewObj r = rv.revs[i] = Ui.Add<ReviewObj>(rv.gameObject, "Critic" + (i + 1));
			r.name = Ui.Label(r.gameObject, "Name", "Critic " + (i + 1));
			r.blurb = Ui.Label(r.gameObject, "Blurb");
			r.score = Ui.Label(r.gameObject, "Score");
		}
		rv.scoreaveragetext = Ui.Label(rv.gameObject, "Average");

		// Awards: the top award and the runner-up, each a studio, a game and a prize.
		wm.awardspanel = Win("Awards");
		wm.awardspanel.AddComponent<AwardsPanelHandler>().abp = new AwardBoxPointers[2];
		string[] awards = { "Best Game", "Runner-up" };
		for (int i = 0; i < 2; i++)
		{
			AwardBoxPointers a = Ui.Add<AwardBoxPointers>(Body(wm.awardspanel), i == 0 ? "Best" : "RunnerUp");
			a.pic = a.gameObject.AddComponent<Image>();
			a.textobj = Labels(a.gameObject, "Title", "Studio", "Game", "Prize");
			a.textobj[0].text = awards[i];
			wm.awardspanel.GetComponent<AwardsPanelHandler>().abp[i] = a;
		}

		// Research: one list per research type, each a pool of slots laid out in the scene.
		GameObject res = Win("Research");
		Sprite[] icons = new Sprite[4];
		string[] pics = { "tech", "logic", "gfx", "sound" };
		for (int i = 0; i < 4; i++)
		{
			icons[i] = Resources.Load<Sprite>("Icons/" + pics[i]);
		}
		Tabs(res, new[] { "Office", "Marketing", "Tech" }, (p, i) =>
		{
			ResearchPanelManager rm = p.AddComponent<ResearchPanelManager>();
			rm.mypanel = i + 1;
			for (int k = 0; k < 8; k++)
			{
				researchObjectTemplateHandler ro = Ui.Add<researchObjectTemplateHandler>(p, "Item" + (k + 1));
				ro.img = ro.gameObject.AddComponent<Image>();
				ro.gameObject.AddComponent<Button>().onClick.AddListener(ro.Selected);
				ro.desc = Ui.Label(ro.gameObject, "Text");
				ro.price = Ui.Label(ro.gameObject, "Price");
				ro.spr = icons;
				rm.spawned.Add(ro.gameObject);
			}
		});

		// Charts: competitors' worth and the player's average rating, over the Graph Maker stand-in.
		GameObject charts = Win("Charts");
		Tabs(charts, new[] { "Competitors", "Rating" }, (p, i) =>
		{
			WMG_Axis_Graph g = Ui.Add<WMG_Axis_Graph>(p, "Graph");
			WMG_Series[] ser = new WMG_Series[i == 0 ? 8 : 1];
			for (int k = 0; k < ser.Length; k++)
			{
				g.lineSeries.Add(ser[k] = Ui.Add<WMG_Series>(g.gameObject, "Series" + (k + 1)));
			}
			if (i == 0)
			{
				CompetitorGraphManager c = p.AddComponent<CompetitorGraphManager>();
				c.grph = g;
				c.ser = ser;
			}
			else
			{
				AverageGameRatingChartHandler c = p.AddComponent<AverageGameRatingChartHandler>();
				c.grph = g;
				c.ser = ser;
				// Ratings run 0 to 10; the axis is labelled from that range.
				g.yAxis.AxisMaxValue = 10;
				g.yAxis.AxisNumTicks = 6;
				g.yAxis.SetLabelsUsingMaxMin = true;
			}
		});

		// Help: tutorial texts named after their grandparent, and the arrow pinned under the top bar.
		GameObject help = Win("Help");
		Ui.Label(Ui.Obj(Ui.Obj(Body(help), "Welcome"), "Body"), "Text").gameObject.AddComponent<autoLocalize>();
		Ui.Obj(Body(help), "Arrow").AddComponent<topBarTutorialArrowFixer>();

		GameObject[] mine = { menu, projects, about, choose, own, pub, seq, rel, rels, rev, wm.awardspanel, res, charts, help, tb.winpanel, wm.bankruptobj };
		string[] opens = { "Projects", "NewProject", "Releases", "Research", "Charts", "Help" };
		foreach (string n in opens)
		{
			Open(nav, n, Ui.Find("Canvas/" + n));
		}
		// Cross-links with the office part: its windows count as open windows, and finished
		// projects open this release panel.
		List<GameObject> all = new List<GameObject>(mine);
		foreach (string n in GameSceneOffice.Windows)
		{
			all.Add(Ui.Find("Canvas/" + n));
		}
		wm.windows = all.ToArray();
		Ui.Find("Office/ProjectManager").GetComponent<ProjectManager>().releasepanel = rp;
	}

	/// <summary>
	/// A window under the canvas, hidden, with its content under "Body" and a close button first.
	/// </summary>
	static GameObject Win(string name)
	{
		GameObject w = Ui.Obj(canvas, name, false);
		Button b = Ui.Button(Ui.Obj(w, "Body"), "Close", null, "Close");
		b.onClick.AddListener(b.gameObject.AddComponent<CloseWindow>().OnClick);
		return w;
	}

	static GameObject Body(GameObject w)
	{
		return w.transform.GetChild(0).gameObject;
	}

	static GameObject Open(GameObject parent, string name, GameObject window)
	{
		return Ui.Button(parent, name, () => window.SetActive(true), name).gameObject;
	}

	/// <summary>
	/// A button two levels below the choice window that swaps it for another window.
	/// </summary>
	static void Choice(GameObject from, string name, GameObject to, string label)
	{
		SelectChangePanelHandler s = Ui.Add<SelectChangePanelHandler>(Body(from), name);
		s.PanelToSwitchTo = to;
		s.ButtonTextObj = Ui.Label(s.gameObject, "Text", label);
		s.gameObject.AddComponent<Button>().onClick.AddListener(s.OnClick);
	}

	static TextMeshProUGUI[] Labels(GameObject parent, params string[] names)
	{
		TextMeshProUGUI[] l = new TextMeshProUGUI[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			l[i] = Ui.Label(parent, names[i]);
		}
		return l;
	}

	/// <summary>
	/// The three stat share sliders (logic, graphics, sound) with their percentage labels.
	/// </summary>
	static void Stats(GameObject parent, out Slider[] sliders, out TextMeshProUGUI[] texts, System.Action changed)
	{
		string[] n = { "Logic", "Graphics", "Sound" };
		sliders = new Slider[3];
		texts = new TextMeshProUGUI[3];
		for (int i = 0; i < 3; i++)
		{
			sliders[i] = Ui.Slider(parent, n[i], 0, 1, false, changed == null ? null : v => changed());
			// Without a handler they only display the shares.
			sliders[i].interactable = changed != null;
			texts[i] = Ui.Label(sliders[i].gameObject, "Percent");
		}
	}

	/// <summary>
	/// A new project's controls: whole-number sliders starting at their minimum (-1 is an empty
	/// slot), each with its label, the name field and Start; the kind only where other kinds are made.
	/// </summary>
	static void Setup(CreateAGamePanelHander h, GameObject body, bool kinds)
	{
		System.Func<string, float, float, Slider> pick = (name, min, max) =>
		{
			Slider s = Ui.Slider(body, name, min, max, true);
			s.value = min;
			s.onValueChanged.AddListener(v => h.choose());
			Ui.Label(s.gameObject, "Label");
			return s;
		};
		h.kind = kinds ? pick("Kind", 0, 3) : null;
		h.namefield = Ui.Input(body, "Name", t => h.choose());
		h.genres = new[] { pick("Genre1", -1, 17), pick("Genre2", -1, 17) };
		h.themes = new[] { pick("Theme1", -1, 23), pick("Theme2", -1, 23) };
		h.platforms = new[] { pick("Platform1", -1, -1), pick("Platform2", -1, -1), pick("Platform3", -1, -1) };
		h.engine = pick("Engine", 0, 0);
		h.techlevel = pick("TechLevel", 1, 10);
		h.ads = new[] { pick("Ads1", 0, 4), pick("Ads2", 0, 4), pick("Ads3", 0, 4) };
		h.team = pick("Team", 0, 2);
		h.length = pick("Days", 7, 336);
		h.startbutton = Ui.Button(body, "Start", h.startproject, "Start");
	}

	/// <summary>
	/// A release setting: name/Row/Slot holds Info/Tag/{Title, Value} (child 0) and the slider.
	/// </summary>
	static Slider Setting(GameObject parent, string name, int max, out TextMeshProUGUI title, System.Action changed)
	{
		GameObject slot = Ui.Obj(Ui.Obj(Ui.Obj(parent, name), "Row"), "Slot");
		GameObject tag = Ui.Obj(Ui.Obj(slot, "Info"), "Tag");
		title = Ui.Label(tag, "Title");
		Ui.Label(tag, "Value");
		return Ui.Slider(slot, "Slider", 0, max, true, v => changed());
	}

	/// <summary>
	/// A window whose Body holds tab buttons and one panel per tab, switched by a PanelManager.
	/// </summary>
	static void Tabs(GameObject w, string[] names, System.Action<GameObject, int> fill)
	{
		PanelManager pm = Body(w).AddComponent<PanelManager>();
		pm.panels = new GameObject[names.Length];
		GameObject tabs = Ui.Obj(Body(w), "Tabs");
		for (int i = 0; i < names.Length; i++)
		{
			ChangePanel c = Ui.Add<ChangePanel>(tabs, names[i]);
			c.pm = pm;
			int k = i;
			Ui.Label(c.gameObject, "Text", names[i]);
			c.gameObject.AddComponent<Button>().onClick.AddListener(() => c.PMC(k));
			pm.panels[i] = Ui.Obj(Body(w), names[i] + "Panel", i == 0);
			fill(pm.panels[i], i);
		}
	}

	/// <summary>
	/// The bug report: capture the screen at the end of the frame and keep the PNG in the data folder.
	/// </summary>
	static IEnumerator BugShot(MonoBehaviour host, TextMeshProUGUI label)
	{
		yield return host.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "bugreport.png"), BugReportScreenshotUtil.ScreenshotData);
		label.text = "bugreport.png, " + BugReportScreenshotUtil.ScreenshotData.Length + " bytes";
	}
}
