using UnityEngine;

/// <summary>
/// The create-a-game panel: WIPGame is the game being set up, fresh each time the panel opens.
/// </summary>
public class CreateAGamePanelHander : MonoBehaviour {

	public static CreateAGamePanelHander me;
	public Project WIPGame;

	void OnEnable()
	{
		me = this;
		WIPGame = new Project ();
	}
}
