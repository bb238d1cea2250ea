/*
 * Drives one slot built by DisplayStorage. Its click handlers move the highlight and send the
 * slot's GearID and buttonID to the craft or result display. Update fades the slot's sprite child
 * according to its vertical position.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayingGearButton : MonoBehaviour {
    public GameObject Child;
    public Image MyImage;

    /// <summary>
    /// Set by DisplayStorage: a material ID in Mode 8 and a User.Storage index otherwise.
    /// </summary>
    public int GearID;
    public int buttonID;

    public Image Auto;
    public Image Highlight;

    public DisplayStorage DS;

    public void DisplayGearDetail()
    {
        CraftUIControl CUC = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>();
        foreach (GameObject tempButton in CUC.AvailableGearDisplay.Buttons)
        {
            tempButton.GetComponent<DisplayingGearButton>().Highlight.gameObject.SetActive(false);
        }
        Highlight.gameObject.SetActive(true);

        // A second click on the gear already shown adds it to the craft list instead of
        // redisplaying it, unless the craft UI's ItemCode is 3.
        if (CUC.DisplayingGearID == GearID)
        {
            if (CUC.ItemCode != 3)
            {
                AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().PutThingIntoCraftList();
                return;
            }
        }
            

        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayGear(GearID);
    }

    public void DisplayGearResult()
    {
        // Unlike DisplayStorage.DisplayHighlight, this leaves DS.highlightNum unchanged.
        AF.UI_s.Gear_result.GetComponentInChildren<CraftResult>().CreatNewDisplay(GearID, buttonID);
        foreach (GameObject tempButton in DS.Buttons)
        {
            tempButton.GetComponent<DisplayingGearButton>().Highlight.gameObject.SetActive(false);
        }
        Highlight.gameObject.SetActive(true);
    }

    void Update()
    {
        if (Child.activeSelf == false || MyImage == null)
            return;
        // Both bounds are exclusive, so at y 120 or y -141 the child sprite is fully transparent.
        if (transform.position.y < 120 && transform.position.y > -141)
        {
            Child.GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            Child.GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
