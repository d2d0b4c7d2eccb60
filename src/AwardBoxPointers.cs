/*
 * Holds one award box's picture and text slots, which AwardsPanelHandler fills in.
 */
using UnityEngine;

public class AwardBoxPointers : MonoBehaviour {

	public UnityEngine.UI.Image pic;
	public TMPro.TextMeshProUGUI[] textobj;
}
