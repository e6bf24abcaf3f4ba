/*
 * Sets up endless survival mode. Awake picks a random unlocked world, sets the obstacle ranges for
 * it and randomises the wave and spawn values. Once any extra world is unlocked, it starts a
 * coroutine that spawns portals to other worlds. In survival mode, each frame turns on enemy tiers
 * as the distance passes rolled thresholds and hands the counts to GameController. RandomWorld
 * must run before SetWorldValues, which reads world.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurvivalController : GameModeController
{
    public GameObject[] portal;
    private bool isSurvivalMode;
    private GameController gameController;
    /// <summary>
    /// Indexed by the Worlds-Unlocked count, 0 to 2. A larger saved count makes the lookups in
    /// Initialize throw IndexOutOfRangeException.
    /// </summary>
    private int[] enemyInstanceLimitConstant = { 6, 9, 12 };
    private int[] obstacleInstanceStartConstant = { 0, 3, 6 };
    private int[] obstacleInstanceLimitConstant = { 3, 6, 9 };
    /// <summary>
    /// Slots 0 to 2 hold the distances that turn on enemy tiers 1 to 3. Slot 3 is the distance
    /// after which portals start.
    /// </summary>
    private float[] targetDistance = new float[4];
    private float[] playerSpeedConstant = { 0.35f, 0.45f, 0.55f };
    private float[] spawnIncrementMultiplierConstant = { 1.5f, 1.8f, 2f };

    private void Awake()
    {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();

        // GameMode 1 means survival. For any other value, Update leaves enemyCount alone and the
        // portal loop exits at once.
        isSurvivalMode = DataManager.GetInt("GameMode", 0) == 1 ? true : false;

        RandomWorld();
        SetWorldValues();
        Initialize();
        if (DataManager.GetInt("Worlds-Unlocked", 0) > 0)
        {
            StartCoroutine(SpawnPortals());
        }
    }

    private void Initialize()
    {
        enemyInstanceStart = 0;
        enemyInstanceLimit = 12;
        minGameSpeed = 3.0f;
        maxGameSpeed = 12.0f;
        enemyCount = new int[] { 4000, 0, 0, 0 };
        enemyMinWaveInterval = Random.Range(2f, 2.5f);
        enemyMaxWaveInterval = Random.Range(5f, 6f);
        enemyMinSpawnCount = Random.Range(3, 5);
        enemyMaxSpawnCount = Random.Range(8, 10);
        obstacleMinWaveInterval = Random.Range(2.8f, 3.3f);
        obstacleMaxWaveInterval = Random.Range(7.6f, 8.1f);
        obstacleMinSpawnCount = Random.Range(3, 5);
        obstacleMaxSpawnCount = Random.Range(6, 8);
        playerSpeed = playerSpeedConstant[DataManager.GetInt("Worlds-Unlocked", 0)];
        spawnIncrementMultiplier = spawnIncrementMultiplierConstant[DataManager.GetInt("Worlds-Unlocked", 0)];
        enemyInstanceLimit = enemyInstanceLimitConstant[DataManager.GetInt("Worlds-Unlocked", 0)];

        // Integer rolls stored as floats: Random.Range(500, 600) gives 500 to 599.
        targetDistance[0] = Random.Range(500, 600);
        targetDistance[1] = Random.Range(700, 800);
        targetDistance[2] = Random.Range(900, 1100);
        targetDistance[3] = Random.Range(1600, 2000);
    }

    private void Update()
    {
        if (isSurvivalMode)
        {
            UpdateEnemyCount();
        }
    }

    IEnumerator SpawnPortals()
    {
        yield return new WaitForSeconds(3.0f);

        // Ends on game over, or when IsSurvivalMode is set to false from outside.
        while (!gameController.GameOver && isSurvivalMode)
        {
            // After targetDistance[3], outside rush mode, a portal appears, followed by a 40 to 60
            // second wait before the next one. Otherwise the check repeats next frame.
            if (gameController.getDistance() >= targetDistance[3] && !gameController.IsRushMode)
            {
                bool isValid = true;

                do
                {
                    // Picks from portal[0] to portal[Worlds-Unlocked] and retries until the
                    // portal's world differs from the current one. portal therefore needs an entry
                    // for another world, or this loop never ends.
                    GameObject portalInstance = portal[Random.Range(0, DataManager.GetCurrentInt("Worlds-Unlocked", 0) + 1)];

                    if (portalInstance.GetComponent<PortalController>().world == world)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                        Instantiate(portalInstance);
                    }
                } while (!isValid);

                yield return new WaitForSeconds(Random.Range(40f, 60f));
            }
            else
            {
                // Waits one frame.
                yield return 0;
            }
        }
    }

    public void SetWorldValues()
    {
        obstacleInstanceStart = obstacleInstanceStartConstant[world];
        obstacleInstanceLimit = obstacleInstanceLimitConstant[world];
    }

    //Pagbabago ng Enemies natin
    private void UpdateEnemyCount()
    {

        // Tier 0 is always on. Each later tier switches on once the distance reaches its
        // threshold, and nothing here switches it off again.
        enemyCount[0] = 4000;
        if (gameController.getDistance() >= targetDistance[0])
        {
            enemyCount[1] = 4000;
        }
        if (gameController.getDistance() >= targetDistance[1])
        {
            enemyCount[2] = 4000;
        }
        if (gameController.getDistance() >= targetDistance[2])
        {
            enemyCount[3] = 4000;
        }
        gameController.setEnemyCount(enemyCount);
    }

    public GameObject[] setEnemies()
    {
        // The order defines which enemy sits at each pool index: the three normal enemies, then
        // each world's other types, and gameController.enemies needs at least 12 entries.
        GameObject[] enemies = {
            gameController.enemies[0],
            gameController.enemies[4],
            gameController.enemies[8],
            gameController.enemies[1],
            gameController.enemies[2],
            gameController.enemies[3],
            gameController.enemies[5],
            gameController.enemies[6],
            gameController.enemies[7],
            gameController.enemies[9],
            gameController.enemies[10],
            gameController.enemies[11]};
        return enemies;
    }

    /// <summary>
    /// Integer Random.Range excludes its max, so adding 1 includes the highest unlocked world. With
    /// 2 unlocked, world is 0, 1 or 2.
    /// </summary>
    private void RandomWorld()
    {
        world = Random.Range(0, DataManager.GetInt("Worlds-Unlocked", 0) + 1);
    }

    public bool IsSurvivalMode
    {
        get { return isSurvivalMode; }
        set { isSurvivalMode = value; }
    }
}
