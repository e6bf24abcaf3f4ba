/*
 * Healing settings for the water boss: life gained per step and the seconds between steps.
 */
using System;
using UnityEngine;

[Serializable]
public class BossRegen {

    public float rate;
    public float interval;

}
