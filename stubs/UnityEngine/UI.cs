// Stand-in for Unity UI (not rebuilt): buttons, toggles and their groups, images and texts (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;

        internal bool IsActive() { return this && enabled && gameObject.activeInHierarchy; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return _onClick; } }

        /// <summary>
        /// eventData is ignored, so any pointer button clicks the button, whereas Unity's Button
        /// reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) _onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool _isOn;
        [SerializeField] ToggleGroup _group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Turning one on turns the rest of its group off; the group's last one stays on (Unity's
        // allowSwitchOff is false by default); onValueChanged only on a change.
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (!_isOn && _group != null && IsActive() && !_group.AnyTogglesOn()) { _isOn = true; return; }
                if (_isOn && _group != null && IsActive()) _group.NotifyToggleOn(this);
                onValueChanged.Invoke(_isOn);
            }
        }

        public ToggleGroup group
        {
            set { SetGroup(value, true); }
        }

        void SetGroup(ToggleGroup g, bool setMember)
        {
            var old = _group;
            if (_group != null) _group.UnregisterToggle(this);
            if (setMember) _group = g;
            if (g != null && IsActive())
            {
                g.RegisterToggle(this);
                if (g != old && _isOn) g.NotifyToggleOn(this);
            }
        }

        void OnEnable() { SetGroup(_group, false); }
        void OnDisable() { SetGroup(null, false); }

        /// <summary>
        /// eventData is ignored, so any pointer button flips the toggle, whereas Unity's Toggle
        /// reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        readonly List<Toggle> _toggles = new List<Toggle>();

        IEnumerable<Toggle> Living() { return _toggles.Where(t => t != null && t.IsActive()).ToArray(); }

        public void RegisterToggle(Toggle toggle) { if (!_toggles.Contains(toggle)) _toggles.Add(toggle); }
        internal void UnregisterToggle(Toggle toggle) { _toggles.Remove(toggle); }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in Living()) if (t != toggle) t.isOn = false;
        }

        public bool AnyTogglesOn() { return Living().Any(t => t.isOn); }
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] float _fillAmount = 1f;
        Sprite _overrideSprite;

        [field: SerializeField] public Sprite sprite { get; set; }

        public Sprite overrideSprite
        {
            get { return _overrideSprite != null ? _overrideSprite : sprite; }
            set { _overrideSprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        [SerializeField] string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        [field: SerializeField] public Font font { get; set; }
        [field: SerializeField] public FontStyle fontStyle { get; set; }
    }
}
