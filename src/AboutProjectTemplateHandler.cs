using UnityEngine;
using TMPro;
using I2.Loc;

/// <summary>
/// Details of one team project, current or queued (isnotprimary). TheProject is set before the
/// panel opens. Dates are month/day/year, 28-day months and 336-day years.
/// </summary>
public class AboutProjectTemplateHandler : MonoBehaviour {

	public Project TheProject;
	public bool isnotprimary;
	public TextMeshProUGUI nameText;
	public TextMeshProUGUI genreText;
	public TextMeshProUGUI themeText;
	public TextMeshProUGUI dateText;
	public StatPointBoxesUI points;
	public StatSliderDisplayUI shares;

	void OnEnable()
	{
		nameText.text = TheProject.name;
		if (isnotprimary)
			nameText.text += " (" + LocalizationManager.GetTermTranslation("Queued") + ")";
		genreText.text = names (staticglobs.genres, TheProject.genres);
		themeText.text = names (staticglobs.themes, TheProject.themes);
		dateText.text = date (TheProject.startDate) + " - " + date (TheProject.endDate);
		points.setPoints (TheProject.generatedPoints);
		shares.setValues (TheProject.barvalues);
	}

	// -1 marks an empty slot.
	string names(string[] table, int[] picked)
	{
		string s = string.Empty;
		for (int i = 0; i < picked.Length; i++)
		{
			if (picked [i] >= 0)
				s += (s.Length > 0 ? ", " : "") + table [picked [i]];
		}
		return s;
	}

	string date(int day)
	{
		return (day / 28 % 12 + 1) + "/" + (day % 28 + 1) + "/" + (day / 336 + 1);
	}
}
