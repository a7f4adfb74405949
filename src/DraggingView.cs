/*
 * Moves a placement preview over the level grid during a drag. OnDrag flattens each raycast hit,
 * checks its tile with ValidPlace and follows valid tiles; when the pointer leaves them,
 * ReturnToNearest slides the preview back. LateUpdate snaps the cross to the rounded cell, and
 * ValidateView swaps materials when validity flips. SetPosition finally moves the dragged element
 * to the preview's tile or destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class DraggingView : MonoBehaviour
{
	public BoolEvent OnEnableDisable;

	public Transform CrossFx;

	public Material CrossInvalid;

	public Material MirrorInvalid;

	public Renderer Cross;

	[FormerlySerializedAs("MirrorParts")]
	public Renderer[] EffectorParts;
	
	private Dictionary<Vector3, Tile> _tiles;

	private Material _crossValid;
	private Material _mirrorValid;

	/// <summary>
	/// The tile under the preview when it was enabled. ValidPlace accepts this tile whatever its
	/// state, so dragging back to the start is allowed.
	/// </summary>
	private Tile _startTile;

	private Vector3 _velocity;
	/// <summary>
	/// True while ReturnToNearest runs; OnDrag then ignores invalid positions until the pointer
	/// reaches a valid tile.
	/// </summary>
	private bool _inputDisabled;

	private Vector3 _lastInput;

	private bool _invalidRaycast;

	/// <summary>
	/// Last validity results; material swaps and return slides trigger only when a new result
	/// differs from these.
	/// </summary>
	private bool _validCache = true;
	private bool _tilePosValidCache = true;
	
	protected void OnEnable()
	{
		// _tiles matches a point to the tile of its cell (x and z rounded), so the origin finds the
		// start tile.
		transform.localPosition = Vector3.zero;

		OnEnableDisable.Invoke(true);

		var level = Level.Instance;
		_tiles = level.Grid.Tiles;
		_startTile = _tiles[transform.position];
	    
	    _crossValid = Cross.sharedMaterial;
        var effectorPart = EffectorParts.FirstOrDefault();
	    _mirrorValid = effectorPart.sharedMaterial;
	}

    public void SetPosition(GridElement gridElement)
    {
        var t = transform;
        var pos = t.position;
        var grid = Level.Instance.Grid;
        var tiles = grid.Tiles;
        var eTrans = gridElement.transform;
        if (tiles[eTrans.position] == tiles[pos]) return;
        if (ValidPlaced)
        {
            // Takes the tile's position but keeps the element's own height.
            gridElement.SetPosition(grid.Tiles[pos].Pos.OverrideAtIndex(1, eTrans.position[1]));
        }
        else
        {
            Destroy(gridElement.gameObject);
        }
    }

    protected void OnDisable()
    {
        OnEnableDisable.Invoke(false);
    }

    public bool ValidPlaced
    {
        get {return ValidPlace(transform.position);}
    }

    private bool ValidPlace(Vector3 pos)
    {
	    var tile = _tiles[pos];
	    return _startTile == tile || tile.State == Tile.StateEnum.Free;
    }

    public void UpdatePos(Vector3 pos)
    {
        transform.position = pos;
    }

    private void UpdateCross(Vector3 v)
    {
        CrossFx.position = v;

        ValidateView(GameInputModifier.Remove);
       
    }

    private void LateUpdate()
    {
        CrossFx.gameObject.SetActive(!_invalidRaycast);
        if (_invalidRaycast)
        {
            transform.position = Grid.DefaultPos;
            return;
        }
        var v = _lastInput;
        // Example: an input of (2.6, y, -1.4) puts the cross at (3, y, -1); the height is kept.
        v[0] = Mathf.RoundToInt(v[0]);
        v[2] = Mathf.RoundToInt(v[2]);
        CrossFx.position = v;
    }

    private void ValidateView(bool validateView)
    {
        var valid = ValidPlace(_lastInput);

        var valueChanged = _validCache != valid;
        _validCache = valid;

        if (!valueChanged) return;

        // Effector parts are tinted only while GameInputModifier.Remove is set; the cross shows
        // validity in every mode.
        if (validateView)
        {
            foreach (var mirrorPart in EffectorParts)
            {
                mirrorPart.sharedMaterial = valid ? _mirrorValid : MirrorInvalid;
            }
        }

        Cross.sharedMaterial = valid ? _crossValid : CrossInvalid;
    }
    
    public void OnDrag(PointerEventData eventData)
	{        
        var worldPos = eventData.pointerCurrentRaycast.worldPosition;
        // A zero world position counts as a missed raycast; LateUpdate then hides the cross and
        // parks the preview at the grid's default position.
        _invalidRaycast = worldPos.Equals(default(Vector3));

	    _lastInput = worldPos.ForcePlaneXZ();
	    var tilePosValid = ValidPlace(_lastInput);
	    UpdateCross(_lastInput);
        
	    if (_inputDisabled)
	    {
	        if (!tilePosValid) return;
	        StopAllCoroutines();
	        _inputDisabled = false;
	    }

	    if (!GameInputModifier.Remove)
	    {
            // Outside remove mode, moving from a valid to an invalid tile starts the slide back,
            // and moving onto a valid tile stops it. Invalid positions never move the preview.
            if (_tilePosValidCache != tilePosValid)
	        {
                StopAllCoroutines();
		        _inputDisabled = false;
                if(!tilePosValid)
		            StartCoroutine(ReturnToNearest());
            }
	        _tilePosValidCache = tilePosValid;
	        if(!tilePosValid)
	            return;
	    }
        
		
		UpdatePos(_lastInput);
	}

	private IEnumerator ReturnToNearest()
	{
		_inputDisabled = true;

		// Invalid input never moves the preview, so its position still lies on the last valid
		// tile, and the slide centres it there.
		var cur = transform.position;
		var gridPos = _tiles[cur].Pos;

		// Loops until the squared horizontal offset is at most 0.1 (about 0.32 units). Each step
		// uses a 0.05 s smooth time capped at speed 4 and keeps the starting height.
		while ((transform.position - gridPos).ForcePlaneXZ().sqrMagnitude > 0.1f)
		{
			var smoothDamp = Vector3.SmoothDamp(transform.position, gridPos.OverrideAtIndex(1, cur.y), ref _velocity, 0.05f, 4f);
			UpdatePos(smoothDamp);
			yield return new WaitForEndOfFrame();
		}

		UpdatePos(gridPos);
		_inputDisabled = false;
	}
}
