/*
 * Each frame while the player runs and has not won, moves the camera so that its target sits at a
 * fixed point in the lower-left quarter of the view, with the camera's x held at zero.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;
    public float dampTime = 0.15f;

    private Vector3 velocity = Vector3.zero;
    private Camera cameraComponent;
	PlayerController playerController;
	GameController gameController;
	Transform objectTransform;

    void Start()
    {
        cameraComponent = GetComponent<Camera>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		objectTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (target && playerController.IsRunning && !gameController.HasPlayerWon)
        {
            Vector3 point = cameraComponent.WorldToViewportPoint(target.position);
            // ViewportToWorldPoint gives the world point shown at viewport (0.25, 0.25) at the
            // target's depth, and the difference is how far the camera must shift to put the
            // target there.
            Vector3 delta = target.position - cameraComponent.ViewportToWorldPoint(new Vector3(0.25f, 0.25f, point.z));
            Vector3 destination = objectTransform.position + delta;
            float destZ = Mathf.SmoothDamp(objectTransform.position.z, destination.z, ref velocity.z, dampTime);

			destination.x = 0f;
			// Moves half of the remaining gap each frame, so a gap of 8 units becomes 4 and then
			// 2.
			objectTransform.position = Vector3.Lerp(objectTransform.position, destination, 0.5f);

        }     
    }
}
