using UnityEngine;
using UnityEngine.UI;

public class setui : MonoBehaviour
{
	/// <summary>
	/// Applies the stored uiscale after 0.35 seconds; without the key the scaler keeps its own
	/// match.
	/// </summary>
	public void setwait()
	{
		Invoke("set", 0.35f);
	}

	/// <summary>
	/// The UI scale slider: keeps its value as "uiscale" and applies it.
	/// </summary>
	public void store(float v)
	{
		PlayerPrefs.SetFloat("uiscale", v);
		setwait();
	}

	public void set()
	{
		print(PlayerPrefs.GetFloat("uiscale"));
		if (PlayerPrefs.HasKey("uiscale"))
		{
			this.can2.matchWidthOrHeight = PlayerPrefs.GetFloat("uiscale");
		}
	}

	public CanvasScaler can2;
}
