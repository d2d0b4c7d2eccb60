/*
 * Exposes the buildings array through a static me that points to the most recently enabled
 * instance.
 */
using UnityEngine;

public class buildingReferences : MonoBehaviour 
{
	public static buildingReferences me;
	public GameObject[] buildings;
	void OnEnable()
	{
		me = this;
	}
}
