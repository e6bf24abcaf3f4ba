/*
 * Reacts to colliders leaving this trigger: an escaping enemy resets the score multiplier and,
 * unless the player is ethereal, deals damage; the leaving object is then either destroyed or
 * returned to the pool.
 */
using UnityEngine;

public class BoundaryController : MonoBehaviour {

	PlayerController playerController;
	GameController gameController;
	ObjectPooler objectPooler;

	void Start () {
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
	}

	public void OnTriggerExit(Collider other)
	{	
		if(other.CompareTag("Enemy")){
			EnemyController enemy = other.GetComponent<EnemyController>();

			gameController.ResetMultiplier();

			if(!playerController.IsEthereal){
				// Damage is the enemy's remaining life plus its initial armor, truncated by the
				// int cast, so a sum of 15.7 deals 15.
				playerController.PlayerAttainDamage((int)(enemy.getLife() + enemy.initialArmor) );
			}
		}	

		if (other.CompareTag("BossAttack"))
        {
            Destroy(other.gameObject);
        }
		else if(!other.CompareTag("Player") && !other.CompareTag("Coin") && !other.CompareTag("ObstacleCollider")){
		  objectPooler.Repool(other.gameObject);
		}

	}

}
