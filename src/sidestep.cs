/*
 * Animator state behaviour that moves the animated object's parent over 1.1 seconds when the state
 * is entered. Without mirror, it shifts the parent by -0.8 on local x. With mirror, it moves the
 * parent linearly to chairposglobal in world space.
 */
using UnityEngine;

public class sidestep : StateMachineBehaviour
{
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Vector3 targetPosition = new Vector3(animator.gameObject.transform.parent.localPosition.x + 0.8f, animator.gameObject.transform.parent.localPosition.y, animator.gameObject.transform.parent.localPosition.z);
		if (this.mirror)
		{
			// The mirrored path needs an EmployeeAvatarHandler on the parent.
			targetPosition = animator.gameObject.transform.parent.gameObject.GetComponent<EmployeeAvatarHandler>().chairposglobal;
			iTween.MoveTo(animator.gameObject.transform.parent.gameObject, iTween.Hash("position", targetPosition, "time", 1.1f, "easetype", "linear", "islocal", false));
		}
		else
		{
			iTween.MoveAdd(animator.gameObject.transform.parent.gameObject, iTween.Hash("x", -0.8f, "time", 1.1f, "space", "local"));
		}
	}

	public bool mirror;
}
