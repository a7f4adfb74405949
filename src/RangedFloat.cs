/*
 * Serializable pair of floats holding the two bounds of a range.
 */
using System;
using UnityEngine;

[Serializable]
public struct RangedFloat 
{
    public float minValue;
    public float maxValue;
}
