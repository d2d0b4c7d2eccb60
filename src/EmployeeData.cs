/*
 * Holds one employee's state: identity, placement, training and away status, team and salary,
 * along with fixed-size arrays of 16 badges, 8 stats and 4 project counts.
 */
using System;
using UnityEngine;
[System.Serializable]
public class EmployeeData
{
	public int ID, pos;
	public float UID;
	/// <summary>
	/// Not serialized, so this link to the scene avatar is not written with the record.
	/// </summary>
	[System.NonSerialized]
	public EmployeeAvatarHandler av = new EmployeeAvatarHandler();
	public bool training;
	public int statbeingtrained;
	public float trainingstatus;
	public int location, chair;
	public bool isaway;
	public int awayuntil, startaway;
	public bool certifiying, certifiedcomplete, isBoss;
	public int team;
	public bool isLeader;
	public bool[] badges = new bool[16];
	public float[] stats = new float[8];
	public float salary;
	public float progress;
	public int characterModel;
	public int deskNumber;
	public bool placedinchair;
	public bool atdesk = true;
	public Vector3 coordinates = new Vector3(0, 0, 0);
	public float[] badgeStatus = new float[16];
	public float endtasktime, starttasktime;
	public int statbeingcreated;
	public float statcreationpercent;
	public string name = string.Empty;
	public bool isMale = true;
	public Sprite pic = new Sprite();
	public bool showstuff = false;
	public int[] projectcompletions = new int[4];
}
