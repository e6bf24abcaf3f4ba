using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows progress toward GameController.Target() as a fill bar, measured against the value it had
/// at Start. If that starting value is 0 or less, the bar is hidden and the component is disabled.
/// </summary>
public class ProgressController : MonoBehaviour {

    public Image content;
    public Image BG;

    private GameController gameController;
    private Image image;

    private bool isActivated = false;

    private float targetValue;
    private float currentProgress;
    private float oldProgress;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        image = GetComponent<Image>();
        targetValue = gameController.Target();
        // Disabling the component in ChangeState also stops Update, so the division by a zero
        // starting target never runs.
        isActivated = targetValue > 0 ? true : false;
        ChangeState();
    }

    // Update is called once per frame
    void Update () {
        // Example: a start target of 50 and 20 now gives a fill of 0.4. The image is updated only
        // when the value changes.
        currentProgress = Mathf.Clamp(gameController.Target() / targetValue, 0, 1);
        if (oldProgress != currentProgress) {
            oldProgress = currentProgress;
            content.fillAmount = currentProgress;
        }
    }

    public void ChangeState()
    {
        enabled = isActivated;
        image.enabled = isActivated;
        content.enabled = isActivated;
        BG.enabled = isActivated;
    }
}
