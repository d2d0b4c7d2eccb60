using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The releases list: one row per game, online game or own hardware (past the 42 stock platforms)
/// that waits for release or is released, made from template (a Button with a TextMeshProUGUI
/// child "Text"); a row closes the list's window and opens the release window on its project.
/// </summary>
public class releaselisthandler : MonoBehaviour {

	public GameObject template;
	public List<GameObject> rows = new List<GameObject>();
	_main globs;

	void OnEnable()
	{
		globs = _main.vars();
		for (int i = 0; i < rows.Count; i++)
		{
			Destroy (rows [i]);
		}
		rows.Clear ();
		List<Project> all = new List<Project> (globs.completedVideoGames);
		all.AddRange (globs.completedHardware.GetRange (42, globs.completedHardware.Count - 42));
		foreach (Project p in all)
		{
			if (p.releasestatus != 1 && p.releasestatus != 2)
				continue;
			GameObject row = Instantiate<GameObject> (template);
			row.transform.SetParent (transform, false);
			row.SetActive (true);
			row.transform.Find ("Text").GetComponent<TextMeshProUGUI> ().text = p.name + " - " + I2.Loc.LocalizationManager.GetTermTranslation (p.releasestatus == 1 ? "Waiting for Release" : "Released");
			row.GetComponent<Button> ().onClick.AddListener (delegate
			{
				transform.parent.parent.gameObject.SetActive (false);
				ProjectManager.me.releasepanel.open (p);
			});
			rows.Add (row);
		}
	}
}
