/*
 * Gives a random wait after each boss attack, with a separate range for each attack kind.
 */
using System;
using UnityEngine;

[Serializable]
public class BossAttackInterval
{
    public float primaryMinInterval;
    public float primaryMaxInterval;
    public float secondaryMinInterval;
    public float secondaryMaxInterval;
    public float specialMinInterval;
    public float specialMaxInterval;

    public float getAttackInterval(int index)
    {
        float interval = 0;

        // Indexes follow AttackPicker: 0 primary, 1 secondary, 2 special; any other index yields
        // an interval of 0.
        switch (index)
        {
            case 0:
                interval = UnityEngine.Random.Range(primaryMinInterval, primaryMaxInterval);
                break;
            case 1:
                interval = UnityEngine.Random.Range(secondaryMinInterval, secondaryMaxInterval);
                break;
            case 2:
                interval = UnityEngine.Random.Range(specialMinInterval, specialMaxInterval);
                break;
        }
        return interval;
    }
}
