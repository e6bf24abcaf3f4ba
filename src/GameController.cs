using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public GameObject[] enemies;			// The enemy.
    public GameObject[] obstacles;          // The obstacles.
    public GameObject[] powerups;           // The powerups.
    public GameObject[] worlds;             // The worlds.
    public GameObject[] boss;               // The boss.
    public GameObject[] coinGroups;         // The coin groups.

    public GameObject gameUI;
    public GameObject pauseCanvas;
    public GameObject gameOverCanvas;
    public GameObject gameFinishedCanvas;

    private float distance;                 // Distance of the player relative to the whole environment.
    private float elapsedTime;              // Time spent in the game.
    private int score;                      // Points achieved.
    private int coins;                      // In-game generic currency.
    private int enemiesDefeated;            // Number of enemies defeated.
    private int combo;                      // Streak of hit coins.
    private int highestCombo;               // Maximun streak achieved.
    private int gameMode;                   // Current game mode: Level or Survival
    private int worldsUnlocked;             // Number of worlds unlocked.
    private bool gameOver;
    private bool hasBossSpawned;            // Determines if the boss level has started.
    private bool isBossLevel;               // Determines if the level is the boss level.
    private bool hasPreparedBoss;           // Helps start the boss.
    private bool hasDefeatedBoss;           // Determines if the boss was defeated.
    private bool hasClearedEnemies;         // Determines if the enemies were defeated. Prepares the end of the level.
    private bool isPaused;                  // Determines if the game is paused.
    private bool hasGameEnded;              // Determines the end of the current game.
    private bool isTutorialOn;              // Determines if tutorial is on.
    private bool isRushMode;                // Determines if the level or the whole game is on rush mode. (More enemies and coins)
    private bool hasPlayerWon;

    private int[] enemyKills = new int[3];  // Stores the number of enemy kills depending on the element. (To the determine what is the element of the player).
    private float multiplier = 1f;          // Stores the score multiplier.

    private GameSpeed gameSpeed = new GameSpeed();
    private MovingGameObjectSpeed movingObjectSpeed = new MovingGameObjectSpeed();
    private EnemySpawning enemySpawn = new EnemySpawning();
    private ObstacleSpawning obstacleSpawn = new ObstacleSpawning();
    private CoinSpawning coinSpawn = new CoinSpawning();
    private PowerUpSpawning powerUpSpawn = new PowerUpSpawning();

    private LevelController levelController;
    private SurvivalController survivalController;
    private PlayerController playerController;
    private ObjectPooler objectPooler;
    private GameObject enemiesContainer;            // Container holder to store the enemies as child.
    private GameObject worldObjects;                // Container holder to store the objects of the game world as child.

    void Awake () {
        //reads the data in files so that it is accessible
        DataManager.LoadValues();
        //gets components
        levelController = GetComponent<LevelController>();
        survivalController = GetComponent<SurvivalController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();

        gameMode = DataManager.GetInt("GameMode", 0);
        worldsUnlocked = DataManager.GetInt("Worlds-Unlocked", 0);
        //Prepares the level with the specifications set for each level.
        PrepareLevel();
        //Starts the spawning of the world objects.
        StartAllCoroutines();
        System.GC.Collect();
    }

    void Start() {
        enemiesContainer = GameObject.FindWithTag("Enemies");
        worldObjects = GameObject.FindWithTag("WorldObjects");
    }
 
    void Update () {
        // Verifies that the player has not won the game, and that the player is running
        if(!hasPlayerWon && playerController.IsRunning) {
            elapsedTime += Time.deltaTime;
            // Distance is five times the absolute z position; e.g. z = -120 gives 600.
            distance = Mathf.Abs(playerController.gameObject.transform.position.z) * 5; // Replace this value with whatever you want for your maximun distance
            // The remaining budget over all enemy types is refreshed each frame because the spawn
            // loops read it as their stop condition.
            enemySpawn.totalEnemyCount = getTotalEnemyCount(0); // Stores the number of enemies spawned
            EnemySpawnUpdate();
            ObstacleSpawnUpdate();
            UpdateMovingObjectSpeed();
        }
        //Verifies that the level has a boss and that the number of enemies have been defeated.
        if (isBossLevel && getTotalEnemyCount(1) <= 0) {
            StartCoroutine(PrepareBoss());
        }
    }

    //Starts all coroutines in the game
    public void StartAllCoroutines() {
        StartCoroutine(SpawnEnemyWaves());
        StartCoroutine(SpawnObstacleWaves());
        StartCoroutine(SpawnCoins());
        StartCoroutine(SpawnPowerUps());
    }
    //          COROUTINE            
    IEnumerator SpawnEnemyWaves()
    {
		yield return new WaitForSeconds (enemySpawn.startWait); //seconds before spawning starts
		// Stops once the enemy budget reaches zero or the boss is defeated.
		while (!hasDefeatedBoss && enemySpawn.totalEnemyCount > 0) //will spawn enemies until the boss level has started.
        {
            // Survival mode only: past a distance of 3000, each wave has a 15% chance to be a rush
            // wave.
            if (UnityEngine.Random.value < 0.15f && distance >= 3000 && gameMode == 1)
            {
                yield return StartCoroutine(RushEnemySpawning());
            }
            else
            {
                yield return StartCoroutine(NormalEnemySpawning());
            }
            //Execution of the enemy wave.
            yield return new WaitForSeconds(enemySpawn.waveInterval);
        }
    }

    public IEnumerator RushEnemySpawning()
    {
        GameObject enemy = null;
        int enemyType = 0;
        // The integer overload of Range excludes the upper bound, so this pause is 4, 5 or 6
        // seconds.
        float waveIntervalAllowance = UnityEngine.Random.Range(4, 7);
        int selectedElement = 0;
        bool isAssorted = true;
        bool moveNext = false;
        isRushMode = true;

        //Select between an assorted of an specific element
        if (UnityEngine.Random.value < 0.5f)
        {
            selectedElement = UnityEngine.Random.Range(0, 3);
            enemySpawn.spawnCount = UnityEngine.Random.Range(14, 17); // set the number of spawning enemies
            isAssorted = false;
        }
        else
        {
            enemySpawn.spawnCount = UnityEngine.Random.Range(18, 24); // set the number of spawning enemies
            isAssorted = true;
        }

        for (int i = 0; i < enemySpawn.spawnCount; i++)
        { // as long as i is smaller than the number of spawning enemies. It will spawn the enemies until it reaches the limit 
            // Rerolls random prefabs, one per frame, until one fits; if no prefab in the instance
            // range has the chosen element this never ends.
            while (!moveNext)
            {
                enemy = enemies[UnityEngine.Random.Range(enemySpawn.instanceStart, enemySpawn.instanceLimit)];
                enemyType = enemy.GetComponent<EnemyController>().type;
                if ((!isAssorted && enemy.GetComponent<EnemyController>().element == selectedElement) || isAssorted)
                {
                    moveNext = true;
                }
                yield return 0;
            }
            moveNext = false;
            // instaniate previous enemy
            enemy = objectPooler.getPoolObject(enemy.name);
            enemy.transform.parent = enemiesContainer.transform;

            yield return new WaitForSeconds(enemySpawn.SpawnInterval + UnityEngine.Random.Range(0.1f, 0.3f)); // Wait time to spawn next around
        }
        isRushMode = false;
        yield return new WaitForSeconds(waveIntervalAllowance);
    }

    public IEnumerator NormalEnemySpawning()
    {
        isRushMode = false;
        // Count lies between min plus the distance bonus and that plus speed increment times the
        // multiplier, capped at maxSpawnCount; the int cast drops the fraction, e.g. Range(3, 4.6)
        // gives 3 or 4.
        enemySpawn.spawnCount = (int)UnityEngine.Random.Range(enemySpawn.minSpawnCount + getEnemySpawnIncrease(), Mathf.Clamp(enemySpawn.minSpawnCount + getEnemySpawnIncrease() + gameSpeed.getIncrement()*enemySpawn.spawnIncrementMultiplier, 0, enemySpawn.maxSpawnCount)); // set the number of spawning enemies

        for (int i = 0; i < enemySpawn.spawnCount && (hasBossSpawned || getTotalEnemyCount(0) > 0); i++)
        { // as long as i is smaller than the number of spawning enemies. It will spawn the enemies until it reaches the limit 
            bool moveNext = false;
            int enemyType = 0;
            GameObject enemy = null;

            //if boss spawned it will move to create only green enemies
            //else, it will take only enemies that the max number of enemies of current type is lower than the max
            while (!moveNext)
            {
                enemy = enemies[UnityEngine.Random.Range(enemySpawn.instanceStart, enemySpawn.instanceLimit)];
                enemyType = enemy.GetComponent<EnemyController>().type;
                // After the boss appears only type 0 is picked; before that only types with budget
                // left, and the wave ends once no budget is left.
                if (hasBossSpawned)
                {
                    if (enemyType == 0)
                    {
                        moveNext = true;
                    }
                }
                else
                {
                    if (enemySpawn.enemyCount[enemyType] > 0)
                    {
                        moveNext = true;
                    }
                }
                yield return 0;
            }
            moveNext = false;
            // instaniate previous enemy
            enemy = objectPooler.getPoolObject(enemy.name);
            enemy.transform.parent = enemiesContainer.transform;
            
            // Each spawn uses up one of its type's budget, which drives the wave, coin and boss
            // checks.
            enemySpawn.enemyCount[enemyType]--; // Update is one enemy of the same type has spawned.
            yield return new WaitForSeconds(enemySpawn.SpawnInterval); // Wait time to spawn next around
        }
        yield return 0;
    }

	IEnumerator SpawnObstacleWaves() {
		yield return new WaitForSeconds (obstacleSpawn.startWait); //Seconds before spawning starts
        while (!hasBossSpawned)
        {
            // Same count rule as enemy waves, but with no distance bonus.
            obstacleSpawn.spawnCount = (int)UnityEngine.Random.Range(obstacleSpawn.minSpawnCount, Mathf.Clamp(obstacleSpawn.minSpawnCount + gameSpeed.getIncrement() * obstacleSpawn.spawnIncrementMultiplier, 0, obstacleSpawn.maxSpawnCount));
            for (int i = 0; i < obstacleSpawn.spawnCount; i++) {
                GameObject obstacle = objectPooler.getPoolObject(obstacles[UnityEngine.Random.Range(
                                          obstacleSpawn.instanceStart, obstacleSpawn.instanceLimit)].name);
                obstacle.transform.parent = worldObjects.transform;
                yield return new WaitForSeconds(obstacleSpawn.SpawnInterval);
            }
			// Any extra wave delay added from outside is used once and then reset.
			yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f) + obstacleSpawn.spawnWaveAllowance);
            obstacleSpawn.spawnWaveAllowance = 0;
		}
	}

	IEnumerator SpawnCoins() {
        yield return new WaitForSeconds(coinSpawn.startWait); //Seconds before spawning starts
		// Coins and power-ups stop once the remaining enemy budget falls to maxSpawnCount or
		// below.
		while(!hasBossSpawned && enemySpawn.totalEnemyCount > enemySpawn.maxSpawnCount) {
            GameObject coin = objectPooler.getPoolObject(coinGroups[UnityEngine.Random.Range(0, coinGroups.Length)].name);
            coin.transform.parent = worldObjects.transform;
            yield return new WaitForSeconds(coinSpawn.WaveInterval);
        }
    }

	IEnumerator SpawnPowerUps() {
        yield return new WaitForSeconds(powerUpSpawn.WaveInterval);
		while(!hasBossSpawned && enemySpawn.totalEnemyCount > enemySpawn.maxSpawnCount) {
            if (powerUpSpawn.WillSpawn) {
                // The integer Range excludes its upper bound, so Length lets every entry be chosen.
                GameObject powerup = objectPooler.getPoolObject(powerups[UnityEngine.Random.Range(0, powerups.Length)].name);
                powerup.transform.parent = worldObjects.transform;
            }
            yield return new WaitForSeconds(powerUpSpawn.WaveInterval);
        }
	}

	private void EnemySpawnUpdate() { //update delay between enemies if the game is speeding up
        // The interval shrinks as speed grows, but never drops below the minimum plus a random 0.4
        // to 0.8 seconds.
        enemySpawn.waveInterval = Mathf.Clamp(
            enemySpawn.waveIntervalConstant - gameSpeed.getIncrement(), 
            enemySpawn.minWaveInterval + UnityEngine.Random.Range(0.4f, 0.8f), 
            enemySpawn.waveIntervalConstant);
	}

	private void ObstacleSpawnUpdate() { //update delay of spawning obstacle waves if the game is speeding up
        obstacleSpawn.waveInterval = Mathf.Clamp(
            obstacleSpawn.waveIntervalConstant - gameSpeed.getIncrement(),
            obstacleSpawn.minWaveInterval + UnityEngine.Random.Range(0.5f, 1f),
            obstacleSpawn.waveIntervalConstant);
	}

	//          ACCESS TO DATA MANAGER CLASS            
    private void PrepareLevel() {
        //Prepares the game mode required.
        PrepareGameMode();
        //Prepares the specifications in order to have a better flow of the game.
        enemySpawn.startWait = UnityEngine.Random.Range(3, 5); 
        enemySpawn.spawnIntervalConstant = 2;
        enemySpawn.minSpawnInterval = 0.15f;
        enemySpawn.maxSpawnInterval = 1f;
        enemySpawn.totalEnemyCount = getTotalEnemyCount(0);
        obstacleSpawn.spawnIntervalConstant = 3;
        obstacleSpawn.startWait = UnityEngine.Random.Range(2, 4);   
        obstacleSpawn.minSpawnInterval = 0.8f;
        obstacleSpawn.maxSpawnInterval = 1.3f;
        coinSpawn.startWait = UnityEngine.Random.Range(2, 4);
        movingObjectSpeed.incrementMultiplier = 0.00006f;
    }

    private void PrepareGameMode() {
        GameModeController controller;
        // Mode 0 is Level, anything else is Survival, which replaces the enemies array with its
        // own list.
        if (gameMode == 0) {
            controller = levelController;
            isBossLevel = levelController.isBossLevel;
        } else {
            controller = survivalController;
            enemies = survivalController.setEnemies();
        }
        ChangeWorld(controller.world);
        enemySpawn.instanceStart = controller.enemyInstanceStart;
        enemySpawn.instanceLimit = controller.enemyInstanceLimit;
        enemySpawn.minWaveInterval = controller.enemyMinWaveInterval;
        enemySpawn.waveIntervalConstant = controller.enemyMaxWaveInterval;
        enemySpawn.minSpawnCount = controller.enemyMinSpawnCount;
        enemySpawn.maxSpawnCount = controller.enemyMaxSpawnCount;
        setEnemyCount(controller.enemyCount);
        enemySpawn.spawnIncrementMultiplier = controller.spawnIncrementMultiplier;
        obstacleSpawn.instanceStart = controller.obstacleInstanceStart;
        obstacleSpawn.instanceLimit = controller.obstacleInstanceLimit;
        obstacleSpawn.minWaveInterval = controller.obstacleMinWaveInterval;
        obstacleSpawn.waveIntervalConstant = controller.obstacleMaxWaveInterval;
        obstacleSpawn.minSpawnCount = controller.obstacleMinSpawnCount;
        obstacleSpawn.maxSpawnCount = controller.obstacleMaxSpawnCount;
        gameSpeed.maxSpeed = controller.maxGameSpeed;
        gameSpeed.minSpeed = controller.minGameSpeed;
    }

    /// <summary>
    /// The flag is set at once so spawners stop; the boss appears 6 seconds later and only once,
    /// and later waves are capped at 5.
    /// </summary>
    public IEnumerator PrepareBoss() {
        hasBossSpawned = true;
        yield return new WaitForSeconds(6.0f);
        if (!hasPreparedBoss) {
            Instantiate(boss[levelController.world]);
            enemySpawn.maxSpawnCount = 5;
            hasPreparedBoss = true;
        }
    }

    private void UpdateMovingObjectSpeed()
    {
        // Speed only ever rises: each running frame adds current game speed times 0.00006, so it
        // depends on frame rate.
        movingObjectSpeed.setSpeed(movingObjectSpeed.getSpeed() + gameSpeed.getCurrentSpeed(distance) * movingObjectSpeed.incrementMultiplier);
    }

    // Rounding a value
    private float RoundUp(float decimalPlaces, float value) {
        // E.g. 2 places and 12.345 give round(1234.5) / 100, which is about 12.34 or 12.35.
        decimalPlaces = Mathf.Pow(10, decimalPlaces);
        value = Mathf.Round(value * decimalPlaces) / decimalPlaces;
        return value;
   }

	//          CHANGE THE WORLD            
    public void ChangeWorld(int index) {
        //Change the world by destroying the current world and place down the next world.
        if (GameObject.FindWithTag("WorldHolder") != null) {
            // Clears the current world first, so what lies in it goes back to the pool rather
            // than being destroyed with it.
            CleanWorld();
            Destroy(GameObject.FindWithTag("WorldHolder"));
        }
        // ChangeWorld runs from Awake, before Start caches the containers, so ClearWorld looks
        // them up again itself.
        Instantiate(worlds[index]);
        CleanWorld();    
    }

    public void ClearWorld() {
        enemiesContainer = GameObject.FindWithTag("Enemies");
        worldObjects = GameObject.FindWithTag("WorldObjects");
        //Clears all the elements in the enemy container.
        //Creating a list.
        System.Collections.Generic.List<GameObject> enemyObjects = new System.Collections.Generic.List<GameObject>();
        System.Collections.Generic.List<GameObject> worldObjectList = new System.Collections.Generic.List<GameObject>();

        //Adding all enemies currently in the world.
        for (int i = 0; i < enemiesContainer.transform.childCount; i++) {
            enemyObjects.Add(enemiesContainer.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < worldObjects.transform.childCount; i++) {
            worldObjectList.Add(worldObjects.transform.GetChild(i).gameObject);
        }

        //Clear all the enemies
        for (int i = 0; i < enemyObjects.Count; i++) {
            // RequireReceiver makes every child of the enemy container need a DestroyObject
            // handler.
            enemyObjects[i].SendMessage("DestroyObject", SendMessageOptions.RequireReceiver);
        }
        //Clear all the world objects
        for (int i = 0; i < worldObjectList.Count; i++) {
            //If imediate deletion adding
            if (worldObjectList[i].CompareTag("Obstacle")) {
                worldObjectList[i].GetComponent<ObstacleController>().DestroyObject();
            }

            //Repool all elements missed in the editor
            if (worldObjectList[i].activeSelf) {
                objectPooler.Repool(worldObjectList[i]); 
            }
        }
    }

    public void CleanWorld() {
        //Clears the world for the boss fight.
        ClearWorld();
        //Stores the gameObjects with the specificed tag
        GameObject[] touchHolders = GameObject.FindGameObjectsWithTag("Touch");
        GameObject[] bossAttack = GameObject.FindGameObjectsWithTag("BossAttack");

        for (int i = 0; i < bossAttack.Length; i++) {
            Destroy(bossAttack[i]);
        }

        //repools the objects if an item was missed.
        for (int i = 0; i < touchHolders.Length; i++) {
            objectPooler.Repool(touchHolders[i]);
        }
            
    }
    
    public void ChangeWorldValues() { // used mainly for survival mode
        enemySpawn.instanceLimit = survivalController.enemyInstanceLimit;
        obstacleSpawn.instanceStart = survivalController.obstacleInstanceStart;
        obstacleSpawn.instanceLimit = survivalController.obstacleInstanceLimit;
    }
    
	//          GAME RELATED OPERATIONS            
    public int Target() {
        if (isBossLevel) {
            // Boss levels count only types 1 and up, matching the boss trigger; survival has no
            // target.
            return getTotalEnemyCount(1);
        }
        else if (gameMode == 1) {
            return 0;
        }
        else {
            return getTotalEnemyCount(0);
        }
    }

    public int getTotalEnemyCount(int startingIndex) {
        int count = 0;
        for (int i = startingIndex; i < enemySpawn.enemyCount.Length; i++) {
            count += enemySpawn.enemyCount[i];
        }
        return count;
    }

    public float getPlayerSpeedIncrease() {
        if (gameMode == 0) {
            return levelController.playerSpeed;
        } else {
            return survivalController.playerSpeed;
        }
    }

    public void IncreaseScore(int value) {
        if (gameMode == 1) {
            // Survival score is scaled by the multiplier, (worldsUnlocked + 1) / 3 and world * 0.5
            // clamped to 1..2; e.g. 100 at 1.5x, 2 worlds, world 3 gives 100 * 1.5 * 1 * 1.5 =
            // 225.
            score += (int)(value * multiplier * ((worldsUnlocked + 1.0f)/ 3.0f) * Mathf.Clamp(levelController.world * .5f, 1, 2));
        }
        else {
            score += value;
        }
    }

    public void IncreaseMultiplier() {
        // Each hit adds 0.05 up to 3x; world 0 in level mode resets at once, so its multiplier
        // stays at 1 and combo at 0.
        multiplier = Mathf.Clamp(multiplier + 0.05f, 1, 3);
		combo++;
        if (levelController.world == 0 && gameMode == 0) {
            ResetMultiplier();
        }
    }

    public void ResetMultiplier() {
        multiplier = 1;
        combo = 0;
    }

    public int Score {
        get { return score; }
        set { score = value; }
    }

    public int Coins {
        get { return coins; }
        set { coins = value; }
    }

    public void IncreaseCoins(int value) {
        coins += value;
    }
    
	public void PauseGame() {
        Time.timeScale = 0f;
        isPaused = true;
        gameUI.SetActive(false);
        // Needs an object tagged World with an AudioSource.
        GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
        System.GC.Collect();
    }

    public void ResumeGame() {
        Time.timeScale = 1;
        isPaused = false;
        gameUI.SetActive(true);
        GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
    }

    public void setEnemyCount(int[] enemyCount) {
        enemySpawn.enemyCount = enemyCount;
    }

    public int getEnemiesDefeated() {
        return enemiesDefeated;
    }

    public void IncreaseEnemiesDefeated(int value) {
        enemiesDefeated += value;
    }

    public float getMovingObjectSpeed() {
        return movingObjectSpeed.getSpeed();
    }

    public float getDistance() {
        return RoundUp(2, distance);
    }

    public float getSpeedIncrement() {
        return gameSpeed.getIncrement(); ;
    }

    public float getGameSpeed() {
        // Reported speed is relative to the base, so it reads 0 at the start.
        return gameSpeed.getCurrentSpeed(distance) - gameSpeed.normalizeSpeed;
    }

    public float getMaxGameSpeed() {
        return gameSpeed.getMaxSpeed();
    }

    public void setObstacleSpawnCountAllowance(int allowance) {
        obstacleSpawn.spawnCount += allowance;
    }

    public void setObstacleSpawnWaveAllowance(float allowance) {
        obstacleSpawn.spawnWaveAllowance += allowance;
    }

    public int getEnemySpawnIncrease() {
        // One extra enemy per wave from a distance of about 286 and two from about 572; 572 *
        // 0.0035 = 2.002.
        return Mathf.Clamp((int)(distance * 0.0035f), 0, 2);
    }

    public int EnemyMinSpawnCount {
        get { return enemySpawn.minSpawnCount; }
        set { enemySpawn.minSpawnCount = value; }
    }

    public float Multiplier {
        get { return multiplier; }
        set { multiplier = value; }
    }

    public int LifeReward {
        get {
            if (gameMode == 0) {
                float life = playerController.getPlayerLife();
                // Level mode returns half the remaining life, truncated; survival gives nothing.
                return (int)(life * .5f);
            } else {
                return 0;
            }
        }
    }

    public int DistanceReward {
        get { return (int)(distance * 1.5f); }
    }

    public int[] EnemyKills {
        get { return enemyKills; }
        set { enemyKills = value; }
    }

    public int Combo {
        get { return combo; }
        set { combo = value; }
    }

    public int HighestCombo {
        get { return highestCombo; }
        set { highestCombo = value; }
    }

    public bool IsPaused {
        get { return isPaused; }
        set { isPaused = value; }
    }

    public bool IsRushMode {
        get { return isRushMode; }
        set { isRushMode = value; }
    }

	public bool HasBossSpawned
    {
        get { return hasBossSpawned; }
        set { hasBossSpawned = value; }
    }

    public bool HasPreparedBoss {
        get { return hasPreparedBoss; }
        set { hasPreparedBoss = value; }
    }
		
	public bool IsTutorialOn {
        get { return isTutorialOn; }
        set { isTutorialOn = value; }
    }

    public bool HasPlayerWon {
        get { return hasPlayerWon; }
        set { hasPlayerWon = value; }
    }

    public bool HasClearedEnemies {
        get { 
            // Computed on each read: true only when the budget is used up and the enemy container
            // has no children; the setter's value is overwritten.
            hasClearedEnemies = false;
            if (enemySpawn.totalEnemyCount <= 0 && GameObject.FindWithTag("Enemies").transform.childCount == 0) {
                hasClearedEnemies = true;
            }
            return hasClearedEnemies; 
        }
        set { hasClearedEnemies = value; }
    }

    public bool HasDefeatedBoss {
        get { return hasDefeatedBoss; }
        set { hasDefeatedBoss = value; }
    }

    public bool GameOver {
        get { return gameOver; }
        set { gameOver = value; }
    }

    public bool HasGameEnded {
        get { return hasGameEnded; }
        set { hasGameEnded = value; }
    }
}

[System.Serializable]
public class EnemySpawning {
    public GameObject[] enemies;
    public int spawnCount;
    public int minSpawnCount;
    public int maxSpawnCount;
    public int instanceStart;
    public int instanceLimit;
    public int totalEnemyCount;
    // total of all the type of a specific enemy that can appear in the level. [0] = normal, [1] = special, [2] = buff, [3] = debuff
    public int[] enemyCount = new int[4];
    public int selectedElement;

    public float startWait;
    public float spawnIntervalConstant;
    public float minSpawnInterval;
    public float maxSpawnInterval;
    public float waveInterval;
    public float waveIntervalConstant;
    public float minWaveInterval;
    public float waveIncrementMultiplier = 0.05f;
    public float spawnIncrementMultiplier = 0.5f;

    public float SpawnInterval {
        get { return UnityEngine.Random.Range(minSpawnInterval, maxSpawnInterval); }
    }
}

[System.Serializable]
public class ObstacleSpawning {
    public int spawnCount;
    public int minSpawnCount;
    public int maxSpawnCount;
    public int instanceStart;
    public int instanceLimit;

    public float startWait;
    public float spawnIntervalConstant;
    public float minSpawnInterval;
    public float maxSpawnInterval;
    public float spawnWaveAllowance;
    public float waveInterval;
    public float waveIntervalConstant;
    public float minWaveInterval;
    public float waveIncrementMultiplier = 0.05f;
    public float spawnIncrementMultiplier = 0.5f;

    public float SpawnInterval {
        get { return UnityEngine.Random.Range(minSpawnInterval, maxSpawnInterval); }
    }
}

[System.Serializable]
public class CoinSpawning {
    public int minSpawnCount = 3;
    public int maxSpawnCount = 6;
    public float startWait;
    public float spawnInterval = .4f;
    public float minWaveInterval = 2.5f;
    public float maxWaveInterval = 4f;

    public int SpawnCount {
        get { return UnityEngine.Random.Range(minSpawnCount, maxSpawnCount); }
    }

    public float WaveInterval {
        get { return UnityEngine.Random.Range(minWaveInterval, maxWaveInterval); }
    }
}

[System.Serializable]
public class PowerUpSpawning {
    public float minWaveInterval = 17.5f;
    public float maxWaveInterval = 20f;

    public float WaveInterval {
        get { return UnityEngine.Random.Range(minWaveInterval, maxWaveInterval); }
    }

    public bool WillSpawn {
        get {
            // A 40% chance each power-up wave.
            if (UnityEngine.Random.value < 0.4) {
                return true;
            }
            return false;
        }
    }
}

class GameSpeed {
    public float currentSpeed;
    public float normalizeSpeed;
    private float increment;

    public float maxSpeed = 8;
    public float minSpeed = 3;

    float incrementRate = 0.008f;

    public GameSpeed() {
        // Set from the defaults of 3; min and max are replaced later from the mode controller, but
        // these start values stay.
        currentSpeed = minSpeed;
        normalizeSpeed = minSpeed;
    }


    public float getIncrement() {
        return increment;
    }

    public float getCurrentSpeed(float distance) { //like so, the speed will increase gradually as the player travels
        // Increment is 0.008 per unit of distance, e.g. 500 gives 4, so speed reaches a max of 8
        // from 3 at a distance of 625.
        increment = distance * incrementRate;
        return Mathf.Clamp(currentSpeed + increment, minSpeed, maxSpeed);
    }

    public float getMaxSpeed() {
        return maxSpeed;
    }
}

class MovingGameObjectSpeed {//enemy and objects | allows to control which elements are moving at certain speed
    public float incrementMultiplier;//Multiplier to control the increment from each wave of enemies or objects.
    private float speed;//base speed

    public float getSpeed()
    {
        return speed;
    }

    public void setSpeed(float newSpeed)
    {
        speed = newSpeed;
    }


}
