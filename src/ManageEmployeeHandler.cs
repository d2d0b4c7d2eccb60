/*
 * Fills a scrolling list with employee rows, ten per page, showing either every employee or only
 * one team's members. reset reads the shared game state from _main.vars and writes the monthly
 * salary total and the header. It shows page buttons according to the count and reuses pooled row
 * objects, creating new ones from template only when a page needs more rows than the pool holds.
 * changepage and SwitchTeamView set pagenum or showteam and then call reset, and OnEnable starts
 * again at page 0. After each rebuild, resetvert is invoked shortly afterwards to scroll the list
 * back to the top.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;

public class ManageEmployeeHandler : MonoBehaviour {

	public GameObject template;
	/// <summary>
	/// Pool of row objects. It only grows, and rows beyond the current page are deactivated rather
	/// than destroyed.
	/// </summary>
	public List<GameObject> Objs = new List<GameObject>();
	public _main globs;
	/// <summary>
	/// Static handle set to whichever instance was enabled last.
	/// </summary>
	public static ManageEmployeeHandler me;
	public bool once;
	public TextMeshProUGUI header;
	/// <summary>
	/// When true, reset lists only employees whose team equals showteam instead of everyone.
	/// </summary>
	public bool seconday;
	public List<EmployeeData> teamEmpData = new List<EmployeeData>();
	/// <summary>
	/// Team number compared against EmployeeData.team. The header shows it plus one.
	/// </summary>
	public int showteam;
	/// <summary>
	/// Zero-based page. Page p covers entries p*10 to p*10+9.
	/// </summary>
	public int pagenum;
	/// <summary>
	/// Page buttons indexed by page number. reset turns on at most five of them, and the fifth
	/// appears once the count exceeds 40.
	/// </summary>
	public GameObject[] numberbuttons;
	public TextMeshProUGUI total;

	/// <summary>
	/// Called with a zero-based page index and rebuilds the list at once.
	/// </summary>
	public void changepage(int num)
	{
		pagenum = num;
		reset ();
	}

	void OnEnable()
	{
		me = this;
		globs = _main.vars ();
		// Every time the panel is shown it starts again at the first page.
		pagenum = 0;
		reset ();	
	}

	public void reset()
	{
		// Re-fetches the shared state on every rebuild rather than relying on the copy taken in
		// OnEnable.
		globs = _main.vars ();

		//total
		if (total != null) {
			// With no employees the total label keeps its previous text. Otherwise salaries are
			// summed and formatted N0 with a K suffix, so salaries of 12 and 30 give "$42K".
			if (globs.EmployeeData.Count != 0) {
				float totalsal = 0;
				for (int i = 0; i < globs.EmployeeData.Count; i++) {
					totalsal += globs.EmployeeData [i].salary;
				}
				total.text = LocalizationManager.GetTermTranslation("Monthly Total") + ": $" + totalsal.ToString ("N0") + "K";
			}
		}

		if (!seconday) { //primary normal view
			// Rows on this page are the entries left after earlier pages, capped at 10. For
			// example, 23 employees on page 2 gives min(10, 23 - 20) = 3.
			int amt = Mathf.Min (10, globs.EmployeeData.Count - (pagenum * 10));

			//if page buttons need to be enabled/disabled still
			for (int i = 0; i < numberbuttons.Length; i++) {
				// Every page button is made interactable, and then the current page's button is
				// disabled to mark it as selected.
				numberbuttons [i].GetComponent<Button> ().interactable = true;
			}
			numberbuttons [pagenum].GetComponent<Button> ().interactable = false;

			//disable all
			for (int i = 0; i < numberbuttons.Length; i++) {
				// All buttons are hidden first, so only those needed for the current count are
				// switched back on below.
				numberbuttons [i].SetActive (false);
			}


			// Page buttons appear only when there is more than one page. With ten or fewer
			// employees the buttons' parent row is hidden. Each further ten adds one button, so 25
			// employees shows buttons 0 to 2.
			if (globs.EmployeeData.Count > 10) {
				numberbuttons [0].transform.parent.gameObject.SetActive (true);
				numberbuttons [0].SetActive (true);
				numberbuttons [1].SetActive (true);
			} else {
				numberbuttons [0].transform.parent.gameObject.SetActive (false);
			}

			if (globs.EmployeeData.Count > 20) {
				numberbuttons [2].SetActive (true);
			}

			if (globs.EmployeeData.Count > 30) {
				numberbuttons [3].SetActive (true);
			}

			if (globs.EmployeeData.Count > 40) {
				numberbuttons [4].SetActive (true);
			}

			// The pool grows until it holds at least amt rows. localScale is reset to 1 because
			// assigning transform.parent keeps the object's world scale.
			while (amt > Objs.Count) {
				GameObject o = Instantiate (template);
				o.transform.parent = this.transform;
				o.transform.localScale = new Vector3 (1f, 1f, 1f);
				Objs.Add (o);
			}
			
			int c = 0;
			// Row i shows entry pagenum*10 + i. For example, page 1, row 3 shows entry 13.
			for (int i = 0; i < amt; i++) {
				//pagenum * 10 + i

				Objs [i].GetComponent<EmployeeGeneralTemplateHandler> ().Data = globs.EmployeeData [i + pagenum * 10];
				Objs [i].GetComponent<EmployeeGeneralTemplateHandler> ().Setup ();
				Objs [i].SetActive (true);
				c++;
			}

			// Rows past amt are left over from a longer page and are hidden.
			for (c = amt; c < Objs.Count; c++) {
				Objs [c].SetActive (false);
			}

			//set header
			header.text = LocalizationManager.GetTermTranslation("Manage Employees");
			// The count suffix is added only when there is more than one employee.
			if (globs.EmployeeData.Count > 1) {
				header.text = header.text + " - " + globs.EmployeeData.Count.ToString () + " " + LocalizationManager.GetTermTranslation("Employees");
			}


			// Invoke runs resetvert 0.01 s later rather than immediately, after this call's row
			// changes.
			Invoke("resetvert",.01f);

		} else { //team view
			// The team view rebuilds its filtered list on each call and keeps the employees in
			// their original order.
			teamEmpData = new List<EmployeeData> ();

			for (int i = 0; i < globs.EmployeeData.Count; i++) {
				if (globs.EmployeeData[i].team == showteam) {
					teamEmpData.Add (globs.EmployeeData [i]);
				}
			}

			// Paging here counts only team members, so amt and the button thresholds below use
			// teamEmpData.Count. Unlike the primary view, this path leaves the buttons'
			// interactable state unchanged.
			int amt = Mathf.Min (10, teamEmpData.Count - (pagenum * 10));

			for (int i = 0; i < numberbuttons.Length; i++) {
				numberbuttons [i].SetActive (false);
			}

			if (teamEmpData.Count > 10) {
				numberbuttons [0].transform.parent.gameObject.SetActive (true);
				numberbuttons [0].SetActive (true);
				numberbuttons [1].SetActive (true);
			} else {
				numberbuttons [0].transform.parent.gameObject.SetActive (false);
			}

			if (teamEmpData.Count > 20) {
				numberbuttons [2].SetActive (true);
			}

			if (teamEmpData.Count > 30) {
				numberbuttons [3].SetActive (true);
			}

			if (teamEmpData.Count > 40) {
				numberbuttons [4].SetActive (true);
			}

			while (amt > Objs.Count) {
				GameObject o = Instantiate (template);
				o.transform.parent = this.transform;
				o.transform.localScale = new Vector3 (1f, 1f, 1f);
				Objs.Add (o);
			}

			int c = 0;
			for (int i = 0; i < amt; i++) {
				//pagenum * 10 + i
				Objs [i].GetComponent<EmployeeGeneralTemplateHandler> ().Data = teamEmpData [i + pagenum * 10];
				Objs [i].GetComponent<EmployeeGeneralTemplateHandler> ().Setup ();
				Objs [i].SetActive (true);
				c++;
			}

			for (c = amt; c < Objs.Count; c++) {
				Objs [c].SetActive (false);
			}

			//set header
			header.text = LocalizationManager.GetTermTranslation("Manage Employees");
			// The number in the header is the count of all employees. The team label is looked up
			// as the term "Team N", where N = showteam + 1.
			if (globs.EmployeeData.Count > 1) {
				header.text = header.text + " - " + globs.EmployeeData.Count.ToString () + "  - " + LocalizationManager.GetTermTranslation("Team " + (showteam+1).ToString()) + " - " + LocalizationManager.GetTermTranslation("Employees");
			}

			Invoke("resetvert",.01f);
		}
	}

	public void resetvert()
	{
		// Expects a ScrollRect on the parent object. A normalized position of 1 is the top of the
		// content.
		transform.parent.gameObject.GetComponent<ScrollRect> ().verticalNormalizedPosition = 1f;
	}


	/// <summary>
	/// Choosing a team always returns to the first page, because the old page number may not exist
	/// for the new team's count.
	/// </summary>
	public void SwitchTeamView(int num)
	{
		pagenum = 0;
		showteam = num;
		reset ();
	}
}
