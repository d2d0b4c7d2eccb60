using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The labels and button of one loan box.
/// </summary>
public class LoanBoxPointers : MonoBehaviour
{
	public TMPro.TextMeshProUGUI amount, term, remaingDue, buttonText;
	public Button button;
}
