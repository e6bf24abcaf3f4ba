/*
 * Fills a UI image each frame with the player's remaining life as a fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeController : MonoBehaviour
{
	PlayerController playerController;
	float currentLife;
	
	public Image content;
	
	void Start()
	{
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
	}
	
	void Update()
	{
		if (currentLife!=playerController.getPlayerLife())
		{
			// Current over initial life, e.g. 30 of 100 gives a fill of 0.3.
			currentLife = playerController.getPlayerLife()/playerController.getPlayerInitialLife();
			content.fillAmount = currentLife;
		}
	}
}
