/*
 * On entering this animator state, iTween adds 178 degrees about y to the animator object's parent
 * over 2.1 seconds.
 */
using UnityEngine;

public class rotate : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        iTween.RotateAdd(animator.gameObject.transform.parent.gameObject, iTween.Hash("y", 178, "time", 2.1f));
    }
}
