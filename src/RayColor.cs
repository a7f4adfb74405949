/*
 * Ray colours with Any = -2 and None = -1, so Red through White are numbered 0 to 6.
 */
using UnityEngine;

public enum RayColor
{
    Any = -2,
    None,
    Red,
    Green,
    Blue,
    Orange,
    Violet,
    Yellow,
    White,
}
