using UnityEngine;

public class RayStarterSet : StateMachineBehaviour
{
    public bool Value;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The animator needs a parent. Inactive children are searched too, and only the first
        // RayStarter found is set.
        var comp = animator.transform.parent.GetComponentInChildren<RayStarter>(true);
        comp.On = Value;
    }
}
