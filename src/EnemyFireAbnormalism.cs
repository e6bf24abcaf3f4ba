/*
 * Makes this enemy hurt what it runs into. The player takes damage equal to this enemy's starting
 * life, with no lane or ethereal check, and any enemy whose element is 2 takes the same damage.
 */
using UnityEngine;

public class EnemyFireAbnormalism : MonoBehaviour {
	private PlayerController playerController;
	private EnemyController enemyController;

	void Start () {
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		enemyController = GetComponent<EnemyController>();

	}	
	void Update () {

	}

	public void OnTriggerEnter (Collider other){
		if(other.CompareTag("Player")){
			playerController.PlayerAttainDamage(enemyController.getLife());
		}
		if(other.CompareTag("Enemy")){
			EnemyController collidedEnemy = other.gameObject.GetComponent<EnemyController>();
			if(collidedEnemy.element == 2){ // earth type enemy only

				// No player contact is marked, so a kill here counts toward EnemyKills but adds no
				// score.
				collidedEnemy.EnemyAttainDamage(enemyController.getLife());
			}
		}
	}
}
