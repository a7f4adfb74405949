/*
 * While enabled, turns taps into world positions. The tap's click goes through a PointerToVector3
 * on this object, and its raycast position is raised again as OnPointerUp. OnEnableChanged reports
 * both transitions.
 */
using UnityEngine;
using UnityEngine.Events;

public class GroundListener : MonoBehaviour
{
    public BoolEvent OnEnableChanged = new BoolEvent();
    public Vector3Event OnPointerUp = new Vector3Event();

    private PointerToVector3 _t;
    private Tap _tap;

	protected void OnEnable()
	{
        OnEnableChanged.Invoke(true);

		var gameInput = GameCore.Instance.CurrentLevel.GameInput;
        _t = gameObject.GetOrAddComponent<PointerToVector3>();
        _t.OnInvoke.AddListener(OnPointerUp.Invoke);

        _tap = gameInput.Tap;
        _tap.OnClick.AddListener(_t.Invoke);
    }

    protected void OnDisable()
    {
        _t.OnInvoke.RemoveAllListeners();
        // Also clears listeners that other code added at runtime; listeners set in the inspector
        // stay.
        OnPointerUp.RemoveAllListeners();
        _tap.OnClick.RemoveListener(_t.Invoke);

        OnEnableChanged.Invoke(false);
    }
}
