/*
 * Toggles a confirm/cancel strip below a button. It tweens the strip's LayoutElement preferred
 * height between 0 and 55 over 0.15 seconds, ignoring time scale, and iTween calls
 * UpdateLayoutHeight at each step. The strip closes whenever the object is enabled, and its first
 * child button is interactable only while the strip is open.
 */
using UnityEngine;
using System.Collections;

public class ConfirmCancelButtonHandler : MonoBehaviour {

	public TMPro.TextMeshProUGUI MainButtonTextObj;
	public GameObject ConfirmCancelButtons;
	public GameObject[] ButtonObjs;
	public bool showing = false;

	void OnEnable()
	{
		close ();
	}
	public void FirstClick()
	{
		if (showing) {
			close ();
		} else {
			open ();
		}
	}
	public void CancelClick()
	{
		close ();
	}
	/// <summary>
	/// Does nothing, so confirming leaves the strip open.
	/// </summary>
	public void ConfirmClick()
	{
	}

	public void open()
	{
		Hashtable args = new Hashtable();
		args.Add("from",ConfirmCancelButtons.transform.gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight);
		args.Add("to", 55f);
		args.Add("time", 0.15f);
		// iTween invokes this method by name on this object, so renaming UpdateLayoutHeight stops
		// the height from changing.
		args.Add("onupdate", "UpdateLayoutHeight");
		args.Add("ignoretimescale", true);
		iTween.ValueTo(this.gameObject, args);
		showing = true;
		ConfirmCancelButtons.transform.GetChild (0).gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
	}
	public void close()
	{
		Hashtable args = new Hashtable();
		args.Add("from",ConfirmCancelButtons.transform.gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight);
		args.Add("to", 0f);
		args.Add("time", 0.15f);
		args.Add("onupdate", "UpdateLayoutHeight");
		args.Add("ignoretimescale", true);
		iTween.ValueTo(this.gameObject, args);
		ConfirmCancelButtons.transform.GetChild (0).gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		showing = false;
	}
	public void UpdateLayoutHeight(float val)
	{
		ConfirmCancelButtons.transform.gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = val;
	}

}
