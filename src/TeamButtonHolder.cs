using UnityEngine;

/// <summary>
/// One team's project buttons: [0] the current project, [1] and [2] the first two queued.
/// </summary>
public class TeamButtonHolder : MonoBehaviour
{
	public GameObject[] projectButtons;
}
