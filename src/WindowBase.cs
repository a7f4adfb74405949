using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class WindowBase : MonoBehaviour
{
	public UnityEvent OnClose = new UnityEvent();
	private WindowBase _parent;

	public bool Active
	{
		get { return gameObject.activeInHierarchy; }
	}

	public enum ShowOptions
	{
		Stacked,
		CloseOthers,
		HideOthers,
	}

	public static WindowBase Current;

	public void ShowHideOthers()
	{
		Show(ShowOptions.HideOthers);
	}

	/// <summary>
	/// Current is set before the switch, so Stacked sees the window that was shown before this one.
	/// </summary>
	public void Show(ShowOptions showOpts = ShowOptions.Stacked, Action onShow = null)
	{
		gameObject.SetActive(true);
		// Listed once, so a window shown again is not among the others it hides or closes.
		_allOpened.Remove(this);
		// Unhooked from an earlier parent, so only the window it is stacked on now closes it.
		if (_parent) _parent.OnClose.RemoveListener(Close);

		var previous = Current;
		Current = this;

		switch (showOpts)
		{
			case ShowOptions.Stacked:
				_parent = previous;
				// A stacked window closes along with its parent, through the parent's OnClose.
				if (_parent && _parent != this)
				{
					_parent.OnClose.AddListener(Close);
				}
				Current = this;
				break;
			case ShowOptions.CloseOthers:
				// Closes every other open window, the newest first, so a window that hid others shows
				// them again before they close.
				foreach (var a in Enumerable.Reverse(_allOpened).ToList())
				{
					if (a && _allOpened.Contains(a))
					{
						a.Close();
					}
				}
				break;
			case ShowOptions.HideOthers:
				// The hidden windows stay in _allOpened, and they are shown again when this window
				// closes.
				_hiddenByMe = new List<WindowBase>();
				foreach (var o in _allOpened)
				{
					o.gameObject.SetActive(false);
					_hiddenByMe.Add(o);
				}
				// Runs once: it removes itself, so shows do not pile up restore listeners.
				UnityAction restore = null;
				restore = () =>
				{
					foreach (var o in _hiddenByMe)
					{
						o.gameObject.SetActive(true);
					}
					OnClose.RemoveListener(restore);
				};
				OnClose.AddListener(restore);
				break;
			default:
				throw new ArgumentOutOfRangeException("showOpts", showOpts, null);
		}
		_allOpened.Add(this);
		if (onShow != null)
		{
			onShow();
		}
	}

	public void Close()
	{
		// Removes this window before OnClose runs, so cascaded closes do not find it still listed.
		_allOpened.Remove(this);
		// Unhooked from its parent first, so two windows that closed each other stop there.
		if (_parent) _parent.OnClose.RemoveListener(Close);
		OnClose.Invoke();
		gameObject.SetActive(false);
		if (Current == this) Current = null;
	}

	private static List<WindowBase> _allOpened = new List<WindowBase>();
	private List<WindowBase> _hiddenByMe;
}
