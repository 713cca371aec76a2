/*
 * An animator state behaviour that reveals the group's exit arrow and share button when its state
 * is entered.
 */
using UnityEngine;

public class BFDSPawnArrow : StateMachineBehaviour
{

    private BFDChichen_Group group;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (group == null)
        {
            group = animator.GetComponent<BFDChichen_Group>();
        }
        group.exitArrow.gameObject.SetActive(true);
        group.shareButton.gameObject.SetActive(true);
    }

}
