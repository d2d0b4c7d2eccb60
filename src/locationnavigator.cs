/*
 * Lets the player step through the game's locations with arrow buttons and buy the one on screen.
 * Each accepted step records lastlocation, moves currentlocation with wrap-around and calls
 * reload. reload fills in the name and purchase UI, switches the active building through
 * disablestuff, and moves the main camera to that location's position and size. A 0.8 s cooldown
 * ignores arrow presses in between, and the static curloc mirrors currentlocation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using I2.Loc;

public class locationnavigator : MonoBehaviour {

	public TextMeshProUGUI locationtext;
	public _main globs;

	/// <summary>
	/// Used only by Start. reload takes names from globs.Locations instead.
	/// </summary>
	private string[] locnames = new string[] { "Minneapolis, MN", "Denver, CO", "Austin, TX", "New York City, NY", "Los Angeles, CA", "San Francisco, CA", "Bellevue, WA" };
	public int currentlocation;

	public Button purchasebtn;
	public TextMeshProUGUI purchasebtntext;
	public TextMeshProUGUI costtext;
	public GameObject purchaseobject;
	public buildingReferences br;
	/// <summary>
	/// Static copy of currentlocation, updated after every arrow press, including ones ignored
	/// during the cooldown.
	/// </summary>
	public static int curloc;
	/// <summary>
	/// Location shown before the latest move. disablestuff saves values for employees whose
	/// location matches it.
	/// </summary>
	public int lastlocation;
	/// <summary>
	/// purchase's own reload calls disablestuff, which clears this flag, and purchase then sets it.
	/// It therefore stays true from a purchase until the next reload.
	/// </summary>
	public static bool justboughtsomething;
    /// <summary>
    /// True from an accepted arrow press until cool finishes 0.8 s later.
    /// </summary>
    public bool cooldown = false;

	public static locationnavigator me = null;


	void OnEnable()
	{
		// Expects buildingReferences on the grandparent object.
		br = transform.parent.parent.gameObject.GetComponent<buildingReferences> ();
		me = this;
		// Every enable returns to location 0 and redraws it.
		currentlocation = 0;
		reload ();
		//positionretrieval
		curloc = currentlocation;
	}


	public void disablestuff(int turnon)
	{
		// Employees at the location being left save their values before its building is hidden.
		for (int j = 0; j < globs.EmployeeData.Count; j++) {
			if (globs.EmployeeData [j].location == lastlocation) {
				globs.EmployeeData [j].av.savevals ();
			}
		}

		for (int i = 0; i < br.buildings.Length; i++) {
			if (br.buildings [i].activeSelf) {
				br.buildings [i].SetActive (false);
			}
		}
		// turnon is used as a building index, so br.buildings must line up with globs.Locations.
		br.buildings [turnon].SetActive (true);

		EmployeeWorkManager ewm = ProjectManager.me.gameObject.GetComponent<EmployeeWorkManager> ();
		// Every avatar in ewm.avs gets locationactivated after the switch, not only those at the
		// new location.
		for (int i = 0; i < ewm.avs.Length; i++) {
			ewm.avs [i].locationactivated ();
		}

		justboughtsomething = false;
	}

	public void reload()
	{
		//set name
		globs = _main.vars ();
		locationtext.text = globs.Locations [currentlocation].name;
		// Unowned locations show the rent as the price, formatted N2, so 12.5 shows as "$12.50K".
		// The button is disabled while money is below the rent.
		if (!globs.Locations [currentlocation].owned) {
			purchaseobject.SetActive (true);
			costtext.text = "$" + globs.Locations [currentlocation].rent.ToString ("N2") + "K";
			if (globs.money < globs.Locations [currentlocation].rent) {
				purchasebtn.interactable = false;
				purchasebtntext.text = LocalizationManager.GetTermTranslation("Not Enough Money");
			} else {
				purchasebtntext.text = LocalizationManager.GetTermTranslation("Purchase"); 
				purchasebtn.interactable = true;
			}
		} else {
			purchaseobject.SetActive (false);
		}

		//turn off prev active/turn on current active
		disablestuff(currentlocation);

		//camerapos
		maincam.me.transform.localPosition = globs.Locations [currentlocation].camerapos;
		// Depends on maincam.me having been set by an enabled maincam. Both the position and the
		// orthographic size come from the location record.
		maincam.me.orthographicSize = globs.Locations [currentlocation].camerafov;
	}


	void Start () {
		//set name and location based on data
		globs = _main.vars ();
		if (currentlocation < 0) {
			currentlocation = 0;
		}
		// This text comes from locnames by index, and reload later replaces it with the name from
		// globs.Locations.
		locationtext.text = locnames [currentlocation];

		//positionretrieval
		curloc = currentlocation;
	}

	public IEnumerator cool()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.8f));
        cooldown = false;
    }

	public void rightarrow() {

        if (!cooldown)
        {
            lastlocation = currentlocation;
            // Wraps to 0 past the last location. For example, with 7 locations, index 6 goes to 0.
            currentlocation = (currentlocation + 1) % globs.Locations.Count;
            reload();
            cooldown = true;
            StartCoroutine(cool());
        }

        curloc = currentlocation;
	}

	public void leftarrow() {
        if (!cooldown)
        {
            lastlocation = currentlocation;
            //change
            if (currentlocation == 0)
            {
                // From 0 it wraps to the last index, Count - 1.
                currentlocation = globs.Locations.Count - 1;
            }
            else
            {
                currentlocation = currentlocation - 1;
            }
            reload();
            cooldown = true;
            StartCoroutine(cool());
        }
        curloc = currentlocation;
	}

	public void purchase()
	{
		globs = _main.vars();
		// Buying needs money of at least the rent and an unowned location. The rent is charged
		// once as a type-3 expense.
		if (globs.money >= globs.Locations [currentlocation].rent && globs.Locations [currentlocation].owned == false) {
			globs.expenseothertype (globs.Locations [currentlocation].rent, 3);
			globs.Locations [currentlocation].owned = true;
			_OnlineHandler.logAchievement (AchievementType.MOVE_LOCATION);
		}
		// reload runs even when nothing was bought, so the purchase UI reflects the current money.
		reload();
		justboughtsomething = true;
	}
}
