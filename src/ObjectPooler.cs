/*
 * Creates inactive copies of every prefab as children of this object and hands them out. Enemies,
 * obstacles, power-ups, coins and indicators are found by name in objectPool, copied on demand
 * when all are busy, and returned through Repool. Animations and touch effects come from separate
 * per-kind lists handed out round-robin. Every instance created at startup also goes into
 * objectPool, so Repool recognises it. The pool is built in Start, so calls before then find empty
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public GameObject[] enemies;
    public GameObject[] obstacles;
    public GameObject[] powerups;
    public GameObject[] touchEffects;
    public GameObject[] coinGroups;
    public GameObject[] powerUpIndicators;
    public GameObject deathAnimation;
    public GameObject coinCollisionAnimation;
    public GameObject obstacleDestroyAnimation;
    public GameObject iceObstacleDestroyAnimation;
    public GameObject explosion;
    /// <summary>
    /// Copies per prefab: each entry in enemies gets maxEnemies instances, so 3 prefabs with
    /// maxEnemies 5 make 15.
    /// </summary>
    public int maxEnemies;
    public int maxObstacles;
    public int maxPowerups;
    public int maxPowerUpIndicators;
    public int maxCoins;
    public int maxExplosion;
    public int maxTouchEffects;
    public int maxDeathAnimation;
    public int maxCoinCollisionAnimation;
    public int maxObstacleDestroyAnimation;
    public int maxIceObstacleDestroyAnimation;
    /// <summary>
    /// The kind index last matched by getAnimation. It is kept between calls and reused when no
    /// name matches.
    /// </summary>
    private int animationId = 0;
    /// <summary>
    /// First used as the list index while touch effects are built, then as the kind last matched by
    /// getTouchEffect. When no name matches on the first call, it still holds touchEffects.Length
    /// from building.
    /// </summary>
    private int touchId = 0;

    public List<GameObject> objectPool = new List<GameObject>();
    /// <summary>
    /// List i holds the instances that getAnimation looks up through animationNames[i]. Index 4 is
    /// filled from explosion.
    /// </summary>
    private List<List<GameObject>> animationLists = new List<List<GameObject>>()
    {
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>()
    };
    /// <summary>
    /// Filled from touchEffects in array order and matched by position to touchEffectNames. For a
    /// name to return its own effect, touchEffects must be ordered Water, Fire, Earth, Berserk.
    /// </summary>
    private List<List<GameObject>> touchEffectLists = new List<List<GameObject>>()
    {
        new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>()
    };
    /// <summary>
    /// The next index to hand out in each touch-effect list. currentAnimation does the same for the
    /// animation lists.
    /// </summary>
    private int[] currentTouchEffect = new int[4];
    private int[] currentAnimation = new int[5];
    private string[] animationNames = { "EnemyDeath", "CoinCollisionEffect", "ObstacleDestroy", "ObstacleDestroy-Ice", "Enemy-FireAbnormalDeath" };
    private string[] touchEffectNames = { "Water", "Fire", "Earth", "Berserk" };

    // Start is called before the first frame update
    void Start()
    {
        InstantiateObjectPool();
    }

    /// <summary>
    /// Each call adds another full set of copies, because nothing here clears objectPool or the
    /// per-kind lists.
    /// </summary>
    public void InstantiateObjectPool()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            for (int j = 0; j < maxEnemies; j++)
            {
                GameObject instance = Instantiate(enemies[i]);
                instance.transform.SetParent(transform);
                // Inactive means free: getPoolObject picks only instances that are not activeSelf.
                instance.SetActive(false);
                objectPool.Add(instance);
            }
        }
        for (int i = 0; i < obstacles.Length; i++)
        {
            for (int j = 0; j < maxObstacles; j++)
            {
                GameObject instance = Instantiate(obstacles[i]);
                instance.transform.SetParent(transform);
                instance.SetActive(false);
                objectPool.Add(instance);
            }
        }
        for (int i = 0; i < powerups.Length; i++)
        {
            for (int j = 0; j < maxPowerups; j++)
            {
                GameObject instance = Instantiate(powerups[i]);
                instance.transform.SetParent(transform);
                instance.SetActive(false);
                objectPool.Add(instance);
            }
        }
        for (int i = 0; i < touchEffects.Length; i++)
        {
            for (int j = 0; j < maxTouchEffects; j++)
            {
                GameObject instance = Instantiate(touchEffects[i]);
                instance.transform.SetParent(transform);
                instance.SetActive(false);
                objectPool.Add(instance);

                // The list matches the current prefab because touchId counts up once per prefab.
                touchEffectLists[touchId].Add(instance);
            }
            touchId++;
        }
        for (int i = 0; i < coinGroups.Length; i++)
        {
            for (int j = 0; j < maxCoins; j++)
            {
                GameObject instance = Instantiate(coinGroups[i]);
                instance.transform.SetParent(transform);
                instance.SetActive(false);
                objectPool.Add(instance);
            }
        }
        for (int i = 0; i < powerUpIndicators.Length; i++)
        {
            for (int j = 0; j < maxPowerUpIndicators; j++)
            {
                GameObject instance = Instantiate(powerUpIndicators[i]);
                instance.transform.SetParent(transform);
                instance.SetActive(false);
                objectPool.Add(instance);
            }
        }

        for (int i = 0; i < maxDeathAnimation; i++)
        {
            GameObject instance = Instantiate(deathAnimation);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            objectPool.Add(instance);

            animationLists[0].Add(instance);
        }
        for (int i = 0; i < maxCoinCollisionAnimation; i++)
        {
            GameObject instance = Instantiate(coinCollisionAnimation);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            objectPool.Add(instance);

            animationLists[1].Add(instance);
        }
        for (int i = 0; i < maxObstacleDestroyAnimation; i++)
        {
            GameObject instance = Instantiate(obstacleDestroyAnimation);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            objectPool.Add(instance);

            animationLists[2].Add(instance);
        }
        for (int i = 0; i < maxIceObstacleDestroyAnimation; i++)
        {
            GameObject instance = Instantiate(iceObstacleDestroyAnimation);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            objectPool.Add(instance);

            animationLists[3].Add(instance);
        }
        for (int i = 0; i < maxExplosion; i++)
        {
            GameObject instance = Instantiate(explosion);
            instance.transform.SetParent(transform);
            instance.SetActive(false);
            objectPool.Add(instance);

            animationLists[4].Add(instance);
        }
    }

    /// <summary>
    /// Returns the first inactive instance whose name, with Unity's "(Clone)" suffix removed,
    /// equals objectName exactly. If none is free, a copy of one of them joins the pool.
    /// </summary>
    public GameObject getPoolObject(string objectName)
    {
        GameObject objectInstance = null;

        for (int i = 0; i < objectPool.Count; i++)
        {
            // Instantiate names a copy "<prefab>(Clone)", and stripping the suffix gives the
            // prefab name back. A copy of a copy carries the suffix twice, and Replace removes
            // both.
            string value = objectPool[i].name.Replace("(Clone)", string.Empty);
            if (value.Equals(objectName) && !objectPool[i].activeSelf)
            {
                objectInstance = objectPool[i];
                break;
            }
        }

        if (objectInstance == null)
        {
            // Copies the first pooled object with that name, active or not. If none has the name,
            // Find returns null and Instantiate throws ArgumentException.
            objectInstance = Instantiate(objectPool.Find(pooled => pooled.name.Replace("(Clone)", string.Empty).Equals(objectName)));
            objectInstance.transform.SetParent(transform);
            objectPool.Add(objectInstance);
        }

        // The new copy is not deactivated first, so both paths return an active object.
        objectInstance.SetActive(true);

        return objectInstance;
    }

    /// <summary>
    /// Matches by substring, from the last name to the first, so "ObstacleDestroy-Ice" is tested
    /// before "ObstacleDestroy", which it also contains. If nothing matches, the previous
    /// animationId is reused.
    /// </summary>
    public GameObject getAnimation(string objectName)
    {
        GameObject objectInstance = null;

        for (int i = animationNames.Length - 1; i >= 0; i--)
        {
            if (objectName.Contains(animationNames[i]))
            {
                animationId = i;
                break;
            }
        }

        // Round-robin: the instance is returned even if it is still active. With more animations
        // playing at once than instances, the oldest one restarts.
        objectInstance = animationLists[animationId][currentAnimation[animationId]];
        // The index wraps after the last instance. With 5 instances it cycles 0,1,2,3,4,0.
        if (currentAnimation[animationId] >= animationLists[animationId].Count - 1)
        {
            currentAnimation[animationId] = 0;
        }
        else
        {
            currentAnimation[animationId]++;
        }

        objectInstance.SetActive(true);

        return objectInstance;
    }

    public GameObject getTouchEffect(string objectName)
    {
        GameObject objectInstance = null;

        // Names are tested first to last with Contains, so the earliest listed name found in
        // objectName wins.
        for (int i = 0; i < touchEffectNames.Length; i++)
        {
            if (objectName.Contains(touchEffectNames[i]))
            {
                touchId = i;
                break;
            }
        }

        // Same wrap as getAnimation. If the list for the kind is empty, the indexer throws
        // ArgumentOutOfRangeException.
        objectInstance = touchEffectLists[touchId][currentTouchEffect[touchId]];
        if (currentTouchEffect[touchId] >= touchEffectLists[touchId].Count - 1)
        {
            currentTouchEffect[touchId] = 0;
        }
        else
        {
            currentTouchEffect[touchId]++;
        }
        objectInstance.SetActive(true);

        return objectInstance;
    }

    /// <summary>
    /// Only objects held in objectPool are kept, reset and deactivated. Anything else passed in is
    /// destroyed.
    /// </summary>
    public void Repool(GameObject poolObject)
    {

        for (int i = 0; i < objectPool.Count; i++)
        {
            if (objectPool[i] == poolObject)
            {
                // Resets parent and world position to the origin before deactivating, so a reused
                // object does not keep its last place.
                poolObject.transform.parent = this.gameObject.transform;
                poolObject.transform.position = Vector3.zero;
                poolObject.SetActive(false);
                return;
            }
        }

        Destroy(poolObject);
    }

    /// <summary>
    /// Adds the object without parenting or deactivating it. getPoolObject skips it while it stays
    /// active, but Repool recognises it.
    /// </summary>
    public void AddToPool(GameObject objectInstance)
    {
        objectPool.Add(objectInstance);
    }
}
