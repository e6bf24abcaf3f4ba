/*
 * Shows the boss's remaining life as a fill between 0 and 1. BossController assigns itself to
 * bossController. While life is above 0 the bar is shown, using the initial life cached on
 * activation, e.g. 30 of 120 fills a quarter. Without a boss, or once life reaches 0, the bar's
 * images are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossLifeBarController : MonoBehaviour {
    public Image content;
    public Image BG;
    public BossController bossController;

    private float initialLife;
    private float life;
    private GameController gameController;
    private bool isActivated;

    private void Update()
    {
        if(bossController != null)
        {
            if (bossController.life > 0)
            {
                if (!isActivated)
                {
                    Activate();
                }
            }
            else
            {
                isActivated = false;
            }

            life = Mathf.Clamp(bossController.life / initialLife, 0, 1);
            content.fillAmount = life;
        }

        GetComponent<Image>().enabled = isActivated;
        content.enabled = isActivated;
        BG.enabled = isActivated;
    }

    public void Activate()
    {
        isActivated = true;
        initialLife = bossController.getInitialLife();
    }
}
