/*
 * Holds the ranges for a boss's open and armoured phases; each property read returns a new random
 * length between its min and max, which BossController's Armor loop waits on.
 */
using System;
using UnityEngine;

[Serializable]
public class ArmorDurationHandler {
    public float minRestDuration;
    public float maxRestDuration;
    public float minArmorDuration;
    public float maxArmorDuration;

    public float RestDuration
    {
        get { return UnityEngine.Random.Range(minRestDuration, maxRestDuration); }
    }

    public float ArmorDuration
    {
        get { return UnityEngine.Random.Range(minArmorDuration, maxArmorDuration); }
    }
}
