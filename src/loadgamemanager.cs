using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// The saved games list: one row per save, made from template (a TextMeshProUGUI child "Text" and
/// Button children "Load" and "Delete") under list.
/// </summary>
public class loadgamemanager : MonoBehaviour {

	public static loadgamemanager me;
	public GameObject template;
	public Transform list;
	public GameObject deletepanel;
	public List<GameObject> rows = new List<GameObject>();

	void OnEnable()
	{
		me = this;
		reload ();
	}

	public void reload()
	{
		for (int i = 0; i < rows.Count; i++)
		{
			Destroy (rows [i]);
		}
		rows.Clear ();
		for (int i = 0; i < SavedGamesManager.filenames.Count; i++)
		{
			GameObject row = Instantiate<GameObject> (template);
			row.transform.SetParent (list, false);
			row.SetActive (true);
			row.transform.Find ("Text").GetComponent<TextMeshProUGUI> ().text = SavedGamesManager.filemetainfo [i];
			// A fresh copy per row, so each button passes its own index.
			int index = i;
			row.transform.Find ("Load").GetComponent<Button> ().onClick.AddListener (delegate
			{
				LoadPrep.Init (index);
				SceneManager.LoadScene ("Game");
			});
			row.transform.Find ("Delete").GetComponent<Button> ().onClick.AddListener (delegate
			{
				areyousuredeletefile.fileindexnumber = index;
				deletepanel.SetActive (true);
			});
			rows.Add (row);
		}
	}
}
