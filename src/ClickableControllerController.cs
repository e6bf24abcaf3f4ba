/*
 * A tappable object that acts only when the player's current element matches its weakness or the
 * player has fire form. It then rolls a random outcome at its own position: a power-up, an enemy,
 * an explosion, or only a destroy animation. Spawned items get this object's lane through their
 * LaneController and are placed with setPosition. Finally it marks the player as connected and
 * returns itself to the pool.
 */
using UnityEngine;

public class ClickableControllerController : MonoBehaviour {

	public GameObject[] powerUps;
	public GameObject[] enemies;
	
	public GameObject explosion;
	public GameObject destroyAnimation;

	LaneController laneController;
	PlayerController playerController;
	ObjectPooler objectPooler;
	GameObject enemiesContainer, worldObjects;

	public int weaknessElement; 

	void Start () {
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		laneController = GetComponent<LaneController>();
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
		enemiesContainer = GameObject.FindWithTag("Enemies");
		worldObjects = GameObject.FindWithTag("WorldObjects");
	}

	public void OnTouch(){

		if(weaknessElement == playerController.getCurrentElement() || playerController.HasFireForm){ 

			// Random.value lies between 0 and 1, so the clamp leaves it unchanged. Each branch
			// draws a fresh value, which gives about 20% power-up, 72% enemy (0.8 × 0.9), 2.4%
			// explosion (0.8 × 0.1 × 0.3) and 5.6% destroy animation only.
			if(Mathf.Clamp(Random.value, 0, 9) < 0.2f){ // power-up
				GameObject powerUp = objectPooler.getPoolObject(powerUps[Random.Range(0, powerUps.Length)].name);
				powerUp.transform.parent = worldObjects.transform;
				powerUp.transform.position = transform.position;
				powerUp.GetComponent<LaneController>().isMovableOnAwake = false;
				powerUp.GetComponent<LaneController>().isPlayerDependent = false;
				powerUp.GetComponent<LaneController>().setCurrentLane(laneController.getCurrentLane());
				powerUp.GetComponent<LaneController>().setPosition();
				powerUp.GetComponent<PerksController>().IsCoinCollisionOn = false;
				InstantiateDestroyAnimation();
			} 
			else if(Mathf.Clamp(Random.value, 0, 9) < 0.9f){ // enemy
				GameObject enemy = objectPooler.getPoolObject(enemies[Random.Range(0, enemies.Length)].name);
				enemy.transform.position = transform.position;
				enemy.GetComponent<LaneController>().isMovableOnAwake = false;
				enemy.GetComponent<LaneController>().isPlayerDependent = false;
				enemy.GetComponent<LaneController>().setCurrentLane(laneController.getCurrentLane());
				enemy.GetComponent<LaneController>().setPosition();
				InstantiateDestroyAnimation();
			}
			else if(Mathf.Clamp(Random.value, 0, 9) < 0.3f){ // explosion
				GameObject instantiatedExplosion = objectPooler.getAnimation(explosion.name);
				instantiatedExplosion.transform.parent = worldObjects.transform;
				// The pooled explosion keeps its own height and takes only x and z from this
				// object; this branch plays no destroy animation.
				instantiatedExplosion.transform.position = new Vector3(transform.position.x, instantiatedExplosion.transform.position.y, transform.position.z);
			}
			else{
				InstantiateDestroyAnimation();
			}

			playerController.HasConnected = true;

			// Repooling comes last because every spawn above first reads this object's transform
			// and lane.
			objectPooler.Repool(gameObject);
		} 
	}

	private void InstantiateDestroyAnimation(){
		GameObject animation = objectPooler.getAnimation(destroyAnimation.name);
		animation.transform.position = new Vector3(transform.position.x, 
											 transform.position.y + 0.2f, 
											 transform.position.z);
		animation.transform.parent = worldObjects.transform;
	}
}
