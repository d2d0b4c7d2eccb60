using UnityEngine;
using UnityEngine.Networking;

public class mainMenuHandler : MonoBehaviour {

	public GameObject[] panels;
	public static mainMenuHandler me;

	public SettingsManager settings;

	/// <summary>
	/// Each time the menu is enabled, it signs in to the online service, saved games and settings
	/// load, then _main is reset.
	/// </summary>
	void OnEnable()
	{
		me = this;
        Application.targetFrameRate = 60;
        _OnlineHandler.enableOnline();
        SavedGamesManager.loaddata();
		settings.loadSettings ();
		_main.reset ();
	}

	/// <summary>
	/// Shows only panel num, which must index panels.
	/// </summary>
	public void gotopanel(int num)
	{
		for (int i = 0; i < panels.Length; i++) {
			panels [i].SetActive (false);
		}
		panels [num].SetActive (true);
	}

	public void tryRegenerateMasterFile(){
		SavedGamesManager.recreateSavedGamesList ();
	}

}
