/*
 * Base for anything that sits on the level grid. It holds at most one tile at a time, marks that
 * tile Busy while held and Free when released, and plays the IN or OUT state on a child Animator
 * if one exists.
 */
using UnityEngine;

public class GridElement : MonoBehaviour
{
    private Tile _tile;

    /// <summary>
    /// Frees the previous tile, takes the tile at pos and moves there.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        FreeTile();
        // Throws if no tile's cell matches pos. Keys match by rounded x and z, so (1.2, 5, 0.9)
        // finds the tile at (1, 0, 1).
        _tile = Level.Instance.Grid.Tiles[pos];
        _tile.State = Tile.StateEnum.Busy;
        transform.position = pos;
    }

    protected void FreeTile()
    {
        if (_tile != null)
            _tile.State = Tile.StateEnum.Free;
        _tile = null;
    }

    public void InAnimation()
    {
        Play("IN");
    }

    public void OutAnimation()
    {
        Play("OUT");
    }

    private void Play(string state)
    {
        var animator = GetComponentInChildren<Animator>();
        if (animator)
            animator.Play(state);
    }
}
