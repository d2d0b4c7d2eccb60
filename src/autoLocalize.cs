/*
 * On enable, sets its text to the translation of "tutorial" plus its grandparent's name.
 */
using UnityEngine;

public class autoLocalize : MonoBehaviour {
	
	void OnEnable()
	{
		this.GetComponent<TMPro.TextMeshProUGUI> ().text = I2.Loc.LocalizationManager.GetTermTranslation ("tutorial"+ this.transform.parent.parent.name);
	}
}
