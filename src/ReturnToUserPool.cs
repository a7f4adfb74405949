using UnityEngine;

public class ReturnToUserPool : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // On exit, every poolable under the animator's parent is returned, inactive ones included.
        var comps = animator.transform.parent.GetComponentsInChildren<IUserPoolable>(true);
        foreach (var c in comps)
            c.ReturnToPool();
    }
}
