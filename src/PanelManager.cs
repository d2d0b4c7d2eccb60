using UnityEngine;

public class PanelManager : MonoBehaviour
{
	public GameObject[] panels;

	/// <summary>
	/// Turns every panel off, then panel a on.
	/// </summary>
	public void GoToPanel(int a)
	{
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].SetActive(false);
		}
		panels[a].SetActive(true);
	}
}
