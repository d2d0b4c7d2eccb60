/*
 * On Start and on every enable, moves the ScrollRect on this object to its top-right corner. A
 * normalized position of 1 on both axes means right and top.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class scrollrectresettest : MonoBehaviour
{
	private void Start()
	{
		gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = 1f;
		gameObject.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	private void OnEnable()
	{
		gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = 1f;
		gameObject.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	private void Update()
	{
	}
}
