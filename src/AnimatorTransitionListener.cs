/*
 * Fires OnEnd while the Animator's base layer is blending from StateA into StateB. An empty name
 * on either side matches any state. The names are hashed once in Awake and compared with
 * short-name hashes.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class AnimatorTransitionListener : MonoBehaviour
{
	public string StateA;
	public string StateB;
	public UnityEvent OnEnd = new UnityEvent();

	private int _hashA;
	private int _hashB;

	private bool useA;
	private bool useB;
	private Animator _animatorController;

	private void Awake()
	{
		useA = !string.IsNullOrEmpty(StateA);
		useB = !string.IsNullOrEmpty(StateB);
		
		
		_hashA = Animator.StringToHash(StateA);
		_hashB = Animator.StringToHash(StateB);
		_animatorController = GetComponent<Animator>();
	}

	public void Update()
	{
		if (!_animatorController.IsInTransition(0))
			return;

		bool ok = (!useA || (useA && _animatorController.GetCurrentAnimatorStateInfo(0).shortNameHash == _hashA));
		bool ok2 = (!useB || (useB && _animatorController.GetNextAnimatorStateInfo(0).shortNameHash == _hashB));

		if (ok && ok2)
		{
			// This runs on every frame that the match holds, not once per transition, so listeners
			// can run several times during one blend.
			OnEnd.Invoke();
		}
	}

}
