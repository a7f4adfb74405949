using System;
using UnityEngine;

public class TotalPlayedTimeTracker
{
    private float _lastFlush = Time.unscaledTime;

    /// <summary>
    /// Returns the unscaled time since the last flush (or creation) and restarts from now.
    /// </summary>
    public TimeSpan Flush()
    {
        var now = Time.unscaledTime;
        var passed = now - _lastFlush;
        _lastFlush = now;
        return TimeSpan.FromSeconds(passed);
    }
}
