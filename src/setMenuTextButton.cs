/*
 * On each enable, sets this text to sprite 0 followed by the localized "Menu" term.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class setMenuTextButton : MonoBehaviour
{
	private void OnEnable()
	{
		this.GetComponent<TextMeshProUGUI>().text = "<sprite=0> " + LocalizationManager.GetTermTranslation("Menu");
	}
}
