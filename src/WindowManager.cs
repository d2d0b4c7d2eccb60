using UnityEngine;

/// <summary>
/// Knows the game's windows: the day clock opens awards and the bankrupt panel through the static
/// fields, and defers the awards while anyopen() is true.
/// </summary>
public class WindowManager : MonoBehaviour
{
	public GameObject[] windows;
	public GameObject awardspanel;
	public GameObject bankruptobj;
	public static GameObject awards;
	public static GameObject bankruptpanel;
	static WindowManager me;

	void Awake()
	{
		me = this;
		awards = awardspanel;
		bankruptpanel = bankruptobj;
	}

	public static bool anyopen()
	{
		for (int i = 0; i < me.windows.Length; i++)
		{
			if (me.windows[i].activeInHierarchy)
				return true;
		}
		return false;
	}
}
