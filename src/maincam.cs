/*
 * Stores the attached Camera in a static field on each enable so other code can reach it.
 */
using UnityEngine;

public class maincam : MonoBehaviour {

	public static Camera me;

	void OnEnable()
	{
		me = GetComponent<Camera> ();
	}
}
