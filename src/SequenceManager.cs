/*
 * Holds an ordered list of sequence prefabs with at most one live instance. AddSequence queues
 * prefabs and spawns the first one added. StartSequence replaces everything with a single new
 * sequence. MoveForward advances the index, spawning the next prefab or clearing the list after
 * the last one. SequencesFinished reports whether the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SequenceManager : MonoBehaviour {

    private GameObject currentSequenceObject;
    private int currentSequenceIndex = 0;

    private List<GameObject> sequences = new List<GameObject>();

    // Update is called once per frame
    void Update () {

    }

    public GameObject CurrentSequenceObject
    {
        get
        {
            return currentSequenceObject;
        }
    }

    public void AddSequence(GameObject sequence)
    {
        sequences.Add(sequence);
        // Only the first prefab added spawns at once. Later ones wait for MoveForward.
        if (sequences.Count == 1) {
            currentSequenceObject = Instantiate(sequences[currentSequenceIndex]);
        }
    }

    public void StartSequence(GameObject firstSequence)
    {
        // Destroys any live sequence and resets the list and index, so the new one starts at index
        // 0.
        FinishSequences();
        sequences.Add(firstSequence);
        currentSequenceObject = Instantiate(sequences[currentSequenceIndex]);
    }

    public void FinishSequences()
    {
        DestroyCurrentSequence();
        sequences.Clear();
        currentSequenceIndex = 0;
    }

    public void MoveToNext()
    {
        DestroyCurrentSequence();
        // The index is not advanced here. MoveForward does that before calling it.
        currentSequenceObject = Instantiate(sequences[currentSequenceIndex]);
    }

    public void MoveForward()
    {
        currentSequenceIndex++;
        // Example: with 3 sequences, the index goes from 2 to 3, which is at least the count, so
        // the list is cleared and the index goes back to 0.
        if (currentSequenceIndex >= sequences.Count) {
            FinishSequences();
        }
        else {
            MoveToNext();
        }
    }

    public void DestroyCurrentSequence()
    {
        // The field still points to the destroyed object afterward, but Unity's == null is true
        // for destroyed objects.
        if (currentSequenceObject != null)
        {
            Destroy(currentSequenceObject);
        }
    }

    public bool SequencesFinished
    {
        get
        {
            // True both before any sequence has been added and after the list has run out.
            if (sequences.Count == 0)
            {
                return true;
            }

            return false;
        }
    }
}
