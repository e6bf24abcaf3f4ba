using UnityEngine;

public class CoinController : MonoBehaviour
{
	GameController gameController;

	void Awake()
	{
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// Collected on player contact. The coin is only deactivated, so its CoinContainer turns it
	/// back on when the group is reused.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			gameController.IncreaseCoins(1);
			gameObject.SetActive(false);
		}
	}
}
