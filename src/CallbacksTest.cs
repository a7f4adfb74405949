/*
 * Logs the full stack trace from every state machine callback it overrides, then calls the base
 * method so the default behaviour still runs. It covers two overload sets, a plain one and one
 * that also receives the AnimatorControllerPlayable. The log therefore shows which set the engine
 * calls and in what order the enter, update, move, IK and exit events arrive for an Animator
 * state.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;

public class CallbacksTest : StateMachineBehaviour
{
	public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// ExtractStackTrace returns the managed call chain as a string, so each log line shows the
		// path by which the engine reached this callback.
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateEnter(animator, stateInfo, layerIndex);
	}

	public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateUpdate(animator, stateInfo, layerIndex);
	}

	public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateExit(animator, stateInfo, layerIndex);
	}

	public override void OnStateMove( Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMove(animator, stateInfo, layerIndex);
	}

	/// <summary>
	/// IK callbacks are raised only on layers that have IK Pass enabled in the Animator controller.
	/// </summary>
	public override void OnStateIK( Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateIK(animator, stateInfo, layerIndex);
	}

	/// <summary>
	/// Sub-state-machine callbacks receive a path hash instead of state info and a layer index.
	/// </summary>
	public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMachineEnter(animator, stateMachinePathHash);
	}

	public override void OnStateMachineExit( Animator animator, int stateMachinePathHash) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMachineExit(animator, stateMachinePathHash);
	}

	/// <summary>
	/// Same events as the overloads above, with the controller playable also passed in; logging
	/// here as well shows whether this variant is the one raised.
	/// </summary>
	public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateEnter(animator, stateInfo, layerIndex, controller);
	}

	public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateUpdate(animator, stateInfo, layerIndex, controller);
	}

	public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateExit(animator, stateInfo, layerIndex, controller);
	}

	public override void OnStateMove( Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMove(animator, stateInfo, layerIndex, controller);
	}

	public override void OnStateIK( Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateIK(animator, stateInfo, layerIndex, controller);
	}

	public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMachineEnter(animator, stateMachinePathHash, controller);
	}

	public override void OnStateMachineExit( Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller) {
		Debug.Log(StackTraceUtility.ExtractStackTrace());
		base.OnStateMachineExit(animator, stateMachinePathHash, controller);
	}
}
