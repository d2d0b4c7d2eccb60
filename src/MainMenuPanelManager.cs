using UnityEngine;

public class MainMenuPanelManager : MonoBehaviour {

	public mainMenuHandler mmh;

	//delete panel buttons (if no, they cancel the delete)
	public void cancelDelete(GameObject you)
	{
		// Hides the given confirm panel and returns to panel 0.
		you.SetActive (false);
		mmh.gotopanel (0);
	}
}
