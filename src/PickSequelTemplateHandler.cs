using UnityEngine;
using TMPro;

/// <summary>
/// One row of the prequel list: proj's name and its average review score.
/// </summary>
public class PickSequelTemplateHandler : MonoBehaviour {

	public Project proj;
	public TextMeshProUGUI nameText;
	public TextMeshProUGUI scoreText;

	public void reset()
	{
		float ave = 0;
		for (int i = 0; i < 6; i++)
		{
			ave += proj.reviewScores [i];
		}
		ave = ave / 6;
		nameText.text = proj.name;
		scoreText.text = I2.Loc.LocalizationManager.GetTermTranslation("Average Score") + ": " + ave.ToString("N1");
	}
}
