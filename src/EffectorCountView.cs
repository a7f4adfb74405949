/*
 * Shows one mirror type with its remaining count as an entry in a toggle group and lets the player
 * drag it onto the level. Init must run first: it picks the sprite and keeps only the matching
 * glow. InitDrag adds drag callbacks that create a drag effect once the pointer raycast hits
 * something, show it only while the hit lasts, and on release place a mirror at the hit point
 * through Level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class EffectorCountView : MonoBehaviour
{
    public Sprite[] EffectorTypeSprites;

    public Image Image;
    [SerializeField, FormerlySerializedAs("Text")] private Text _text;
    public Toggle Toggle;
    public UnityEngine.Events.UnityEvent OnCountChanged = new UnityEngine.Events.UnityEvent();

    public UiMirrorData Data;
    private GestureDrag _gestureDrag;
    [SerializeField] private GameObject[] GlowEffects;

    private DraggingView _fx;

    public EffectorCountView Init(UiMirrorData data, ToggleGroup root, bool glow)
    {
        Data = data;
        // The enum value indexes the sprite array, so EffectorTypeSprites must be ordered by type
        // and hold an entry for each type.
        Image.sprite = EffectorTypeSprites[(int) Data.Type];

        _text.text = data.Count.ToString();

        Toggle.group = root;
        root.RegisterToggle(Toggle);

        // The first entry registered in a group with nothing on becomes selected, so the group
        // starts with one entry on.
        if (!root.AnyTogglesOn()) Toggle.isOn = true;

        int mirrorType = (int) Data.Type;

        for (var i = 0; i < GlowEffects.Length; i++)
        {
            // Every glow except the one at the type's index is destroyed; with glow false, all of
            // them are destroyed.
            if ( !glow || i != mirrorType)
                GameObject.Destroy(GlowEffects[i]);
        }
        
        return this;
    }

    /// <summary>
    /// Setting this also fires OnCountChanged, unlike Init, which writes the text directly.
    /// </summary>
    public string CountText
    {
        set
        {
            _text.text = value;
            OnCountChanged.Invoke();
        }
    }

    public void OnPlace(Vector3 t)
    {
        Level.Instance.PlaceMirror(t);
    }

    public void InitDrag()
    {
        _gestureDrag = gameObject.GetOrAddComponent<GestureDrag>();

        _gestureDrag.OnDragBegin.AddListener(e =>
        {
            // Starting a drag also selects this entry in its toggle group.
            Toggle.isOn = true;
            TryPlace(e);
        });
        _gestureDrag.OnDragEvent.AddListener(e =>
        {
            if (_fx)
            {
                _fx.gameObject.SetActive(Valid(e));
            }
            if (TryPlace(e))
                _fx.OnDrag(e);
        });

        _gestureDrag.OnDragEnd.AddListener(e =>
        {
            if (_fx)
                Destroy(_fx.gameObject);

            if (TryPlace(e))
                if (Valid(e))
                    OnPlace(e.pointerCurrentRaycast.worldPosition);
        });
    }

    /// <summary>
    /// The zero vector counts as no hit, so a hit exactly at the world origin is rejected too.
    /// </summary>
    private static bool Valid(PointerEventData e)
    {
        return e.pointerCurrentRaycast.worldPosition != default(Vector3);
    }

    /// <summary>
    /// Creates the drag effect on the first valid position and reuses it after that; returns true
    /// whenever an effect exists.
    /// </summary>
    private bool TryPlace(PointerEventData e)
    {
        if (_fx)
            return true;

        if (!Valid(e))
        {
            return false;
        }

        _fx = Instantiate(ResourceManager.UI.DragView);
        return true;
    }
}
