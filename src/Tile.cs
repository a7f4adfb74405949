/*
 * A grid cell with a fixed position. New tiles start Free, the first enum value.
 */
using UnityEngine;

public class Tile
{
    public enum StateEnum
    {
        Free,
        Busy
    }

    public readonly Vector3 Pos;
    public StateEnum State;

    public Tile(Vector3 pos)
    {
        Pos = pos;
    }
}
