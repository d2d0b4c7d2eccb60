/*
 * Plain data record for one location: employee and chair slot arrays, ownership, rent, camera
 * placement, display name and unlock day.
 */
using UnityEngine;

public class LocationData
{
	public float[] EmpUID;
	public bool[] ChairInUse;
	public Vector3 Position = new Vector3(0f,0f,0f);
	public bool owned;
	public int number;
	public float rent;
	public Vector3 camerapos;
	public float camerafov = 5f;
	public string name = string.Empty;
	public int unlockdate;
}
