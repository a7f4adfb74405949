/*
 * Only the most recently enabled instance reacts to the Escape key. Enabling pauses the previous
 * holder and remembers it in _prev; disabling resumes it and restores it as Current. ConfirmQuit
 * creates one quit window from the UI resources unless one already exists.
 */
using UnityEngine;
using UnityEngine.Events;

public class AndroidBackButtonCallback : MonoBehaviour
{
	private AndroidBackButtonCallback _prev;
    public static AndroidBackButtonCallback Current;

	public UnityEvent OnBack = new UnityEvent();
	public bool Paused;
	private QuitWindow _child;

	private void OnEnable()
	{
	    if (Current && Current != this)
	    {
	        Current.Paused = true;
	    }

		_prev = Current;
		Current = this;
	}

	private void OnDisable()
	{
		if (_prev)
		{
			_prev.Paused = false;
		}

		Current = _prev;
	}

	private void Update()
	{
		if (Paused)
			return;
		if (Input.GetKeyDown(KeyCode.Escape))
			OnBack.Invoke();
	}

    public void ConfirmQuit()
    {
        if (!_child)
        {
            _child = Instantiate(ResourceManager.UI.QuitWindow);
        }
    }
}
