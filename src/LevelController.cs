/*
 * Configures a campaign level. Awake reads the saved world and level, builds lookup tables for
 * three worlds by five levels, then copies the matching entries into the inherited
 * GameModeController fields. The enemy counts are rolled with Random.Range each time PrepareValues
 * runs, so the same level gets different counts on each load. PrepareValues must run before
 * PrepareLevel. Level index 4 is flagged as the boss level.
 */
using UnityEngine;

public class LevelController : GameModeController
{
    /// <summary>
    /// Set by PrepareLevel. It is true only for level index 4, the last column of every table.
    /// </summary>
    public bool isBossLevel = false;
    /// <summary>
    /// Indexed [world, level, tier]: 3 worlds by 5 levels by 4 enemy tiers. A 0 entry gives that
    /// tier no enemies for that level.
    /// </summary>
    private int[,,] enemyCountConstant;
    private int[,] enemyInstanceStartConstant;
    private int[,] enemyInstanceLimitConstant;
    private int[,] obstacleInstanceStartConstant;
    private int[,] obstacleInstanceLimitConstant;
    private int[,] enemyMinSpawnCountConstant;
    private int[,] enemyMaxSpawnCountConstant;
    private int[,] obstacleMinSpawnCountConstant;
    private int[,] obstacleMaxSpawnCountConstant;
    private float[,] enemyMaxWaveIntervalConstant;
    private float[,] enemyMinWaveIntervalConstant;
    private float[,] obstacleMaxWaveIntervalConstant;
    private float[,] obstacleMinWaveIntervalConstant;
    private float[,] minGameSpeedConstant;
    private float[,] maxGameSpeedConstant;
    private float[,] playerSpeedConstant;
    private float[,] spawnIncrementMultiplierConstant;

    private void Awake()
    {
        // World must be 0 to 2 and level 0 to 4, or the table lookups in PrepareLevel throw
        // IndexOutOfRangeException.
        world = DataManager.GetInt("World", 0);
        level = DataManager.GetInt("Level", 0);
        PrepareValues();
        PrepareLevel();
    }

    private void PrepareValues()
    {
        // Integer Random.Range excludes its upper bound, so Random.Range(20,30) yields 20 to 29.
        // In every world, the level-4 row gives tier 0 a count of 5000 to 5999.
        enemyCountConstant = new int[,,]{
            //World1
            {
                {Random.Range(20,30), 0,0,0},
                {Random.Range(30,40),Random.Range(20,30),0,0},
                {Random.Range(40,50),Random.Range(20,30),Random.Range(20,25),0},
                {Random.Range(40,50),Random.Range(20,25),Random.Range(20,25),Random.Range(15,20)},
                {Random.Range(5000,6000),Random.Range(20,30),Random.Range(20,30),Random.Range(20,25)}
            },
            //World2
            {
                {Random.Range(30,40), 0,0,0},
                {Random.Range(40,50),Random.Range(25,30),0,0},
                {Random.Range(40,50),Random.Range(30,35),Random.Range(20,30),0},
                {Random.Range(40,50),Random.Range(35,40),Random.Range(30,35),Random.Range(30,35)},
                {Random.Range(5000,6000),Random.Range(35,40),Random.Range(30,35),Random.Range(30,35)}
            },
            //World3
            {
                {Random.Range(40,50), 0,0,0},
                {Random.Range(50,60),Random.Range(30,35),0,0},
                {Random.Range(50,60),Random.Range(30,35),Random.Range(30,35),0},
                {Random.Range(40,50),Random.Range(35,40),Random.Range(30,35),Random.Range(25,30)},
                {Random.Range(5000,6000),Random.Range(35,40),Random.Range(35,40),Random.Range(30,35)}
            }
        };

        // Never filled, so every level's enemyInstanceStart is 0.
        enemyInstanceStartConstant = new int[3, 5];
        // The upper enemy instance index rises by world (1–4, 5–8, 9–12), and each world's last
        // two levels share a value.
        enemyInstanceLimitConstant = new int[,]{
            //World1
            {1,2,3,4,4},
            //World2
            {5,6,7,8,8},
            //World3
            {9,10,11,12,12}
        };

        // The obstacle index ranges step by world: world 0 uses start 0 and limit 3, world 1 uses
        // 3 and 6, and world 2 uses 6 and 9. Every level in a world shares these values.
        obstacleInstanceStartConstant = new int[,]{
            //World1
            {0,0,0,0,0},
            //World2
            {3,3,3,3,3},
            //World3
            {6,6,6,6,6}
        };

        obstacleInstanceLimitConstant = new int[,]{
            //World1
            {3,3,3,3,3},
            //World2
            {6,6,6,6,6},
            //World3
            {9,9,9,9,9}
        };

        // The min and max tables pair by position. For world 0, level 0, enemies spawn in counts
        // from 3 to 6 and obstacles from 2 to 6.
        enemyMinSpawnCountConstant = new int[,]{
            //World1
            {3,4,3,3,3},
            //World2
            {4,4,3,3,3},
            //World3
            {4,4,3,3,3}
        };

        enemyMaxSpawnCountConstant = new int[,]{
            //World1
            {6,7,7,7,8},
            //World2
            {7,8,8,8,9},
            //World3
            {9,9,9,10,10}
        };

        obstacleMinSpawnCountConstant = new int[,]{
            //World1
            {2,3,3,3,3},
            //World2
            {3,4,3,3,3},
            //World3
            {4,4,4,4,4}
        };

        obstacleMaxSpawnCountConstant = new int[,]{
            //World1
            {6,7,5,5,5},
            //World2
            {7,7,6,5,5},
            //World3
            {7,7,7,7,7}
        };

        // Same [world, level] layout. For world 0, level 0, enemy waves use intervals from 4.0 to
        // 7.0 and obstacle waves from 3.5 to 8.
        enemyMaxWaveIntervalConstant = new float[,]{
            //World1
            {7.0f,7.0f,6.5f,6.5f,6.5f},
            //World2
            {6.5f,6.5f,6.0f,6.0f,6.0f},
            //World3
            {6.0f,6.0f,6.0f,6.0f,6.0f}
        };

        enemyMinWaveIntervalConstant = new float[,]{
            //World1
            {4.0f,3.8f,3.5f,3.2f,3.5f},
            //World2
            {3.0f,3.0f,3.5f,3.3f,3.0f},
            //World3
            {3.0f,3.0f,2.8f,2.8f,3.0f}
        };

        obstacleMaxWaveIntervalConstant = new float[,]{
            //World1
            {8,8,8,7.8f,7.6f},
            //World2
            {7.6f,7.5f,7.5f,7.3f,7.3f},
            //World3
            {7.3f,7.3f,7.2f,7.1f,7.0f}
        };

        obstacleMinWaveIntervalConstant = new float[,]{
            //World1
            {3.5f,3.5f,3.3f,3.3f,3.3f},
            //World2
            {3.3f,3.2f,3.1f,3.0f,3.0f},
            //World3
            {3f,3f,2.8f,2.8f,2.7f}
        };

        // Speed bounds per level. World 0, level 0 runs between 3 and 8, and world 2 uses 6 to 12
        // on every level.
        minGameSpeedConstant = new float[,]{
            //World1
            {3f,3f,3.5f,4f,4f},
            //World2
            {4.5f,5f,5.5f,5.5f,5f},
            //World3
            {6f,6f,6f,6f,6f}
        };

        maxGameSpeedConstant = new float[,]{
            //World1
            {8f,8f,9f,9f,10f},
            //World2
            {10f,10f,11.5f,12f,12f},
            //World3
            {12f,12f,12f,12f,12f}
        };

        // playerSpeed rises from 0.3 at the start of world 0 to 0.55 in world 2's last levels.
        playerSpeedConstant = new float[,]{
            //World1
            {0.3f,0.3f,0.3f,0.35f,0.35f},
            //World2
            {0.35f,0.35f,0.38f,0.40f,0.45f},
            //World3
            {0.45f,0.45f,0.5f,0.55f,0.55f}
        };

        spawnIncrementMultiplierConstant = new float[,]{
            //World1
            {1.3f,1.3f,1.3f,1.3f,1.3f},
            //World2
            {1.3f,1.5f,1.3f,1.3f,1.5f},
            //World3
            {1.5f,1.8f,1.8f,1.8f,1.8f}
        };
    }

    /// <summary>
    /// Copies the [world, level] entry of every table into the inherited fields. It is public, but
    /// it depends on PrepareValues having filled the tables; otherwise the first lookup throws
    /// NullReferenceException.
    /// </summary>
    public void PrepareLevel()
    {
        // A new array on each call, so a caller holding the previous enemyCount keeps that older
        // array.
        enemyCount = new int[4];

        for (int i = 0; i < enemyCount.Length; i++)
        {
            // Copies the four tiers. For example, world 0, level 1 gives {30–39, 20–29, 0, 0}.
            enemyCount[i] = enemyCountConstant[world, level, i];
        }

        enemyInstanceStart = enemyInstanceStartConstant[world, level];
        enemyInstanceLimit = enemyInstanceLimitConstant[world, level];
        enemyMinWaveInterval = enemyMinWaveIntervalConstant[world, level];
        enemyMaxWaveInterval = enemyMaxWaveIntervalConstant[world, level];
        enemyMinSpawnCount = enemyMinSpawnCountConstant[world, level];
        enemyMaxSpawnCount = enemyMaxSpawnCountConstant[world, level];
        obstacleInstanceStart = obstacleInstanceStartConstant[world, level];
        obstacleInstanceLimit = obstacleInstanceLimitConstant[world, level];
        obstacleMinWaveInterval = obstacleMinWaveIntervalConstant[world, level];
        obstacleMaxWaveInterval = obstacleMaxWaveIntervalConstant[world, level];
        obstacleMinSpawnCount = obstacleMinSpawnCountConstant[world, level];
        obstacleMaxSpawnCount = obstacleMaxSpawnCountConstant[world, level];
        minGameSpeed = minGameSpeedConstant[world, level];
        maxGameSpeed = maxGameSpeedConstant[world, level];
        playerSpeed = playerSpeedConstant[world, level];
        spawnIncrementMultiplier = spawnIncrementMultiplierConstant[world, level];
        isBossLevel = level == 4 ? true : false;
    }
}
