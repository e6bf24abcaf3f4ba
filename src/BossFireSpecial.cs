/*
 * Cooldown for the fire boss's special: EndTime is the earliest time, in seconds since level load,
 * it may fire again.
 */
using System;
[Serializable]
public class BossFireSpecial {
    public float interval;

    private float endTime;

    public float EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }
}
