/*
 * A serializable ray piece that carries only its color.
 */
using System;

[Serializable]
public class RaySegment
{
    public RayColor Color;
}
