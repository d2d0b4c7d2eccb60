/*
 * Builds the office part of the game scene. It creates seven building roots, each with a floor
 * group of four standing points and one desk per seat, and each desk carries an employee avatar.
 * It then builds the "Office" root, which holds the camera, the bubble pool, the project manager
 * and the location navigator with its canvas controls. Last it builds the Employees, TeamTraining
 * and Loans windows and a Manage bar of buttons that show them. GameScene.Build calls this first,
 * then finds these windows and "Office/ProjectManager" by name, so those names must stay as they
 * are.
 */
using Apex.Steering;
using Ash;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The office side of the game scene: one root per location building (an avatar's root holds its
/// room's GroupPoint at GetChild(0).GetChild(0)), the root "Office" with camera, bubbles, project
/// manager and navigator, and under the canvas the employees, team training and loans windows.
/// </summary>
public static class GameSceneOffice
{
	/// <summary>
	/// Stat order shared by the Employees training buttons, the row sliders and the team-training
	/// stat buttons, so index k means the same stat in each place.
	/// </summary>
	static readonly string[] stats = { "Dev", "Quality", "Design", "Speed" };
	/// <summary>
	/// Method order shared by the TrainStat buttons (with TrainCost and TrainTime) and the
	/// team-training method buttons.
	/// </summary>
	static readonly string[] methods = { "Textbook", "Online", "University" };
	/// <summary>
	/// This part's windows under the canvas, each opened by a button of Canvas/Manage.
	/// </summary>
	public static readonly string[] Windows = { "Employees", "TeamTraining", "Loans" };

	public static void Build(GameObject canvas)
	{
		// Seats per building. They sum to 2+6+10+8+12+8+4 = 50, which is exactly the size of avs,
		// so adding a seat without growing avs makes avs[n++] throw IndexOutOfRangeException.
		int[] seats = { 2, 6, 10, 8, 12, 8, 4 };
		GameObject[] buildings = new GameObject[seats.Length];
		EmployeeAvatarHandler[] avs = new EmployeeAvatarHandler[50];
		int n = 0;
		for (int l = 0; l < seats.Length; l++)
		{
			GameObject b = buildings[l] = Ui.Obj(null, "Loc" + (l + 1));
			// Buildings sit 50 units apart on x, so Loc3 is at x = 100.
			b.transform.position = new Vector3(l * 50, 0, 0);
			GroupPoint gp = Ui.Add<GroupPoint>(Ui.Obj(b, "Floor"), "Group");
			gp.points = new point[4];
			for (int k = 0; k < 4; k++)
			{
				// A 2x2 grid 1.5 apart, turned 90 degrees per point. For building 0: k=0 is
				// (0,0,6) at 45, k=1 is (1.5,0,6) at 135, k=2 is (0,0,7.5) at 225 and k=3 is
				// (1.5,0,7.5) at 315. pos adds l*50 itself, matching the building's x.
				gp.points[k] = new point { pos = new Vector3(l * 50 + k % 2 * 1.5f, 0, 6 + k / 2 * 1.5f), rotation = new Vector3(0, 45 + 90 * k, 0) };
			}
			for (int c = 0; c < seats[l]; c++)
			{
				GameObject desk = Ui.Obj(b, "Desk" + (c + 1));
				// Rows of six desks, 2 apart, with rows 3 apart: chair 7 sits at (2,0,3).
				desk.transform.localPosition = new Vector3(c % 6 * 2, 0, c / 6 * 3);
				GameObject tag = Ui.Obj(Ui.Obj(desk, "Canvas"), "Tag");
				GameObject sup = Ui.Obj(desk, "PREF_office_supplies_02");
				// n runs across all buildings, so Loc2's first chair is avs[2] and Loc3's first is
				// avs[8].
				EmployeeAvatarHandler av = avs[n++] = Ui.Add<EmployeeAvatarHandler>(desk, "Avatar");
				av.gameObject.AddComponent<SteerableUnitComponent>();
				av.gameObject.AddComponent<SpeedComponent>();
				av.nametag = Ui.Label(tag, "Name");
				av.playb = Ui.Obj(sup, "Screen", false);
				// Zero-based building index and seat index within that building.
				av.location = l;
				av.chair = c;
				// Seven model variants per avatar, each with two standing behaviours and one
				// mirrored sidestep for the "Sitting" state.
				av.Avatars = new GameObject[7];
				for (int m = 0; m < 7; m++)
				{
					Animator a = Ui.Add<Animator>(av.gameObject, "Model" + (m + 1), false);
					a.behaviours.Add(new sidestep { state = "standing" });
					a.behaviours.Add(new rotate { state = "standing" });
					a.behaviours.Add(new sidestep { state = "Sitting", mirror = true });
					av.Avatars[m] = a.gameObject;
				}
			}
		}

		GameObject office = Ui.Obj(null, "Office");
		// Holds the buildings in Loc1..Loc7 order, the same indices stored in av.location.
		office.AddComponent<buildingReferences>().buildings = buildings;
		Ui.Add<Camera>(office, "Camera").gameObject.AddComponent<maincam>();
		BubblePoolManager bp = Ui.Add<BubblePoolManager>(office, "Bubbles");
		bp.template = Ui.Add<Image>(bp.gameObject, "Bubble").gameObject;
		GameObject pmo = Ui.Add<ProjectManager>(office, "ProjectManager").gameObject;
		// The work manager gets the full avatar array in the fill order above.
		pmo.AddComponent<EmployeeWorkManager>().avs = avs;

		// The navigator's grandparent holds buildingReferences; its controls sit under the canvas.
		locationnavigator nav = Ui.Add<locationnavigator>(Ui.Obj(office, "Navigation"), "Navigator");
		GameObject loc = Ui.Obj(canvas, "Location");
		nav.locationtext = Ui.Label(loc, "Name");
		Ui.Button(loc, "Left", nav.leftarrow, "<");
		Ui.Button(loc, "Right", nav.rightarrow, ">");
		nav.purchaseobject = Ui.Obj(loc, "Buy");
		nav.costtext = Ui.Label(nav.purchaseobject, "Cost");
		nav.purchasebtn = Ui.Button(nav.purchaseobject, "Purchase", nav.purchase);
		// The purchase button's label comes from its first child.
		nav.purchasebtntext = Txt(nav.purchasebtn);

		// These three must run before the Manage loop, because it finds each window by name under
		// the canvas; a missing one makes Find return null and .gameObject throw.
		Employees(canvas);
		TeamTraining(canvas);
		Loans(canvas);
		GameObject manage = Ui.Obj(canvas, "Manage");
		foreach (string w in Windows)
		{
			// The foreach variable is fresh each iteration, so each button shows its own window.
			GameObject win = canvas.transform.Find(w).gameObject;
			Ui.Button(manage, w, () => win.SetActive(true), w);
		}
	}

	static GameObject Window(GameObject canvas, string name, string title)
	{
		GameObject w = Ui.Obj(canvas, name, false);
		// Employees reads its header as GetChild(0).GetChild(0), so Bar must stay the window's
		// first child and Header the bar's first.
		GameObject bar = Ui.Obj(w, "Bar");
		Ui.Label(bar, "Header", title);
		Button c = Ui.Button(bar, "Close", null, "X");
		c.onClick.AddListener(c.gameObject.AddComponent<CloseWindow>().OnClick);
		return w;
	}

	/// <summary>
	/// Returns null if the button's first child has no TextMeshProUGUI.
	/// </summary>
	static TextMeshProUGUI Txt(Button b)
	{
		return b.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
	}

	// Children by index: 0 Bar, 1 All, 2 Team, 3 Total, 4 Train (the rows' great-grandparent's
	// GetChild(4)), 5 TrainStat, 6 Certify, 7 the inactive row template.
	static void Employees(GameObject canvas)
	{
		// The title is empty here; the header label is handed to both lists below.
		GameObject w = Window(canvas, "Employees", "");
		TextMeshProUGUI header = w.transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>();
		PanelManager pm = w.AddComponent<PanelManager>();
		GameObject bar = w.transform.GetChild(0).gameObject;
		// Tab indices follow pm.panels: 0 All, 1 Team, 2 Train, 3 TrainStat, 4 Certify.
		Ui.Button(bar, "AllTab", () => pm.GoToPanel(0), "All");
		Ui.Button(bar, "TeamTab", () => pm.GoToPanel(1), "Teams");
		ManageEmployeeHandler all = List(w, "All", header);
		ManageEmployeeHandler team = List(w, "Team", header);
		// The team list starts hidden, leaving All as the visible panel.
		team.transform.parent.gameObject.SetActive(false);
		team.seconday = true;
		for (int t = 0; t < 3; t++)
		{
			int k = t;
			Ui.Button(team.transform.parent.gameObject, "Team" + (t + 1), () => team.SwitchTeamView(k), "Team " + (t + 1));
		}
		all.total = Ui.Label(w, "Total");

		TrainPanelHandler main = Train(w, "Train", pm);
		main.mainone = true;
		// Indices 0-3 train a stat and 4-7 certify a kind. For example, buttons[5] is "Certify
		// Engine" and calls Certify(1).
		main.buttons = new Button[8];
		string[] certs = { "Game", "Engine", "Hardware", "Online" };
		for (int i = 0; i < 4; i++)
		{
			int k = i;
			main.buttons[i] = Ui.Button(main.gameObject, "Train" + stats[i], () => main.Train(k), "Train " + stats[i]);
			main.buttons[i + 4] = Ui.Button(main.gameObject, "Certify" + certs[i], () => main.Certify(k), "Certify " + certs[i]);
		}
		Ui.Button(main.gameObject, "Back", () => pm.GoToPanel(0), "Back");

		TrainPanelHandler tr = Train(w, "TrainStat", pm);
		tr.trainone = true;
		// Indexed like methods: Textbook costs 12 with time 7, Online 28 and 14, University 64 and
		// 28.
		tr.TrainCost = new float[] { 12, 28, 64 };
		tr.TrainTime = new float[] { 7, 14, 28 };
		tr.TrainTypes = new TextMeshProUGUI[3];
		for (int i = 0; i < 3; i++)
		{
			int k = i;
			tr.TrainTypes[i] = Txt(Ui.Button(tr.gameObject, methods[i], () => tr.ConfirmTrain(k)));
		}
		TrainPanelHandler ce = Train(w, "Certify", pm);
		ce.certifyone = true;
		ce.certifytime = 14;
		ce.certifycost = 100;
		// Certification has a single option, always index 0.
		ce.TrainTypes = new[] { Txt(Ui.Button(ce.gameObject, "Attempt", () => ce.ConfirmCertify(0))) };
		foreach (TrainPanelHandler h in new[] { tr, ce })
		{
			// Both sub-panels return to panel 2, the main training panel, not to the lists.
			Ui.Button(h.gameObject, "Back", () => pm.GoToPanel(2), "Back");
		}
		// The switched panels are the parents made by Train ("Train", "TrainStat", "Certify"), not
		// the handler objects.
		main.mainpanel = main.transform.parent.gameObject;
		main.trainpanel = tr.trainpanel = tr.transform.parent.gameObject;
		main.certifypanel = ce.certifypanel = ce.transform.parent.gameObject;
		// This order must match every GoToPanel index used above.
		pm.panels = new[] { all.transform.parent.gameObject, team.transform.parent.gameObject, main.mainpanel, tr.trainpanel, ce.certifypanel };

		// One inactive row serves as the template for both lists; the handler fields set below all
		// point inside it.
		GameObject row = Ui.Obj(w, "Row", false);
		all.template = team.template = row;
		EmployeeGeneralTemplateHandler e = row.AddComponent<EmployeeGeneralTemplateHandler>();
		e.pic = Ui.Add<Image>(row, "Pic");
		e.empName = Ui.Label(row, "Name");
		e.secondaryHeader = Ui.Label(row, "Salary");
		e.otherText = Ui.Label(row, "Location");
		GameObject st = Ui.Obj(row, "Stats");
		e.statSliders = new Slider[4];
		for (int i = 0; i < 4; i++)
		{
			// Four read-only sliders in stats order.
			e.statSliders[i] = Ui.Slider(st, stats[i], 0, 1, false);
			e.statSliders[i].interactable = false;
		}
		e.teamtext = Ui.Label(row, "TeamLabel");
		e.teamSelectButtons = new Button[3];
		for (int t = 0; t < 3; t++)
		{
			e.teamSelectButtons[t] = Ui.Button(row, "Team" + (t + 1), Team(e, t), "Team " + (t + 1));
		}
		e.badgesGameObject = Ui.Obj(row, "Badges");
		e.badges = new Image[8];
		// Four certification badges in certs order, then four max-stat badges in stats order.
		string[] badges = { "Game", "Engine", "Hardware", "Online", "MaxDev", "MaxQuality", "MaxDesign", "MaxSpeed" };
		for (int i = 0; i < 8; i++)
		{
			e.badges[i] = Ui.Add<Image>(e.badgesGameObject, badges[i]);
		}
		e.primaryButton = Ui.Button(row, "Fire", e.firstPress);
		e.buttontext = Txt(e.primaryButton);
		// The fire confirmation starts hidden under the row.
		e.ConfirmCancel = Ui.Obj(row, "FireConfirm", false);
		Ui.Button(e.ConfirmCancel, "Confirm", e.confirm, "Confirm");
		Ui.Button(e.ConfirmCancel, "Cancel", e.Cancel, "Cancel");
		e.trainButtonArea = Ui.Obj(row, "TrainArea");
		Ui.Button(Ui.Obj(e.trainButtonArea, "Box"), "Train", e.train, "Train");
	}

	// The row's listeners hold only its handler (and the team), so that a copy of the row calls its own.
	static UnityAction Team(EmployeeGeneralTemplateHandler e, int team)
	{
		return () => e.ChangeTeam(team);
	}

	static ManageEmployeeHandler List(GameObject w, string name, TextMeshProUGUI header)
	{
		// The handler sits on the scroll object's "List" child, so handler.transform.parent is the
		// scroll object that the PanelManager switches.
		GameObject scroll = Ui.Add<ScrollRect>(w, name).gameObject;
		ManageEmployeeHandler h = Ui.Add<ManageEmployeeHandler>(scroll, "List");
		h.header = header;
		GameObject pages = Ui.Obj(scroll, "Pages", false);
		h.numberbuttons = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			int k = i;
			// Five page buttons labelled 1..5 call changepage with 0..4.
			h.numberbuttons[i] = Ui.Button(pages, "P" + (i + 1), () => h.changepage(k), (i + 1).ToString()).gameObject;
		}
		return h;
	}

	static TrainPanelHandler Train(GameObject w, string name, PanelManager pm)
	{
		// The handler sits on a "Panel" child of a hidden object named name; that parent is the
		// panel being switched.
		TrainPanelHandler h = Ui.Add<TrainPanelHandler>(Ui.Obj(w, name, false), "Panel");
		h.pm = pm;
		return h;
	}

	static void TeamTraining(GameObject canvas)
	{
		GameObject w = Window(canvas, "TeamTraining", "Train a Team");
		trainTeamPanelHandler h = w.AddComponent<trainTeamPanelHandler>();
		h.myPanel = w;
		h.teambuttons = new Button[3];
		h.stats = new Button[4];
		h.method = new Button[3];
		GameObject teams = Ui.Obj(w, "Teams"), st = Ui.Obj(w, "Stats"), me = Ui.Obj(w, "Methods");
		// One loop of four: team and method buttons exist only for i < 3, and stat buttons for all
		// four.
		for (int i = 0; i < 4; i++)
		{
			int k = i;
			if (i < 3)
			{
				h.teambuttons[i] = Ui.Button(teams, "Team" + (i + 1), () => h.switchTeam(k), "Team " + (i + 1));
				// The method's label is its button's child 1.
				h.method[i] = Ui.Add<Button>(me, methods[i]);
				h.method[i].onClick.AddListener(() => h.selectMethodType(k));
				Ui.Obj(h.method[i].gameObject, "Icon");
				Ui.Label(h.method[i].gameObject, "Text");
			}
			h.stats[i] = Ui.Button(st, stats[i], () => h.selectStatType(k), stats[i]);
		}
		h.costText = Ui.Label(w, "Cost");
		h.startTrainingButton = Ui.Button(w, "Start", h.startTraining, "Start Training");
	}

	static void Loans(GameObject canvas)
	{
		GameObject w = Window(canvas, "Loans", "Loans");
		loanManager lm = w.AddComponent<loanManager>();
		// Two loan offers; each button calls accept with its box index, 0 or 1.
		lm.boxes = new LoanBoxPointers[2];
		for (int i = 0; i < 2; i++)
		{
			int k = i;
			LoanBoxPointers b = lm.boxes[i] = Ui.Add<LoanBoxPointers>(w, "Loan" + (i + 1));
			b.amount = Ui.Label(b.gameObject, "Amount");
			b.term = Ui.Label(b.gameObject, "Term");
			b.remaingDue = Ui.Label(b.gameObject, "Due");
			b.button = Ui.Button(b.gameObject, "Button", () => lm.accept(k));
			b.buttonText = Txt(b.button);
		}
	}
}
