/*
 * Empties all four DataManager tables, then saves, so the stored data is wiped as well.
 */
using UnityEngine;

public class ClearData : MonoBehaviour {

    public void ClearAllData()
    {
        DataManager.IntegerValues.Clear();
        DataManager.BooleanValues.Clear();
        DataManager.FloatValues.Clear();
        DataManager.StringValues.Clear();

        DataManager.SaveValues();
    }
}
