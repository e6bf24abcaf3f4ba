/*
 * Shows and toggles the equip state of one of three elemental abilities, chosen by id, using
 * "-Unlocked" and "-Status" integer flags read from and written to DataManager. Each frame the
 * label reflects those flags, and a locked entry is dimmed. Pressing an unlocked entry opens a
 * prompt object offering EQUIP or UNEQUIP, and Accept applies the choice. Accept clears every
 * ability's status before equipping, so at most one ability is marked equipped after it runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AbilityEquipController : MonoBehaviour, IPointerDownHandler {

    public Text text;
    public int id;
    public GameObject promptObject;
    public Image image;
    public string textTitle;
    public string textDescription;

    /// <summary>
    /// Indexed by id, so id must be 0, 1 or 2; the names prefix the stored keys, e.g. id 1 reads
    /// "WaterForm-Unlocked".
    /// </summary>
    private string[] abilityString = { "EarthForm", "WaterForm", "FireForm" };

	private void Awake()
    {
        // Calls DataManager.LoadValues before the first Update reads any flag.
        DataManager.LoadValues();
    }

    private void Update () {
        if(DataManager.GetCurrentInt(abilityString[id] + "-Unlocked", 0) != 0)
        {
            if (DataManager.GetCurrentInt(abilityString[id] + "-Status", 0) != 0)
            {
                text.text = "Equipped";
            }
            else
            {
                text.text = "Unequipped";
            }
        }
        else
        {
            text.text = "Not yet Unlocked";
            // Dimming sets alpha to a fixed 0.6, so repeating it every frame while locked gives
            // the same result.
            DeactivateObject(gameObject);
        }
	}

    public void OnPointerDown(PointerEventData data)
    {
        // The click sound plays even when the ability is locked and no prompt opens.
        GetComponent<AudioSource>().Play();
        if (DataManager.GetInt(abilityString[id] + "-Unlocked", 0) != 0)
        {
            var temporaryGameObject = Instantiate(promptObject);
            // SendMessage hands this entry to the new prompt, so the prompt holds a reference back
            // to the object that opened it.
            temporaryGameObject.SendMessage("SetSender", gameObject);
            temporaryGameObject.GetComponent<MessagePromptController>().DisplayMessage(image.sprite, textTitle, textDescription);

            // A status of 0 means not equipped, so the prompt offers to equip; any other value
            // offers to unequip.
            if (DataManager.GetInt(abilityString[id] + "-Status", 0) == 0)
            {
                temporaryGameObject.GetComponent<ConfirmController>().CanAccept(true, "EQUIP");
            }
            else
            {
                temporaryGameObject.GetComponent<ConfirmController>().CanAccept(true, "UNEQUIP");
            }
        }
    }

    public void Accept()
    {
        // Clearing all statuses first and then setting this one leaves only this ability equipped;
        // when it was already equipped, clearing alone unequips it.
        if(DataManager.GetInt(abilityString[id] + "-Status", 0) == 0)
        {
            Deactivate();
            Equip();
        }
        else
        {
            Deactivate();
        }
            
    }

    public void Decline()
    {
        
    }

    public void Deactivate()
    {
        for(int i = 0; i < abilityString.Length; i++)
        {
            DataManager.SetInt(abilityString[i] + "-Status", 0);
        }
    }

    /// <summary>
    /// Lowers the alpha of the root Image and of every Image and Text beneath it to 0.6, keeping
    /// their colours.
    /// </summary>
    void DeactivateObject(GameObject temporaryGameObject)
    {
        //Get all relevant components in the object.
        Component[] imagesComponent = temporaryGameObject.GetComponentsInChildren(typeof(Image));
        Component[] textComponent = temporaryGameObject.GetComponentsInChildren(typeof(Text));

        Color temporaryColor;
        
        // The root object needs its own Image component here, or GetComponent returns null before
        // the colour can be read.
        temporaryColor = temporaryGameObject.GetComponent<Image>().color;
        temporaryColor.a = 0.6f;
        temporaryGameObject.GetComponent<Image>().color = temporaryColor;

        // GetComponentsInChildren also returns the root's own components, so the root Image gets
        // the same 0.6 again.
        foreach (Image temporaryImage in imagesComponent)
        {
            temporaryColor = temporaryImage.color;
            temporaryColor.a = 0.6f;
            temporaryImage.color = temporaryColor;
        }

        foreach (Text temporaryText in textComponent)
        {
            temporaryColor = temporaryText.color;
            temporaryColor.a = 0.6f;
            temporaryText.color = temporaryColor;
        }
    }

    public void Equip()
    {
        // 1 marks the ability as equipped, and Update then shows "Equipped".
        DataManager.SetInt(abilityString[id] + "-Status", 1);
    }
}
