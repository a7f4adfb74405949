/*
 * Attribute carrying a float range; Min and Max are set only by the constructor.
 */
using System;

public class MinMaxRangeAttribute : Attribute
{
    public float Min { get; private set; }
    public float Max { get; private set; }

    public MinMaxRangeAttribute(float min, float max)
    {
        this.Min = min;
        this.Max = max;
    }
}
