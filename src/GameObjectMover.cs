/*
 * Moves a rigidbody along its local right axis on every physics step. Its speed is either fixed or
 * grows with GameController's moving-object speed, capped per object. Speed holds the values.
 * Start must run before FixedUpdate, because it sets the cap from GameController's max game speed.
 */
using UnityEngine;

[System.Serializable]
public class Speed{
    public float initialSpeed;
    public float speed;
    public float maxSpeed;

    public float getSpeed(){
        return speed;
    }

    public void setSpeed(float newSpeed){
        speed = newSpeed;
    }

    public float getMaxSpeed(){
        return maxSpeed;
    }

    public void setMaxSpeed(float value){
        maxSpeed = value;
    }
}

public class GameObjectMover : MonoBehaviour
{
    public Speed speed;

    private GameController gameController;
    private Rigidbody rb;
    public int direction = -1;
    public bool isConstant = true;
    public bool willMove = true;
    /// <summary>
    /// The object's cap is the game's max speed divided by this, so a max game speed of 12 gives a
    /// cap of 3.
    /// </summary>
    private float maxSpeedClamp = 4;
    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        rb = GetComponent<Rigidbody>();
        speed.setMaxSpeed(gameController.getMaxGameSpeed()/maxSpeedClamp);
    }

    void FixedUpdate()
    {
        if(isConstant){
            speed.setSpeed(speed.initialSpeed);
        }else{
            // Clamp keeps the result between initialSpeed and the cap. With initial 1, an added
            // 2.5 and a cap of 3, 3.5 becomes 3.
            speed.setSpeed(Mathf.Clamp(speed.initialSpeed + gameController.getMovingObjectSpeed(), speed.initialSpeed, speed.getMaxSpeed()));
        }

        if(willMove){
            // With direction -1 the object moves along the negative local right axis. The speed is
            // rounded to one decimal place first.
            rb.velocity = direction * (transform.right * RoundUp(1, speed.getSpeed()));
        }else{
            rb.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Scales, rounds to the nearest whole number and scales back. For RoundUp(1, 2.46): 2.46 × 10
    /// = 24.6, rounded to 25, divided by 10 gives 2.5.
    /// </summary>
    private float RoundUp(float decimalPlaces, float value){
        decimalPlaces = Mathf.Pow(10, decimalPlaces);
        return Mathf.Round(value * decimalPlaces)/decimalPlaces;
    }
}
