/*
 * Keeps a Scrollbar's handle size at no less than minSize. It applies this on enable and again
 * after 0.05 s of real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class minimumScrollBarSize : MonoBehaviour {

	public float minSize = .15f;

	void OnEnable()
	{
		setSize ();
	}
	

	public void setSize()
	{
		Scrollbar SB = GetComponent<Scrollbar> ();
		if (SB.size < minSize) {
			SB.size = minSize;
		}
		StartCoroutine (waitasec ());
	}

	IEnumerator waitasec ()
	{
		float start = Time.realtimeSinceStartup;

		// Uses realtimeSinceStartup, which Time.timeScale does not affect, so the recheck still
		// runs while the game is paused.
		while( Time.realtimeSinceStartup < start + .05f)
			yield return null;

		Scrollbar SB = GetComponent<Scrollbar> ();
		if (SB.size < minSize) {
			SB.size = minSize;
		}

		yield break;
	}
}
