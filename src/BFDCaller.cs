/*
 * An animator state behaviour that closes the BFDChichen_Group on the same object when its state
 * exits, caching the component lookup.
 */
using UnityEngine;

public class BFDCaller : StateMachineBehaviour
{

    private BFDChichen_Group group;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (group == null)
        {
            group = animator.GetComponent<BFDChichen_Group>();
        }
        group.DisableGroup();
    }

}
