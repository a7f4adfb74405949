using System.Collections.Generic;
using UnityEngine;

public class Grid
{
    /// <summary>
    /// Every board has a tile here.
    /// </summary>
    public static readonly Vector3 DefaultPos = Vector3.zero;

    public readonly Dictionary<Vector3, Tile> Tiles = new Dictionary<Vector3, Tile>(new CellComparer());

    public Grid(IEnumerable<FloorSlot> floor)
    {
        foreach (var slot in floor)
            Tiles[slot.transform.position] = new Tile(slot.transform.position);
    }

    /// <summary>
    /// Matches a point to its cell: x and z rounded to whole units, y ignored.
    /// </summary>
    public class CellComparer : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b)
        {
            return Mathf.RoundToInt(a.x) == Mathf.RoundToInt(b.x) && Mathf.RoundToInt(a.z) == Mathf.RoundToInt(b.z);
        }

        public int GetHashCode(Vector3 v)
        {
            return Extensions.GenerateHashCode(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
    }
}
