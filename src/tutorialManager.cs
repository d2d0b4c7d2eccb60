using UnityEngine;

public class tutorialManager : MonoBehaviour
{
	/// <summary>
	/// While set, the day clock draws the date but does not move on.
	/// </summary>
	public static bool stopall;
}
