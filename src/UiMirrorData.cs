/*
 * Pairs an effector type with a remaining count for one UI mirror view, which InitView creates
 * under a toggle group. Setting Count before InitView is ignored.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

[Serializable]
public class UiMirrorData
{
	public EffectorTypeEnum Type;

	private EffectorCountView _view;
	[FormerlySerializedAs("Count")] [SerializeField]
	private int _count;

	public void InitView(ToggleGroup root, bool glow)
	{
		var tr = root.InstantiateAsChild(ResourceManager.UI.UiMirror);
		_view = tr.GetComponentInChildren<EffectorCountView>().Init(this,root, glow);
		_view.InitDrag();
	}

	public int Count
	{
		get { return _count; }
		set
		{
			if (!_view) // no view yet
				return;
			
			_view.CountText = value.ToString();
			_count = value;
			// When the count reaches zero, switches on the toggle of the first other view under
			// the same grandparent whose count is above zero.
			if (value != 0) return;
			var firstAvailable = _view.Toggle.transform.parent.parent.GetComponentsInChildren<EffectorCountView>()
				.FirstOrDefault(t => t != _view && t.Data.Count > 0);
			if (firstAvailable) firstAvailable.Toggle.isOn = true;
		}
	}
}
