/*
 * When clicked, hides this object's grandparent, which closes its window.
 */
using UnityEngine;

public class CloseWindow : MonoBehaviour {

	public void OnClick(){
		this.gameObject.transform.parent.parent.gameObject.SetActive (false);
	}
}
