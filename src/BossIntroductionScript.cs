/*
 * Pauses the game as soon as this object wakes, then six seconds of real time later destroys
 * itself and resumes the game; real time keeps the wait independent of Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossIntroductionScript : MonoBehaviour {
    private GameController gameController;

    private void Awake()
    {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        StartCoroutine(Introduction());
    }

    IEnumerator Introduction()
    {
        gameController.PauseGame();
        float endTime = Time.realtimeSinceStartup + 6f;
        while (Time.realtimeSinceStartup < endTime)
            yield return 0;
        Destroy(gameObject);
        gameController.ResumeGame();
    }

}
