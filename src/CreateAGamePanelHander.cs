using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

/// <summary>
/// The create-a-game panel: WIPGame is the project being set up, fresh each time the panel opens,
/// and holds what its controls show. Each slider is whole-numbered with its label as child 0; -1 on
/// a genre, theme or platform slider is an empty slot. Start puts the project in the chosen team's
/// queue, dated today with the chosen length.
/// </summary>
public class CreateAGamePanelHander : MonoBehaviour {

	public static CreateAGamePanelHander me;
	public Project WIPGame;
	// 0 game, 1 engine, 2 hardware, 3 online game; none on a panel that makes games only.
	public Slider kind;
	public InputField namefield;
	public Slider[] genres, themes, platforms, ads;
	public Slider engine, techlevel, team, length;
	public Button startbutton;
	// completedHardware indices on sale today: stock platforms within their dates and the
	// player's own released hardware.
	List<int> onsale = new List<int>();
	_main globs;

	void OnEnable()
	{
		globs = _main.vars();
		fresh();
		onsale.Clear();
		for (int i = 0; i < globs.completedHardware.Count; i++)
		{
			Project h = globs.completedHardware[i];
			if (i < 42 ? h.startDate <= globs.day && h.endDate >= globs.day : h.releasestatus == 2)
				onsale.Add(i);
		}
		for (int i = 0; i < 3; i++)
			platforms[i].maxValue = onsale.Count - 1;
		engine.maxValue = Mathf.Max(0, globs.completedGameEngines.Count - 1);
		choose();
	}

	protected virtual void fresh()
	{
		me = this;
		WIPGame = new Project ();
	}

	/// <summary>
	/// Every control's listener: reads the controls into WIPGame, names each choice, and lets Start
	/// through unless a game or online game lacks its engine, first genre, theme or platform.
	/// </summary>
	public void choose()
	{
		string none = LocalizationManager.GetTermTranslation("None");
		string[] kinds = new string[]{"Game", "Engine", "Hardware", "Online Game"};
		if (kind != null)
		{
			WIPGame.type = (int)kind.value;
			label(kind, LocalizationManager.GetTermTranslation(kinds[WIPGame.type]));
		}
		WIPGame.name = namefield.text;
		// An engine or hardware keeps no genre, theme or platform.
		bool game = WIPGame.type == 0 || WIPGame.type == 3;
		for (int i = 0; i < 2; i++)
		{
			WIPGame.genres[i] = game ? (int)genres[i].value : -1;
			WIPGame.themes[i] = game ? (int)themes[i].value : -1;
			label(genres[i], genres[i].value < 0 ? none : staticglobs.genres[(int)genres[i].value]);
			label(themes[i], themes[i].value < 0 ? none : staticglobs.themes[(int)themes[i].value]);
		}
		for (int i = 0; i < 3; i++)
		{
			int k = (int)platforms[i].value;
			WIPGame.platforms[i] = game && k >= 0 ? onsale[k] : -1;
			label(platforms[i], k < 0 ? none : globs.completedHardware[onsale[k]].name);
			WIPGame.adsliders[i] = (int)ads[i].value;
			label(ads[i], LocalizationManager.GetTermTranslation("Ad Level") + " " + WIPGame.adsliders[i]);
		}
		bool noengine = globs.completedGameEngines.Count == 0;
		WIPGame.gameEngine = (int)engine.value;
		WIPGame.TechLevel = (int)techlevel.value;
		label(engine, noengine ? none : globs.completedGameEngines[WIPGame.gameEngine].name);
		label(techlevel, LocalizationManager.GetTermTranslation("Tech Level") + " " + WIPGame.TechLevel);
		label(team, LocalizationManager.GetTermTranslation("Team " + (team.value + 1)));
		label(length, length.value + " " + LocalizationManager.GetTermTranslation("Days"));
		startbutton.interactable = !game || !noengine && WIPGame.genres[0] >= 0 && WIPGame.themes[0] >= 0 && WIPGame.platforms[0] >= 0;
	}

	void label(Slider s, string text)
	{
		s.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = text;
	}

	/// <summary>
	/// Start: the project joins its team's queue and the panel closes.
	/// </summary>
	public void startproject()
	{
		WIPGame.startDate = globs.day;
		WIPGame.endDate = globs.day + (int)length.value;
		// Own hardware sells to the average market of the stock platforms on sale today, with the
		// custom price sensitivities of its tech level (pricesenscustoms columns 1 to 4).
		if (WIPGame.type == 2)
		{
			List<int> stock = onsale.FindAll(i => i < 42);
			foreach (int i in stock)
				WIPGame.adjustedsaledatatoday += globs.completedHardware[i].adjustedsaledatatoday / stock.Count;
			for (int k = 0; k < 4; k++)
				WIPGame.priceSensitivity[k] = staticglobs.pricesenscustoms[WIPGame.TechLevel - 1, k + 1];
		}
		new Queue<Project>[]{ProjectManager.me.team1Queue, ProjectManager.me.team2Queue, ProjectManager.me.team3Queue}[(int)team.value].Enqueue(WIPGame);
		gameObject.SetActive(false);
	}
}
