/*
 * Handles one employee's training and certification, with one component on the main, train and
 * certify panels whose role is set by mainone, trainone and certifyone. Train or Certify on the
 * main panel stores the chosen stat in traintype and copies it and emp to the handler on the
 * target panel's first child. That handler shows prices, gates buttons on money each frame and
 * applies the result in ConfirmTrain or ConfirmCertify. Both confirms find the employee in the
 * shared _main list by ID and UID, charge expense category 2, mark the employee away and return to
 * panel 0.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class TrainPanelHandler : MonoBehaviour
{
	public basictextandselectbox[] trainers;

	public TextMeshProUGUI[] TrainTypes;
	public float[] TrainCost;
	public float[] TrainTime;
	/// <summary>
	/// Indexed by method: the chosen stat gains trainmods[num], each of the other three stats gains
	/// trainmodsother[num].
	/// </summary>
	public float[] trainmods = new float[] { .05f, .09f, .19f };
	public float[] trainmodsother = new float[] { .02f, .04f, .06f };
	public EmployeeData emp;
	public Button[] buttons;

	public GameObject mainpanel;
	public GameObject trainpanel;
	public GameObject certifypanel;
	public int certifytime;
	public int certifycost;
	public PanelManager pm;
	public bool trainone;
	public bool certifyone;
	public bool mainone;
	/// <summary>
	/// Minimum stats 0 to 3 for the skill path of ConfirmCertify.
	/// </summary>
	public float[] certifystatreqs = new float[] { .97f, .5f, .5f, .5f };
	/// <summary>
	/// Project completions needed per certified stat; stat 0 needs 8.
	/// </summary>
	public int[] certifyprojectres = new int[] { 8, 6, 2, 1 };
	public int traintype;
	public GameObject managepanel;
	public _main globs;

	/// <summary>
	/// certifycost becomes 75 when researchstatus[1] is set and otherwise keeps its Inspector
	/// value; labels list time and price per method, or for the one certification.
	/// </summary>
	void OnEnable()
	{
		globs = _main.vars();
		if (globs.researchstatus[1] == true)
		{
			certifycost = 75;
		}
		if (trainone)
		{
			TrainTypes[0].text = I2.Loc.LocalizationManager.GetTermTranslation("Textbook") + " - " + TrainTime[0].ToString("N0") + " " +I2.Loc.LocalizationManager.GetTermTranslation("Days") + " - $" + TrainCost[0].ToString("N0") + "K";
			TrainTypes[1].text = I2.Loc.LocalizationManager.GetTermTranslation("Online Class") + " - " + TrainTime[1].ToString("N0") + " " + I2.Loc.LocalizationManager.GetTermTranslation("Days") + " - $" + TrainCost[1].ToString("N0") + "K";
			TrainTypes[2].text = I2.Loc.LocalizationManager.GetTermTranslation("University") + " - " + TrainTime[2].ToString("N0") + " " + I2.Loc.LocalizationManager.GetTermTranslation("Days") + " - $" + TrainCost[2].ToString("N0") + "K";
		}

		if (certifyone)
		{
			TrainTypes[0].text = I2.Loc.LocalizationManager.GetTermTranslation("Attempt Certification") + " - " + certifytime.ToString("N0") + " "
				+ I2.Loc.LocalizationManager.GetTermTranslation("Days") + " - $" + certifycost.ToString("N0") + "K";
		}
	}

	/// <summary>
	/// Rechecked every frame. The money checks act on each label's parent Button. On the main
	/// panel, buttons 0-3 close once the matching stat reaches 1 and buttons 4-7 once badges 0-3
	/// are held.
	/// </summary>
	void Update()
	{
		if (trainone)
		{
			if (globs.money < TrainCost[0])
			{
			TrainTypes[0].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else
			{
			TrainTypes[0].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			}
			if (globs.money < TrainCost[1])
			{
			TrainTypes[1].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else
			{
			TrainTypes[1].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			}
			if (globs.money < TrainCost[2])
			{
			TrainTypes[2].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else
			{
			TrainTypes[2].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			}
		}
		if (certifyone)
		{
			if (globs.money < certifycost)
			{
			TrainTypes[0].transform.parent.gameObject.GetComponent<Button>().interactable = false;
			}
			else
			{
			TrainTypes[0].transform.parent.gameObject.GetComponent<Button>().interactable = true;
			}
		}
			if (mainone)
			{
				if (emp.stats[0] >= 1f)
			{
				buttons[0].interactable = false;
			}
			else
			{
				buttons[0].interactable = true;
			}
			if (emp.stats[1] >= 1f)
			{
				buttons[1].interactable = false;
			}
			else
			{
				buttons[1].interactable = true;
			}
			if (emp.stats[2] >= 1f)
			{
				buttons[2].interactable = false;
			}
			else
			{
				buttons[2].interactable = true;
			}
			if (emp.stats[3] >= 1f)
			{
				buttons[3].interactable = false;
			}
			else
			{
				buttons[3].interactable = true;
			}
			if (emp.badges[0] == true)
			{
				buttons[4].interactable = false;
			}
			else
			{
				buttons[4].interactable = true;
			}
			if (emp.badges[1] == true)
			{
				buttons[5].interactable = false;
			}
			else
			{
				buttons[5].interactable = true;
			}
			if (emp.badges[2] == true)
			{
				buttons[6].interactable = false;
			}
			else
			{
				buttons[6].interactable = true;
			}
			if (emp.badges[3] == true)
			{
				buttons[7].interactable = false;
			}
			else
			{
				buttons[7].interactable = true;
			}
		}
	}

	/// <summary>
	/// emp and traintype are copied after SetActive(true), so the child's OnEnable runs first; it
	/// reads only costs and labels.
	/// </summary>
	public void Train(int num)
	{
		traintype = num;
		trainpanel.SetActive(true);
		trainpanel.transform.GetChild(0).gameObject.GetComponent<TrainPanelHandler>().emp = emp;
		trainpanel.transform.GetChild(0).gameObject.GetComponent<TrainPanelHandler>().traintype = traintype;
		mainpanel.SetActive(false);
	}
	public void Certify(int num)
	{
		traintype = num;
		certifypanel.SetActive(true);
		print("t1 " + traintype);
		certifypanel.transform.GetChild(0).gameObject.GetComponent<TrainPanelHandler>().emp = emp;
		certifypanel.transform.GetChild(0).gameObject.GetComponent<TrainPanelHandler>().traintype = traintype;
		mainpanel.SetActive(false);
	}

	/// <summary>
	/// num picks the method and traintype the stat. Stats rise in cyclic order from traintype, each
	/// capped at 1: traintype 2 with method 1 adds .09 to stat 2 and .04 to stats 3, 0 and 1. The
	/// field is left at (traintype + 3) % 4.
	/// </summary>
	public void ConfirmTrain(int num)//stat0 = dev,  stat1 = quality, stat2 = design, stat3 = speed
	{
		int empspot = 0;
		globs.expenseothertype(TrainCost[num], 2);
		// With no ID and UID match, empspot stays 0 and the first list entry is changed.
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			if (globs.EmployeeData[i].ID == emp.ID && globs.EmployeeData[i].UID == emp.UID)
			{
				empspot = i;
				break;
			}
		}
		globs.EmployeeData[empspot].stats[traintype] = Mathf.Min((globs.EmployeeData[empspot].stats[traintype] + trainmods[num]), 1f);
		traintype = (traintype + 1) % 4;
		globs.EmployeeData[empspot].stats[traintype] = Mathf.Min((globs.EmployeeData[empspot].stats[traintype] + (trainmodsother[num])), 1f);
		traintype = (traintype + 1) % 4;
		globs.EmployeeData[empspot].stats[traintype] = Mathf.Min((globs.EmployeeData[empspot].stats[traintype] + (trainmodsother[num])), 1f);
		traintype = (traintype + 1) % 4;
		globs.EmployeeData[empspot].stats[traintype] = Mathf.Min((globs.EmployeeData[empspot].stats[traintype] + (trainmodsother[num])), 1f);
		globs.EmployeeData[empspot].training = true;
		globs.EmployeeData[empspot].isaway = true;
		globs.EmployeeData[empspot].awayuntil = Mathf.RoundToInt(globs.day + (TrainTime[num]));
		globs.EmployeeData[empspot].startaway = globs.day;
		// Any stat at 1 earns the matching badge 4 to 7.
		if (globs.EmployeeData[empspot].stats[0] >= 1f)
		{
			globs.EmployeeData[empspot].badges[4] = true;
		}
		if (globs.EmployeeData[empspot].stats[1] >= 1f)
		{
			globs.EmployeeData[empspot].badges[5] = true;
		}
		if (globs.EmployeeData[empspot].stats[2] >= 1f)
		{
			globs.EmployeeData[empspot].badges[6] = true;
		}
		if (globs.EmployeeData[empspot].stats[3] >= 1f)
		{
			globs.EmployeeData[empspot].badges[7] = true;
		}
		pm.GoToPanel(0);
		trainpanel.SetActive(false);
	}
	/// <summary>
	/// Passes on a 33-in-100 roll, or else only if all four stats meet certifystatreqs and
	/// projectcompletions[num] meets certifyprojectres[num]. A failed attempt still costs money and
	/// days but sets no badge.
	/// </summary>
	public void ConfirmCertify(int num)//stat0 = dev,  stat1 = quality, stat2 = design, stat3 = speed
	{
		print("t2 " + traintype);
		// The num argument is replaced by the stat chosen in Certify; the time away is certifytime.
		num = traintype;
		globs.expenseothertype(certifycost, 2);
		int empspot = 0;
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			if (globs.EmployeeData[i].ID == emp.ID && globs.EmployeeData[i].UID == emp.UID)
			{
				empspot = i;
				break;
			}
		}
		globs.EmployeeData[empspot].isaway = true;
		globs.EmployeeData[empspot].awayuntil = globs.day + certifytime;
		globs.EmployeeData[empspot].certifiying = true;
		globs.EmployeeData[empspot].startaway = globs.day;
		print("cert num is " + num);
		if (Random.Range(0, 100) < 33)
		{
			globs.EmployeeData[empspot].certifiedcomplete = true;
			globs.EmployeeData[empspot].badges[num] = true;
		}
		else if (globs.EmployeeData[empspot].stats[0] >= certifystatreqs[0] && globs.EmployeeData[empspot].stats[1] >= certifystatreqs[1] && globs.EmployeeData[empspot].stats[2] >= certifystatreqs[2] && globs.EmployeeData[empspot].stats[3] >= certifystatreqs[3] &&
			globs.EmployeeData[empspot].projectcompletions[num] >= certifyprojectres[num])
		{
			globs.EmployeeData[empspot].certifiedcomplete = true;
			globs.EmployeeData[empspot].badges[num] = true;
		}
		if (globs.EmployeeData[empspot].stats[0] >= 1f)
		{
			globs.EmployeeData[empspot].badges[4] = true;
		}
		if (globs.EmployeeData[empspot].stats[1] >= 1f)
		{
			globs.EmployeeData[empspot].badges[5] = true;
		}
		if (globs.EmployeeData[empspot].stats[2] >= 1f)
		{
			globs.EmployeeData[empspot].badges[6] = true;
		}
		if (globs.EmployeeData[empspot].stats[3] >= 1f)
		{
			globs.EmployeeData[empspot].badges[7] = true;
		}
		pm.GoToPanel(0);
		certifypanel.SetActive(false);
	}
}
