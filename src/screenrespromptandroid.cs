/*
 * Component with an empty OnEnable; enabling it has no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class screenrespromptandroid : MonoBehaviour
{
	private void OnEnable()
	{
	}
}
