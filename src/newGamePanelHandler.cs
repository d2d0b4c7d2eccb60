using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The new company panel: player and studio name, difficulty from a whole-number slider 0 to 2.
/// Starts with 100K in the slot after the last one used; an empty name does nothing.
/// </summary>
public class newGamePanelHandler : MonoBehaviour {

	public InputField playername;
	public InputField studioname;
	public Slider difficulty;

	public void startgame()
	{
		if (playername.text == string.Empty || studioname.text == string.Empty)
			return;
		FirstTimePrep.Init (playername.text, studioname.text, 100f, SavedGamesManager.saveslotnumber + 1, null, 0, Mathf.RoundToInt (difficulty.value));
		SceneManager.LoadScene ("Game");
	}
}
