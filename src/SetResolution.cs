/*
 * On enable, reapplies the width and height stored in PlayerPrefs when the stored width differs
 * from the current screen's. The resolution is applied windowed only when _SFS is stored as 0; on
 * Android _SFS is forced to 1 first.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour
{
	private void OnEnable()
	{
		if (PlayerPrefs.HasKey("_WIDTH"))
		{
			Resolution storedResolution = default(Resolution);
			storedResolution.width = PlayerPrefs.GetInt("_WIDTH");
			storedResolution.height = PlayerPrefs.GetInt("_HEIGHT");
			storedResolution.refreshRate = PlayerPrefs.GetInt("origReshz");
			// Only widths are compared, so a stored height that differs alone is not reapplied.
			if (Screen.currentResolution.width != storedResolution.width)
			{
				if (Application.platform == RuntimePlatform.Android)
				{
					PlayerPrefs.SetInt("_SFS", 1);
				}
				if (PlayerPrefs.GetInt("_SFS") == 0 && PlayerPrefs.HasKey("_SFS"))
				{
					Screen.SetResolution(storedResolution.width, storedResolution.height, false);
				}
				else
				{
					Screen.SetResolution(storedResolution.width, storedResolution.height, true);
				}
			}
		}
	}
}
