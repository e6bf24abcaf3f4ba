/*
 * Timing for the water boss's hide phase: EndTime is when the current hide ends, and IntervalEnd
 * is the earliest time another may start, both in seconds since level load.
 */
using UnityEngine;

[System.Serializable]
public class BossHide {
    public float interval;
    public float duration;

    private float endTime;
    private float intervalEnd;

    public float EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

    public float IntervalEnd
    {
        get { return intervalEnd; }
        set { intervalEnd = value; }
    }
}
