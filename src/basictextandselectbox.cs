/*
 * Holds a label, a button and its text. Train and Certify accept a number but do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class basictextandselectbox: MonoBehaviour
{
	public TMPro.TextMeshProUGUI Text;
	public Button Button;
	public TMPro.TextMeshProUGUI ButtonText;
	
	public void Train(int num)
	{
	}
	public void Certify(int num)
	{
	}
}
