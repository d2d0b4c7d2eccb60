using UnityEngine;

/// <summary>
/// A spot of a GroupPoint that one avatar can claim, walk to and stand at.
/// </summary>
[System.Serializable]
public class point
{
	public bool arrived;
	public bool occupied;
	public GameObject reservedfor;
	public Vector3 pos;
	public Vector3 rotation;
}
