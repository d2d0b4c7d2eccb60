/*
 * Button hooks that either swap two panels directly or let PanelManager switch to a panel by
 * index.
 */
using UnityEngine;

public class ChangePanel : MonoBehaviour {

	public GameObject ToPanel;
	public GameObject MyPanel;
	public PanelManager pm;


	public void changePanel()
	{

		ToPanel.SetActive (true);
		MyPanel.SetActive (false);
	}


	public void PMC(int a)
	{
		pm.GoToPanel (a);
	}

}
