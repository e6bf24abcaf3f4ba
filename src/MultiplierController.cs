/*
 * Adds no behaviour: its Start and Update bodies are empty.
 */
using UnityEngine;

public class MultiplierController : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
