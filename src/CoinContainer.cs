/*
 * A pooled group of coins. Awake caches its children once, and OnEnable reactivates all of them
 * each time the group is reused. The group repools itself once its z exceeds the player's z by
 * more than ten; for example, with the player at 50, a group at 60.5 is returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinContainer : MonoBehaviour {

	ObjectPooler objectPooler;
	GameObject player;
	List<GameObject> coins= new List<GameObject>();

	private float allowance = 10f;

	void Awake(){
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
		player = GameObject.FindWithTag("Player");
		
		for (int i = 0; i < transform.childCount  ; i++) {
			coins.Add(transform.GetChild(i).gameObject);
		}
	}

	void OnEnable(){
		for (int i = 0; i < coins.Count  ; i++) {
			coins[i].SetActive(true);
		}
	}

	void Update () {
		if(transform.position.z > (player.transform.position.z +allowance) ){
			objectPooler.Repool(gameObject);
		}
	}
	
}
