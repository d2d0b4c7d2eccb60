/*
 * Builds the main menu scene: a sound object, a hidden "Prefabs" holder for row and button
 * templates, and a canvas carrying the menu handlers with four panels. Only Main starts visible.
 * The order of mainMenuHandler.panels fixes the indices used everywhere else: the three main
 * buttons open panels 1 to 3, and every Back button returns to 0. BuildSettings wires a
 * SettingsManager to the graphics rows, sound sliders, UI scale, resolution list and reset
 * confirmation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The `_MainMenu` scene: panels Main, NewGame, Load and Settings under "Canvas".
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		Ui.Add<sound>(null, "Sound");
		// Stands for prefab assets: templates the scripts instantiate, out of sight.
		GameObject prefabs = Ui.Obj(null, "Prefabs", false);
		GameObject canvas = Ui.Obj(null, "Canvas");
		CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<staticglobs>();
		setui ui = canvas.AddComponent<setui>();
		// setui keeps the same scaler; its store method later serves as the UI scale slider's
		// handler.
		ui.can2 = scaler;
		canvas.AddComponent<screenrespromptandroid>();
		mainMenuHandler mmh = canvas.AddComponent<mainMenuHandler>();
		MainMenuPanelManager mpm = canvas.AddComponent<MainMenuPanelManager>();
		mpm.mmh = mmh;

		GameObject main = Ui.Obj(canvas, "Main");
		GameObject newGame = Ui.Obj(canvas, "NewGame", false);
		GameObject load = Ui.Obj(canvas, "Load", false);
		GameObject settings = Ui.Obj(canvas, "Settings", false);
		// Index 0 Main, 1 NewGame, 2 Load, 3 Settings; the loop below maps names[i] to panels[i +
		// 1].
		mmh.panels = new[] { main, newGame, load, settings };

		GameObject buttons = Ui.Obj(main, "Buttons");
		string[] names = { "NewGame", "Load", "Settings" };
		string[] labels = { "New Game", "Load Game", "Settings" };
		for (int i = 0; i < 3; i++)
		{
			// The handler is added to the button's own object, so GetComponent<Button> finds that
			// button.
			SelectChangePanelHandler sc = Ui.Button(buttons, names[i], null, labels[i]).gameObject.AddComponent<SelectChangePanelHandler>();
			sc.PanelToSwitchTo = mmh.panels[i + 1];
			sc.GetComponent<Button>().onClick.AddListener(sc.OnClick);
		}
		GameObject rebuild = Ui.Obj(buttons, "RebuildIndex");
		ConfirmCancelButtonHandler cc = rebuild.AddComponent<ConfirmCancelButtonHandler>();
		// The handler gets the button's label so it can change the text between clicks.
		cc.MainButtonTextObj = Ui.Button(rebuild, "Button", cc.FirstClick, "Rebuild save index").GetComponentInChildren<TextMeshProUGUI>();
		cc.ConfirmCancelButtons = Ui.Obj(rebuild, "ConfirmCancel");
		cc.ConfirmCancelButtons.AddComponent<LayoutElement>();
		Ui.Button(cc.ConfirmCancelButtons, "Confirm", mmh.tryRegenerateMasterFile, "Confirm");
		Ui.Button(cc.ConfirmCancelButtons, "Cancel", cc.CancelClick, "Cancel");

		newGamePanelHandler ng = newGame.AddComponent<newGamePanelHandler>();
		ng.playername = Ui.Input(newGame, "PlayerName");
		ng.studioname = Ui.Input(newGame, "StudioName");
		Ui.Label(newGame, "DifficultyLabel", "Difficulty (0 easy .. 2 hard)");
		ng.difficulty = Ui.Slider(newGame, "Difficulty", 0, 2, true);
		Ui.Button(newGame, "Start", ng.startgame, "Start");

		loadgamemanager lg = load.AddComponent<loadgamemanager>();
		GameObject saves = Ui.Obj(load, "Saves");
		saves.AddComponent<ScrollRect>();
		saves.AddComponent<scrollrectresettest>();
		// Rows are meant to go under Saves/Viewport/Content.
		lg.list = Ui.Obj(Ui.Obj(saves, "Viewport"), "Content").transform;
		Ui.Add<Scrollbar>(saves, "Scrollbar").gameObject.AddComponent<minimumScrollBarSize>();
		// The row template lives under the hidden Prefabs object, out of sight.
		lg.template = Ui.Obj(prefabs, "Row");
		Ui.Label(lg.template, "Text");
		Ui.Button(lg.template, "Load", null, "Load");
		Ui.Button(lg.template, "Delete", null, "Delete");
		lg.deletepanel = Ui.Obj(load, "ConfirmDelete", false);
		areyousuredeletefile del = lg.deletepanel.AddComponent<areyousuredeletefile>();
		Ui.Label(lg.deletepanel, "Question", "Delete this saved game?");
		Ui.Button(lg.deletepanel, "Yes", del.confirm, "Yes");
		Ui.Button(lg.deletepanel, "No", del.cancel, "No");
		// Closing goes through the panel manager, which is handed the delete panel.
		Ui.Button(lg.deletepanel, "Close", () => mpm.cancelDelete(lg.deletepanel), "Close (back to menu)");

		BuildSettings(settings, prefabs, mmh, ui);
		foreach (GameObject p in new[] { newGame, load, settings })
		{
			// Every Back button returns to panel 0, Main.
			Ui.Button(p, "Back", () => mmh.gotopanel(0), "Back");
		}
	}

	static void BuildSettings(GameObject settings, GameObject prefabs, mainMenuHandler mmh, setui ui)
	{
		SettingsManager sm = settings.AddComponent<SettingsManager>();
		mmh.settings = sm;
		GameObject options = Ui.Obj(settings, "Options");
		options.AddComponent<ScrollRect>();
		options.AddComponent<scrollrectresettest>();
		GameObject graphics = Ui.Obj(options, "Graphics");
		string[] rows = { "AntiAliasing", "AnisotropicFiltering", "Fullscreen", "VSync" };
		TextMeshProUGUI[] values = new TextMeshProUGUI[4];
		for (int i = 0; i < 4; i++)
		{
			// Row index n is passed to goleft and goright and matches the aa, af, fs, vs
			// assignments below, so reordering rows means reordering those too.
			int n = i;
			GameObject row = Ui.Obj(graphics, rows[i]);
			Ui.Button(row, "Left", () => sm.goleft(n), "<");
			values[i] = Ui.Label(row, "Value");
			Ui.Button(row, "Right", () => sm.goright(n), ">");
		}
		sm.aa = values[0];
		sm.af = values[1];
		sm.fs = values[2];
		sm.vs = values[3];
		Button res = Ui.Add<Button>(graphics, "Resolution");
		res.onClick.AddListener(sm.ShowResolutionOptions);
		// The resolution label and button template use legacy Text, not TextMeshPro.
		sm.currentResolutionText = Ui.Add<Text>(res.gameObject, "Text");
		GameObject audio = Ui.Obj(options, "Sound");
		// Music and effects sliders both run 0..20 and share one update call.
		sm.mv = Ui.Slider(audio, "Music", 0, 20, true, v => sm.sliderupdate());
		sm.ev = Ui.Slider(audio, "Effects", 0, 20, true, v => sm.sliderupdate());
		sm.us = Ui.Slider(options, "UIScale", 0, 1, false, ui.store);
		GameObject resetConfirm = Ui.Obj(settings, "ResetConfirm", false);
		Change(options, "ResetPrefs", "Reset all settings", resetConfirm, options);

		GameObject resolutions = Ui.Obj(settings, "Resolutions");
		sm.resolutionsPanel = Ui.Obj(Ui.Obj(resolutions, "Viewport"), "Content");
		Button close = Ui.Button(Ui.Obj(resolutions, "Header"), "Close", null, "Close");
		close.onClick.AddListener(close.gameObject.AddComponent<CloseWindow>().OnClick);
		sm.resButtonPrefab = Ui.Add<Button>(prefabs, "ResolutionButton").gameObject;
		Ui.Add<Text>(sm.resButtonPrefab, "Text");

		Ui.Label(resetConfirm, "Question", "Reset every setting and preference?");
		Button yes = Ui.Button(resetConfirm, "Yes", null, "Yes");
		// Listeners run in the order added, so the preferences are reset before the scene reloads.
		yes.onClick.AddListener(yes.gameObject.AddComponent<resetplayerprefs>().resetplayers);
		yes.onClick.AddListener(yes.gameObject.AddComponent<reloadScene>().ReloadScene);
		Change(resetConfirm, "No", "No", options, resetConfirm);
		// The settings manager's list of sub-panels, in this order.
		sm.glist = new[] { options, graphics, audio, resolutions, resetConfirm };
	}

	static void Change(GameObject parent, string name, string label, GameObject to, GameObject from)
	{
		Button b = Ui.Button(parent, name, null, label);
		// The ChangePanel sits on the button itself and moves from "from" to "to" when clicked.
		ChangePanel c = b.gameObject.AddComponent<ChangePanel>();
		c.ToPanel = to;
		c.MyPanel = from;
		b.onClick.AddListener(c.changePanel);
	}
}
