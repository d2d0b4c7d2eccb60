/*
 * Button handler that swaps panels. Start finds the containing panel two levels up, or three with
 * extraparent. OnClick shows the target panel, resets the container's scroll to bottom-left unless
 * ReturnToCurrentScrollLocation is set, then hides the container.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SelectChangePanelHandler : MonoBehaviour
{
	private void Start()
	{
		this.MyParentPanel = this.gameObject.transform.parent.parent.gameObject;
		if (this.extraparent)
		{
			this.MyParentPanel = this.gameObject.transform.parent.parent.parent.gameObject;
		}
	}

	public void OnClick()
	{
		this.PanelToSwitchTo.SetActive(true);
		if (!this.ReturnToCurrentScrollLocation)
		{
			// The container panel needs a ScrollRect, or this line throws.
			this.MyParentPanel.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0f, 0f);
		}
		this.MyParentPanel.SetActive(false);
	}

	public static Vector2 ReturnVector2;

	public TextMeshProUGUI ButtonTextObj;

	public TextMeshProUGUI DescriptionTextObj;

	public GameObject PanelToSwitchTo;

	private GameObject MyParentPanel;

	public bool extraparent;

	public bool ReturnToCurrentScrollLocation = true;
}
