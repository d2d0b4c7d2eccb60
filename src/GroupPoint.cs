using UnityEngine;

/// <summary>
/// The spots of a room where avatars gather; they talk while at least two have arrived.
/// </summary>
public class GroupPoint : MonoBehaviour
{
	public point[] points;

	public bool talk()
	{
		int n = 0;
		for (int i = 0; i < points.Length; i++)
		{
			if (points[i].arrived)
				n++;
		}
		return n >= 2;
	}
}
