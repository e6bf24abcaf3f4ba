/*
 * Holds one enemy's or obstacle's life and armor and handles touches, damage and contact with the
 * player. OnTouch deals the player's damage when the chosen element matches weaknessElement or
 * fire form is on. A kill scores only if contact was marked, which Update clears every frame, but
 * it always raises the per-element kill count. Running into the player in the same lane either
 * pays coins or hurts the player. Every removal either destroys the object or returns it to the
 * pooler, depending on canDestroy.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {
	public int element; // element
	public int weaknessElement;
	public int type; // 0 = enemy, 1 = obstacle
	public int initialArmor;
	public float initialLife;
	public GameObject deathAnimation;
	public GameObject coinCollisionAnimation;
	public bool isArmored; // if the enemy is armored
	public bool canDestroy; // if the enemy will be destroy or repool


	

	private float life;
	private int armor;
	private bool hasPlayerContact;

	private LaneController laneController;
	private GameController gameController;
	private GameObjectMover gameObjectMover;
	private GameObject worldObjects;
	private GameObject player;
	private PlayerController playerController;
	private ObjectPooler objectPooler;
	private Animator animator;

	void Awake () {
		player = GameObject.FindWithTag("Player");
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
		playerController = player.GetComponent<PlayerController>();
		laneController = GetComponent<LaneController>();
		gameObjectMover = GetComponent<GameObjectMover>();
		// Only armored enemies get an animator, and ChangeArmorState checks isArmored before using
		// it.
		animator = isArmored?GetComponent<Animator>():null;
		worldObjects = GameObject.FindWithTag("WorldObjects");
	}

    /// <summary>
    /// Pooled enemies are re-enabled on reuse, so life and armor reset for each spawn.
    /// </summary>
    void OnEnable() {
        life = initialLife;
        armor = initialArmor;

        ChangeArmorState();
    }
	// Update is called once per frame
	void Update () {
    	hasPlayerContact = false;
		
	}	

	public void OnTouch () {
		if(playerController.getCurrentElement() == weaknessElement || playerController.HasFireForm){
		    playerController.HasConnected = true;
    		hasPlayerContact = true;
			EnemyAttainDamage(playerController.getPlayerDamage());
					

		}else{
			// Touching with the wrong element resets the multiplier and deals no damage.
			gameController.ResetMultiplier();
		}
	}
	void OnTriggerEnter (Collider other){		// for player contact interaction

		// An ethereal player, or one in another lane, passes through untouched.
		if(other.CompareTag("Player") && playerController.getCurrentLane() == laneController.getCurrentLane() && !playerController.IsEthereal){
			if(playerController.IsCoinCollisionOn){
				InstantiateCoinCollisionAnimation();
				// Pays for the remaining life: with life 2 and multiplier 1.5, this gives 3 coins.
				gameController.IncreaseCoins((int) (life * playerController.gameObject.GetComponent<CoinCollision>().multiplier));
			}else{
				playerController.PlayerAttainDamage(life + armor);
			}
			if(canDestroy){
				Destroy(gameObject);
			}else{
				objectPooler.Repool(gameObject);
			}
		}
	}

	void EnemyDestroy(){
	    if (life <= 0 ){
			if(hasPlayerContact){
				gameController.IncreaseMultiplier();
				gameController.IncreaseScore((int) initialLife + armor);
				gameController.IncreaseEnemiesDefeated(1);
			    
			}
			// Kills from other sources, such as EnemyFireAbnormalism, also count here, but without
			// contact they add no score.
			gameController.EnemyKills[element]++;
			DestroyObject();
			
	    }	

		
	}


	public int getCurrentLane(){
		return laneController.getCurrentLane();
	}
	/// <summary>
	/// Returns the starting life, not the remaining life.
	/// </summary>
	public float getLife(){
		return initialLife;
	}


	public void EnemyAttainDamage(float damage){
		if(armor <= 0){
			// A single hit removes at most initialLife.
			life -= Mathf.Clamp(damage,0,initialLife);
				
		}else{
			// Armor absorbs damage first, after truncating it to an int. With armor 2, life 3 and
			// damage 5, armor drops to -3, life loses 3 to reach 0, and armor is set back to 0, so
			// the enemy dies. A damage of 1.5 on armor 2 leaves armor 1 and life untouched.
			armor -= (int)damage;
			if(armor < 0){
				life -= Mathf.Clamp(Mathf.Abs(armor),0,initialLife);
				armor = 0;
			}
			ChangeArmorState();
		    
		}
		EnemyDestroy();
	}
	
	void ChangeArmorState(){
		if(isArmored){
			animator.SetInteger("armor",armor);
		}
	}
	public void InstantiateCoinCollisionAnimation(){
		GameObject animation = objectPooler.getAnimation(coinCollisionAnimation.name);
		animation.transform.position	= new Vector3(transform.position.x,transform.position.y + .4f, transform.position.z) ;
		animation.transform.parent = worldObjects.transform;
			
	}
	public void DestroyObject(){
		GameObject animation = objectPooler.getAnimation(deathAnimation.name);
		// The enemy's y is added to the animation's current y, while x and z are copied directly.
		animation.gameObject.transform.position = new Vector3(transform.position.x, animation.gameObject.transform.position.y + transform.position.y, transform.position.z);
		animation.transform.parent = worldObjects.transform;
		
		if(canDestroy){
			Destroy(gameObject);
		}else{
			objectPooler.Repool(gameObject);
		}
	}

	public bool HasPlayerContact {
		get {
			return hasPlayerContact;
		}
		set {
			hasPlayerContact = value;
		}
	}

}
