/*
 * Places this object 180 pixels below the screen top on each enable, keeping its x.
 */
using UnityEngine;

public class topBarTutorialArrowFixer : MonoBehaviour
{
	void OnEnable()
	{
		transform.position = new Vector3(transform.position.x, Screen.height - 180);
	}
}
