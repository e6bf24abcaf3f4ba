/*
 * Holds one run's tuning values: instance index ranges, spawn counts, wave intervals, speeds and
 * per-tier enemy counts. LevelController fills them from fixed tables and SurvivalController from
 * random ranges.
 */
using UnityEngine;

public class GameModeController : MonoBehaviour
{
    public int level;
    public int world;
    public int enemyInstanceStart;
    public int enemyInstanceLimit;
    public int obstacleInstanceStart;
    public int obstacleInstanceLimit;
    public int enemyMinSpawnCount;
    public int enemyMaxSpawnCount;
    public int obstacleMinSpawnCount;
    public int obstacleMaxSpawnCount;
    public float enemyMinWaveInterval;
    public float enemyMaxWaveInterval;
    public float obstacleMinWaveInterval;
    public float obstacleMaxWaveInterval;
    public float minGameSpeed;
    public float maxGameSpeed;
    public float playerSpeed;
    public float spawnIncrementMultiplier;
    /// <summary>
    /// One count per enemy tier. LevelController and SurvivalController each fill exactly four
    /// entries.
    /// </summary>
    public int[] enemyCount;
}
