using UnityEngine;

/// <summary>
/// Sits on ProjectManager's object. At start it links each employee to its chair's avatar, and
/// each frame it lets the avatars move.
/// </summary>
public class EmployeeWorkManager : MonoBehaviour
{
	// avs run location by location, chair by chair: location l's chairs follow all the chairs of
	// locations 0 to l-1 (seats {2,6,10,8,12,8,4}, so location 1 chair 0 is avs[2]).
	public EmployeeAvatarHandler[] avs;
	_main globs;

	void Start()
	{
		globs = _main.vars();
		bool[] used = new bool[avs.Length];
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			EmployeeData e = globs.EmployeeData[i];
			int n = e.chair;
			for (int l = 0; l < e.location; l++)
				n += globs.Locations[l].ChairInUse.Length;
			e.av = avs[n];
			used[n] = true;
			e.av.reset(e.name, e.characterModel);
		}
		for (int i = 0; i < avs.Length; i++)
		{
			if (!used[i])
			{
				// As when an employee is fired: an empty chair's avatar is not rebuilt by fix().
				avs[i].oneanddone = false;
				avs[i].disable();
			}
		}
	}

	void Update()
	{
		for (int i = 0; i < globs.EmployeeData.Count; i++)
			globs.EmployeeData[i].av.doapexstuff();
	}
}
