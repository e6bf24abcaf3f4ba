/*
 * Applies an explosion's damage to colliders entering its trigger: to the player unless ethereal,
 * and to an enemy only when the explosion's element matches that enemy's weakness element.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour {
	
	public int damage;
	public int element;

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) {
			PlayerController controller = other.gameObject.GetComponent<PlayerController>();
            if (!controller.IsEthereal)
            {
                controller.PlayerAttainDamage(damage);
            }
		}

		if (other.CompareTag("Enemy")) {
			EnemyController controller = other.gameObject.GetComponent<EnemyController>();
			if (controller.weaknessElement == element) {
				controller.HasPlayerContact = true;
				controller.EnemyAttainDamage(damage);
			}
		}

	}
}
