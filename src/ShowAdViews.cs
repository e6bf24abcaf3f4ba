/*
 * Calls DataManager.LoadValues on wake, then each frame shows the number of remaining ad views in
 * this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowAdViews : MonoBehaviour
{
    private void Awake()
    {
        DataManager.LoadValues();
    }

    private void Update()
    {
        GetComponent<Text>().text = DataManager.GetCurrentInt("AdViews", 0) + string.Empty;
    }
}
