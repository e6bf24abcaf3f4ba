/*
 * Turns the shared GameController state into one ending per game. Each frame it checks for a loss
 * or a win, and setting HasGameEnded first stops later frames from starting a second ending. A
 * loss waits, shows the game-over canvas and pauses. A win stops the spawners, clears the world
 * and may queue a cutscene. After SequenceManager's sequences finish, it unlocks the next level or
 * world, shows the finished canvas, pauses, stores statistics and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class EndGameController : MonoBehaviour {
    
    public GameObject gameFinishedCanvas;
    public GameObject gameOverCanvas;

    public GameObject[] endGameCutscenes;

    int world;
    int level;

    GameController gameController;
    StatisticsController statisticsController;
    SequenceManager sequenceManager;

	void Start () {
        gameController = GetComponent<GameController>();
        sequenceManager = GetComponent<SequenceManager>();
        statisticsController = GetComponent<StatisticsController>();

        world = DataManager.GetInt("World", 0);
        level = DataManager.GetInt("Level", 0);
	}
	
	void Update () {
        EndGameChecker();
	}

    void EndGameChecker() {
        if (!gameController.HasGameEnded) {
            if (gameController.GameOver) {
                gameController.HasGameEnded = true;
                StartCoroutine(GameOverCoroutine(1.5f));
            }
            else if (gameController.HasDefeatedBoss || gameController.HasClearedEnemies) {
                gameController.HasGameEnded = true;
                gameController.HasPlayerWon = true;
                gameController.StopAllCoroutines();
                gameController.CleanWorld();
                InstantiateEndGameCutscene();
                StartCoroutine(GameFinishedCoroutine(4.3f));
            }
        }
    }

    public IEnumerator GameOverCoroutine(float delay) {
        yield return new WaitForSeconds(delay);
        Instantiate(gameOverCanvas);
        gameController.PauseGame();
    }

    public IEnumerator GameFinishedCoroutine(float delay) {
        // Polls once a frame, so the delay starts only after the queued cutscene ends.
        while (!sequenceManager.SequencesFinished) {
            yield return 0;
        }
        yield return new WaitForSeconds(delay);
        // Level 4 unlocks level 0 of the next world for worlds 0 and 1 only; the unlocked check
        // keeps Worlds-Unlocked from being raised twice. For example, world 0 level 2 sets
        // "World-0-Level-3-Unlocked".
        if (level == 4) {
            if (world < 2 && DataManager.GetInt("World-" + (world + 1) + "-Level-0-Unlocked", 0) == 0) {
                DataManager.SetInt("World-" + (world + 1) + "-Level-0-Unlocked", 1);
                DataManager.SetInt("Worlds-Unlocked", DataManager.GetInt("Worlds-Unlocked", 0) + 1);
            }
        } else {
            if (DataManager.GetInt("World-" + world + "-Level-" + (level + 1) + "-Unlocked", 0) == 0) {
                DataManager.SetInt("World-" + world + "-Level-" + (level + 1) + "-Unlocked", 1);
            }
        }
        Instantiate(gameFinishedCanvas);
        gameController.PauseGame();
        statisticsController.StoreStatistics();
        this.enabled = false;
    }

    public void InstantiateEndGameCutscene() {
        // Only level 4 of worlds 1 and 2 gets a cutscene, using entries 0 and 1; other levels
        // queue none.
        if (world == 1 && level == 4) {
            sequenceManager.AddSequence(endGameCutscenes[0]);
        }
        if (world == 2 && level == 4) {
            sequenceManager.AddSequence(endGameCutscenes[1]);
        }
    }
}
