using UnityEngine;

public class EnemyWaterAbnormalism : MonoBehaviour {

    //used for rota movement
    protected GameObject enemy;
    private GameObjectMover gameObjectMover;
    private LaneController laneController;
    private LaneMovementController laneMovementController;
    protected float movementClamp = 0.035f;

    private void Awake () {
        laneController = GetComponent<LaneController>();
        gameObjectMover = GetComponent<GameObjectMover>();
        laneMovementController = GetComponent<LaneMovementController>();
    }

	// Use this for initialization
	void OnEnable () {
        enemy = this.gameObject;
        //setting the limits of the y range movement
        laneMovementController.setYPad(laneController.yPad);
        laneMovementController.setHeightPad(laneController.heightPad);
        laneMovementController.Activate();
	}
	
	// Update is called once per frame
	void Update () {
        // The rate grows with mover speed and is capped at 0.09; e.g. a speed of 0.0014 gives
        // 0.0014 / 0.035 = 0.04, while any speed of 0.00315 or more hits the cap.
        laneMovementController.setMovementRate(Mathf.Clamp(gameObjectMover.speed.getSpeed() / movementClamp, 0, 0.09f));
	}
}
