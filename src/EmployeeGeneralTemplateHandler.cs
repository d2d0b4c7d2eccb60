/*
 * Fills an employee card from its EmployeeData and handles the card's buttons. Setup shows the
 * name, salary, stats, portrait and badges. In full (not limited) mode it also sets up the fire
 * button, team buttons, location and train button. Firing takes firstPress and then confirm, which
 * removes the employee, hides its avatar and frees its chair.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class EmployeeGeneralTemplateHandler : MonoBehaviour
{
	public Image[] badges;
	public TextMeshProUGUI buttontext, teamtext, otherText;
	public UnityEngine.UI.Button primaryButton;
	public Button[] teamSelectButtons;
	public TextMeshProUGUI empName, secondaryHeader;
	public EmployeeData Data;
	public Slider[] statSliders;
	public UnityEngine.UI.Image pic;
	public GameObject trainpanel, badgesGameObject, ConfirmCancel, trainButtonArea;
	public bool limited;

	public void Setup()
	{
		_main mainObj = _main.vars();
		if (!limited)
		{

			// statSliders must not outnumber Data.stats (8), and badges must not outnumber
			// Data.badges (16).
			for (int i = 0; i < statSliders.Length; i++)
			{
				statSliders[i].value = Data.stats[i];
			}
			pic.sprite = Data.pic;
			for (int i = 0; i < badges.Length; i++)
			{
				// Earned badges show at full opacity and the rest at 20% alpha.
				if (Data.badges[i])
				{
					badges[i].GetComponent<Image>().color = Color.white;
				}
				else
				{
					badges[i].GetComponent<Image>().color = new Color(1, 1, 1, .2f);
				}
			}
			buttontext.text = I2.Loc.LocalizationManager.GetTermTranslation("Fire");
			// The boss cannot be fired, so the fire button is disabled for them.
			if (Data.isBoss)
			{
				primaryButton.interactable = false;
			}
			else
			{
				primaryButton.interactable = true;
			}
			empName.text = Data.name;
			// For example, a salary of 3.5 shows as "$3.50K/" followed by the translated Month,
			// using the current culture's separators.
			secondaryHeader.text = "$" + Data.salary.ToString("N2") + "K/" + I2.Loc.LocalizationManager.GetTermTranslation("Month");
			teamtext.text = I2.Loc.LocalizationManager.GetTermTranslation("Team");
			teamSelectButtons[0].interactable = true;
			teamSelectButtons[1].interactable = true;
			teamSelectButtons[2].interactable = true;
			otherText.text = mainObj.Locations[Data.location].name;
			// Data.team indexes the three buttons, so it must be 0, 1 or 2. The current team's
			// button is the one disabled.
			teamSelectButtons[Data.team].interactable = false;

			badgesGameObject.SetActive(true);
			ConfirmCancel.SetActive(false);
			if(Data.isaway)
            {
				// Employees who are away cannot be sent to training.
				trainButtonArea.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
			else
            {
				trainButtonArea.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
		}
		else
		{
			empName.text = Data.name;
			secondaryHeader.text = "$" + Data.salary.ToString("N2") + "K/" + I2.Loc.LocalizationManager.GetTermTranslation("Month");
			for (int i = 0; i < statSliders.Length; i++)
			{
				statSliders[i].value = Data.stats[i];
			}
			pic.sprite = Data.pic;
			for (int i = 0; i < badges.Length; i++)
			{
				if (Data.badges[i])
				{
					badges[i].GetComponent<Image>().color = Color.white;
				}
				else
				{
					badges[i].GetComponent<Image>().color = new Color(1, 1, 1, .2f);
				}
			}
		}
	}
	public void ChangeTeam(int num)
	{
		Data.team = num;
		_main mainObj = _main.vars();
		teamSelectButtons[0].interactable = true;
		teamSelectButtons[1].interactable = true;
		teamSelectButtons[2].interactable = true;
		teamSelectButtons[Data.team].interactable = false;
	}
	public void firstPress()
	{
		badgesGameObject.SetActive(false);
		ConfirmCancel.SetActive(true);
	}
	public void confirm()
	{
		_main mainObj = _main.vars();
		for (int i = 0; i < mainObj.EmployeeData.Count; i++)
		{
			// Matches on both ID and UID. Clearing oneanddone before disable makes the avatar's
			// next OnEnable run the first-time setup again.
			if (mainObj.EmployeeData[i].ID == Data.ID && mainObj.EmployeeData[i].UID == Data.UID)
			{
				mainObj.EmployeeData[i].av.oneanddone = false;
				mainObj.EmployeeData[i].av.disable();
				mainObj.Locations[mainObj.EmployeeData[i].location].ChairInUse[mainObj.EmployeeData[i].chair] = false;
				mainObj.EmployeeData.RemoveAt(i);
				// Pushing i past any count ends the loop right after the removal.
				i = 10000;

			}
			ManageEmployeeHandler.me.reset();
		}
	}
	public void Cancel()
	{
		badgesGameObject.SetActive(true);
		ConfirmCancel.SetActive(false);
	}
	public void train()
	{
		// Expects the training panel at child 4 of the card's great-grandparent. The panel
		// receives this employee's data, and the card's grandparent is hidden.
		transform.parent.parent.parent.GetChild(4).gameObject.SetActive(true);
		transform.parent.parent.parent.GetChild(4).GetChild(0).gameObject.GetComponent<TrainPanelHandler>().emp = Data;
		transform.parent.parent.gameObject.SetActive(false);
	}
}
