using UnityEngine;

/// <summary>
/// Holds the online game that the release panel shows.
/// </summary>
public class MMOUpdateHandler : MonoBehaviour
{
	public Project t;
}
