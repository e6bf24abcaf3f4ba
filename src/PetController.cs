/*
 * Spawns the selected pet as a child of this object, reset to the local origin, from a coroutine.
 * The choice comes from DataManager. In game mode 0, world 2, on levels below 2, pet 1 is forced
 * and marked unlocked. A pet spawns only when its index is above zero and its unlocked flag is 1,
 * and index n uses pets[n-1].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetController : MonoBehaviour
{
    public GameObject[] pets;
    int petSelected;
    
    void Awake()
    {
        StartCoroutine(setPetSelected(0));
    }

    IEnumerator setPetSelected(float delay)
    {
        yield return new WaitForSeconds(delay);

        petSelected = DataManager.GetCurrentInt("Pet-Selected",0);
        
        if (DataManager.GetCurrentInt("GameMode",0) == 0)
        {
            if (DataManager.GetCurrentInt("World",0) == 2)
            {
                if (DataManager.GetCurrentInt("Level",0) < 2)
                {
                    petSelected = 1;
                    // Unlocks the forced pet so the check in InstantiatePet passes for it.
                    DataManager.SetCurrentInt("Pet-" + petSelected + "-Unlocked", 1);
                }
            }
        }

        InstantiatePet();
    }

    void InstantiatePet()
    {
        if(petSelected > 0)
        {
            if(DataManager.GetCurrentInt("Pet-" + petSelected + "-Unlocked", 0)==1)
            {
                GameObject tempG = Instantiate(pets[petSelected-1]);
                tempG.transform.SetParent(gameObject.transform);
                tempG.transform.localPosition = Vector3.zero;
                tempG.transform.localRotation = Quaternion.identity;
                tempG.transform.localScale = Vector3.one;
            }
        }
    }
}
