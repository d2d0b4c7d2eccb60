/*
 * Shows, for each of three teams, the project it is working on and up to the first two projects in
 * its queue. Each team has three buttons, labelled through the text on each button's first child.
 * Reset and OnEnable run the same steps: call ProjectManager.me.checker, set the header, then for
 * each team hide all three buttons and turn on those that have data. ViewProject maps a button
 * index from 0 to 8 to a team and slot, passes the chosen Project to the
 * AboutProjectTemplateHandler under AboutProjPanel, and swaps that panel in for this one.
 */
using TMPro;
using UnityEngine;
using I2.Loc;

public class ManageProjectPanelHandler : MonoBehaviour {

	/// <summary>
	/// Holds one entry per team, in order, and Reset reads indices 0 to 2. Each holder's
	/// projectButtons needs at least three entries: slot 0 for the current project, slots 1 and 2
	/// for the queue.
	/// </summary>
	public TeamButtonHolder[] Teams;
	public TextMeshProUGUI Header;
	public AboutProjectTemplateHandler AboutProj;
	public GameObject AboutProjPanel;

	public void Reset(){
		ProjectManager.me.checker ();

		Header.text = LocalizationManager.GetTermTranslation("Manage Projects");

		Project[] q;
		int i = 0;
		// The queue is copied to an array so that its first two entries can be read by index.
		q = ProjectManager.me.team1Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);
		// The current-project button depends only on teamWorking, not on the queue. teamWorking[0]
		// pairs with teamProjects[0].
		if (ProjectManager.me.teamWorking [0]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [0].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}

		// i moves to the next team holder. This team uses teamWorking[1], teamProjects[1] and
		// team2Queue.
		i++;
		q = ProjectManager.me.team2Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);

		if (ProjectManager.me.teamWorking [1]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [1].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}

		// The third team uses index 2 in Teams, teamWorking and teamProjects, with team3Queue.
		i++;
		q = ProjectManager.me.team3Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);
		if (ProjectManager.me.teamWorking [2]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [2].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}
	}

	/// <summary>
	/// Repeats Reset's steps so the panel is refilled every time it is shown. The two bodies are
	/// identical, so a change to one needs the same change in the other.
	/// </summary>
	void OnEnable()
	{
		ProjectManager.me.checker ();

		Header.text = LocalizationManager.GetTermTranslation("Manage Projects");

		Project[] q;
		int i = 0;
		q = ProjectManager.me.team1Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);
		if (ProjectManager.me.teamWorking [0]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [0].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}

		i++;
		q = ProjectManager.me.team2Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);

		if (ProjectManager.me.teamWorking [1]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [1].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}

		i++;
		q = ProjectManager.me.team3Queue.ToArray ();
		//primary
		Teams [i].projectButtons [0].SetActive (false);
		Teams [i].projectButtons [1].SetActive (false);
		Teams [i].projectButtons [2].SetActive (false);
		if (ProjectManager.me.teamWorking [2]) {
			Teams [i].projectButtons [0].SetActive (true);
			Teams [i].projectButtons [0].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = ProjectManager.me.teamProjects [2].name;
		}

		//queue
		if (q.Length >= 1) {
			Teams [i].projectButtons [1].SetActive (true);
			Teams [i].projectButtons [1].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [0].name;
		}
		if (q.Length >= 2) {
			Teams [i].projectButtons [2].SetActive (true);
			Teams [i].projectButtons [2].gameObject.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ().text = q [1].name;
		}
	}

	void OnDisable()
	{
		
	}
		

	//index for project is 0-8
	public void ViewProject(int projnum)
	{
		// For projnum outside 0 to 8 no case matches, so this fresh Project is passed on and
		// isnotprimary keeps its previous value.
		Project p = new Project ();
		Project[] queue1 = ProjectManager.me.team1Queue.ToArray ();
		Project[] queue2 = ProjectManager.me.team2Queue.ToArray ();
		Project[] queue3 = ProjectManager.me.team3Queue.ToArray ();
		print (projnum);
		// The index is team*3 + slot, with teams counted from 0. Slot 0 is the current project and
		// slots 1 and 2 are the queue. For example, 5 = 1*3 + 2 is the second team's second queued
		// project (queue2[1]).
		switch (projnum) {
		// Current-project slots (0, 3 and 6) set isnotprimary to false.
		case 0: 
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = false;
			p = ProjectManager.me.teamProjects [0];
			break;
		case 1: 
			// If the queue is now shorter than this slot needs, Reset redraws the buttons and the
			// method returns without opening the about panel.
			if (queue1.Length >= 1) {
				p = queue1 [0];
			} else {
				Reset ();
				return;
			}
			// Queued slots set isnotprimary to true.
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		case 2: 
			if (queue1.Length >= 2) {
				p = queue1 [1];
			} else {
				Reset ();
				return;
			}
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		case 3: 
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = false;
			p = ProjectManager.me.teamProjects [1];
			break;
		case 4: 
			if (queue2.Length >= 1) {
				p = queue2 [0];
			} else {
				Reset ();
				return;
			}
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		case 5: 
			if (queue2.Length >= 2) {
				p = queue2 [1];
			} else {
				Reset ();
				return;
			}
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		case 6: 
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = false;
			p = ProjectManager.me.teamProjects [2];
			break;
		case 7: 
			if (queue3.Length >= 1) {
				p = queue3 [0];
			} else {
				Reset ();
				return;
			}
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		case 8: 
			if (queue3.Length >= 2) {
				p = queue3 [1];
			} else {
				Reset ();
				return;
			}
			AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().isnotprimary = true;
			break;
		}

		// The handler is found by path: the first child of AboutProjPanel, then that child's
		// second child. The project is assigned after the switch has set isnotprimary.
		AboutProjPanel.transform.GetChild (0).GetChild (1).GetComponent<AboutProjectTemplateHandler> ().TheProject = p;

		// The about panel is shown and this panel hidden, so OnEnable refills this panel when it
		// is shown again.
		AboutProjPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void ViewTeam(int teamnum)
	{
	}
}
