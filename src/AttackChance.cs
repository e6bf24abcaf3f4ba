/*
 * Base probabilities that BossController.AttackPicker compares against for the secondary and
 * special attacks.
 */
using System;

[Serializable]
public class AttackChance{
    public float primary;
    public float secondary;
    public float special;
}
