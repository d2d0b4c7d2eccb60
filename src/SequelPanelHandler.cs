/*
 * On each enable, sets the header to the localized "Select Prequel" and makes sure there is one
 * spawned entry per completed video game, reusing entries from earlier enables. It then points
 * each entry at a game and resets it.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;

public class SequelPanelHandler : MonoBehaviour
{
	public void OnEnable()
	{
		this.globs = _main.vars();
		this.headerText.text = LocalizationManager.GetTermTranslation("Select Prequel");
		// spawned only grows, so entries created on earlier enables are kept and refilled.
		while (this.spawned.Count < this.globs.completedVideoGames.Count)
		{
			GameObject entry = Instantiate(this.template);
			entry.transform.parent = this.gameObject.transform;
			entry.transform.localScale = new Vector3(1f, 1f, 1f);
			this.spawned.Add(entry);
		}
		for (int i = 0; i < this.spawned.Count; i++)
		{
			// Filled from the end of completedVideoGames. With three games, entry 0 gets the game
			// at index 2 and entry 2 gets the game at index 0.
			this.spawned[i].GetComponent<PickSequelTemplateHandler>().proj = this.globs.completedVideoGames[this.globs.completedVideoGames.Count - i - 1];
			this.spawned[i].GetComponent<PickSequelTemplateHandler>().reset();
		}
	}

	public GameObject template;

	public _main globs;

	public TextMeshProUGUI headerText;

	public List<GameObject> spawned = new List<GameObject>();
}
