/*
 * Once at Start, raises this object's maximum speed by a fifth of its initial speed, counted from
 * whichever of the two is larger. Initial 10 with max 8 gives 12; initial 10 with max 15 gives 17.
 */
using UnityEngine;

public class EnemyEarthAbnormalism : MonoBehaviour {

	private GameObjectMover gameObjectMover;

	// Use this for initialization
	void Start () {
		gameObjectMover = GetComponent<GameObjectMover>();
		if(gameObjectMover.speed.initialSpeed > gameObjectMover.speed.getMaxSpeed()){
			gameObjectMover.speed.setMaxSpeed(gameObjectMover.speed.initialSpeed + gameObjectMover.speed.initialSpeed *.2f);

		}else{

			gameObjectMover.speed.setMaxSpeed(gameObjectMover.speed.getMaxSpeed() + gameObjectMover.speed.initialSpeed *.2f);
		}
	}
	

}
