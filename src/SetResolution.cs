using UnityEngine;

public class SetResolution : MonoBehaviour
{
	private void OnEnable()
	{
		bool flag = PlayerPrefs.HasKey("_WIDTH");
		if (flag)
		{
			Resolution currentResolution = default(Resolution);
			currentResolution.width = PlayerPrefs.GetInt("_WIDTH");
			currentResolution.height = PlayerPrefs.GetInt("_HEIGHT");
			currentResolution.refreshRate = PlayerPrefs.GetInt("origReshz");
			// Only width is compared; a change in height alone does nothing.
			bool flag2 = Screen.currentResolution.width != currentResolution.width;
			if (flag2)
			{
				// On Android _SFS is forced to 1 before it is read, so Android always goes
				// fullscreen.
				bool flag3 = Application.platform == RuntimePlatform.Android;
				if (flag3)
				{
					PlayerPrefs.SetInt("_SFS", 1);
				}
				// The game goes windowed only when _SFS exists and is 0; a missing key means
				// fullscreen.
				bool flag4 = PlayerPrefs.GetInt("_SFS") == 0 && PlayerPrefs.HasKey("_SFS");
				if (flag4)
				{
					Screen.SetResolution(currentResolution.width, currentResolution.height, false);
				}
				else
				{
					Screen.SetResolution(currentResolution.width, currentResolution.height, true);
				}
			}
		}
	}
}
