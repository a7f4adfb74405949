using UnityEngine;

/// <summary>
/// Forwards each state callback together with the animator's GameObject. OnStateUpdate fires every
/// frame while the state is active. All three events must be assigned, or the invoke fails.
/// </summary>
public class AnimEvents : StateMachineBehaviour
{
    public GameObjectEvent StateEnter;
    public GameObjectEvent StateExit;
    public GameObjectEvent StateUpdate;

    //OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateExit.Invoke(animator.gameObject);
    }

    //OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateUpdate.Invoke(animator.gameObject);
    }

    //OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateEnter.Invoke(animator.gameObject);
    }
}
