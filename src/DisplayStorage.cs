/*
 * Builds and refreshes a grid of gear buttons for one storage panel, with the integer Mode
 * choosing what the grid holds. Display destroys the previous buttons and sort button and makes
 * new ones. In Mode 8 it makes one per owned material in a GearCode range. Otherwise it makes a
 * sort button, one button per matching User.Storage entry, and disabled filler slots up to the
 * capacity. ResetStorage rewrites the buttons Display already built, so Display must run first;
 * both use ModeSwitch as the filter and end in DisplayHighlight, which marks one button and passes
 * its IDs to CraftResult.CreatNewDisplay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayStorage : MonoBehaviour
{
    public GameObject prefab;
    /// <summary>
    /// Slots built by the last Display, in grid order; the sort button is not in this list, so
    /// index 0 is the first item slot.
    /// </summary>
    public List<GameObject> Buttons;
    public GameObject Scrollbar;
    /// <summary>
    /// Chooses the filter in ModeSwitch and the path taken in Display: 8 lists materials, 10
    /// refuses to open, and any other value lists storage entries.
    /// </summary>
    public int Mode;

    public int GearPosition; // 0: crafting material; 1: left list 0; 2: left list 1; 3: left list 2.

    public Sprite Sprite_null;

    public int highlightNum;
    public GameObject SortButton;
    GameObject sort;

    /// <summary>
    /// storageID indexes the rebuilt Buttons list, not User.Storage; a negative value becomes 0,
    /// and a value at or past the number of built slots makes the list indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void Display(int storageID)
    {
        if (storageID < 0)
            storageID = 0;
        if (sort != null)
            Destroy(sort);
        if (Mode == 10) // Cannot open
        {
            AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(288), AF.MC.GetString(18));
            AF.UI_s.Gear_result.SetActive(false);
            return;
        }
        if (Mode==1 && AF.User.tutorial==7)
        {
            AF.MC.SetTutorUI(19);
            AF.MC.SetTutorUI(18);
        }
        

        foreach (GameObject tempButton in Buttons)
        {
            Destroy(tempButton);
        }

        // Replacing the list drops the references to the buttons just destroyed, which Unity
        // removes only at the end of the frame.
        Buttons = new List<GameObject>();

        Scrollbar.GetComponent<Scrollbar>().value = 1;

        // column runs from 0 to 7 and row counts the rows; each slot is 38 units apart, so slot
        // 9 lands at x -212, y 72.
        int row = 0;
        int column = 0;
        int storageTotalCount = AF.User.Storage.Count;

        if (Mode == 8)// Crafting UI
        {
            int previousAuto = 0;
            // Field 12 of the item is compared with the string "0"; any other value is parsed and
            // names the material whose button gets the Auto mark.
            if (AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12] != (0).ToString())
                previousAuto = int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12]);
            int ButtonID = 0;

            // Material IDs run from GearCode[11] up to but not including GearCode[12], and only
            // materials with a positive count get a slot, so in this mode GearID holds a material
            // ID.
            for (int i = AF.GearCode[11]; i < AF.GearCode[12]; i++)
            {
                if (AF.User.Material[i] > 0)
                {
                    GameObject newButton = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

                    Buttons.Add(newButton);
                    newButton.transform.SetParent(this.transform);
                    // No sort button takes a slot in this mode, so the first material sits at x
                    // -212, y 110 and the fourth at x -98, y 110.
                    newButton.GetComponent<RectTransform>().position = new Vector3(-212 + column * 38, 110 - 38 * row, 90);
                    newButton.GetComponent<DisplayingGearButton>().Child.SetActive(false); // No child.

                    newButton.GetComponent<DisplayingGearButton>().MyImage.sprite = AF.item.GearList[i];

                    newButton.GetComponent<DisplayingGearButton>().GearID = i;
                    newButton.GetComponent<DisplayingGearButton>().buttonID = ButtonID;
                    ButtonID++;
                    if (previousAuto == i)
                        newButton.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(true);

                    newButton.GetComponent<DisplayingGearButton>().DS = this;

                    column++;
                    if (column == 8)
                    {
                        column = 0;
                        row++;
                    }
                }
            }

            // With no owned material in the range, the panel closes and DisplayHighlight is
            // skipped.
            if (Buttons.Count == 0)
            {
                AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(41), AF.MC.GetString(18));
                AF.UI_s.Gear_result.SetActive(false);
                return;
            }
        }
        else
        {
            // The sort button fills column 0 of row 0, so the first item button starts at column
            // 1.
            sort = Instantiate(SortButton, Vector3.zero, Quaternion.identity) as GameObject;
            sort.transform.SetParent(this.transform);
            sort.GetComponent<RectTransform>().position = new Vector3(-212 + column * 38, 110 - 38 * row, 90);
            sort.GetComponent<Sort>().ds = this;
            column++;

            int Nonempty = 0;
            int ButtonID = 0;
            for (int i = 0; i < storageTotalCount; i++)
            {
                int GearID = int.Parse(AF.User.Storage[i][0]);
                if (ModeSwitch(GearID) == true)
                {
                    Nonempty++;
                    GameObject newButton = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

                    Buttons.Add(newButton);
                    newButton.transform.SetParent(this.transform);
                    newButton.GetComponent<DisplayingGearButton>().Child.SetActive(true);

                    newButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteRenderer>().sprite = AF.item.GearList[GearID];
                    newButton.GetComponent<DisplayingGearButton>().MyImage.sprite = AF.item.GearList[GearID];

                    if (int.Parse(AF.User.Storage[i][5]) > 0)
                    {
                        newButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().enabled = true;
                        // A positive field 5 picks MagicColor at that value minus one, so 1
                        // selects MagicColor[0]; dividing by 255 scales each channel so that a
                        // stored 255 becomes 1.
                        newButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().color = AF.MagicColor[int.Parse(AF.User.Storage[i][5]) - 1] / 255f;
                    }
                    else
                        newButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().enabled = false;
                    // Here GearID is the storage index i, not the gear ID read from field 0.
                    newButton.GetComponent<DisplayingGearButton>().GearID = i;
                    newButton.GetComponent<DisplayingGearButton>().buttonID = ButtonID;
                    ButtonID++;
                    newButton.GetComponent<DisplayingGearButton>().DS = this;

                    column++;
                }

                // The wrap check sits outside the match test, so a skipped entry leaves column
                // unchanged and rows still break at 8.
                if (column == 8)
                {
                    column = 0;
                    row++;
                }
            }



            int capacity = AF.User.storage;

            if (storageTotalCount < capacity)
            {
                // Runs capacity minus storageTotalCount times, using the full storage count rather
                // than the matches; 12 stored entries and a capacity of 20 give 8 disabled
                // Sprite_null slots.
                for (int i = storageTotalCount + 1; i <= capacity; i++)
                {

                    GameObject newButton = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

                    Buttons.Add(newButton);
                    newButton.transform.SetParent(this.transform);

                    newButton.GetComponent<Button>().interactable = false;
                    newButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteRenderer>().sprite = Sprite_null;
                    newButton.GetComponent<DisplayingGearButton>().MyImage.sprite = Sprite_null;
                    newButton.GetComponent<DisplayingGearButton>().DS = this;
                    newButton.GetComponent<DisplayingGearButton>().buttonID = ButtonID;
                    ButtonID++;
                    column++;
                    if (column == 8)
                    {
                        column = 0;
                        row++;
                    }

                }
            }

            if (Nonempty == 0) // If it is totally empty.
            {


                // With the stuff detail view active, string 64 is shown; otherwise every object
                // tagged Chest is closed through ChestOnclick and string 115 is shown.
                if (AF.UI_s.Stuff_detail.activeSelf)
                {
                    AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(64), AF.MC.GetString(18));
                }
                else
                {
                    GameObject[] chests = GameObject.FindGameObjectsWithTag("Chest");

                    foreach (GameObject indiChest in chests)
                        indiChest.GetComponent<ChestOnclick>().Close();
                    AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(115), AF.MC.GetString(18));
                }
                AF.UI_s.Gear_result.SetActive(false);
                return;
            }

        }



        // row counts finished rows of 8 slots, with the sort button and fillers included, so the
        // scrollbar appears only from 56 slots up; 1 sort button, 5 matches and 20 fillers make 26
        // slots, row 3, and hide it.
        if (row > 6)
            Scrollbar.SetActive(true);
        else
            Scrollbar.SetActive(false);
        DisplayHighlight(storageID);
    }

    /// <summary>
    /// Clears every highlight in Buttons, lights the button at ID, and hands its GearID and
    /// buttonID to CraftResult.CreatNewDisplay.
    /// </summary>
    public void DisplayHighlight(int ID)
    {
        highlightNum = ID;
        foreach (GameObject tempButton in Buttons)
        {
            tempButton.GetComponent<DisplayingGearButton>().Highlight.gameObject.SetActive(false);
        }

        AF.UI_s.Gear_result.GetComponentInChildren<CraftResult>().CreatNewDisplay(Buttons[ID].GetComponent<DisplayingGearButton>().GearID, Buttons[ID].GetComponent<DisplayingGearButton>().buttonID);
        Buttons[ID].GetComponent<DisplayingGearButton>().Highlight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rewrites the buttons from the last Display in place, creating and destroying none, so the
    /// slot count and buttonIDs stay fixed; a storageID of -1 skips the highlight.
    /// </summary>
    public void ResetStorage(int storageID)
    {


        int count = 0;

        // Filter.
        List<int> Filter = new List<int>();
        for (int i = 0; i < AF.User.Storage.Count; i++)
        {
            if (ModeSwitch(int.Parse(AF.User.Storage[i][0])) == true)
            {
                Filter.Add(i);
            }
        }
        if (Filter.Count == 0) // Nothing left.
        {
            AF.UI_s.Gear_result.SetActive(false);
            return;
        }
        foreach (GameObject tempButton in Buttons)
        {
            // With Filter [2, 5, 9] and ten buttons, buttons 0 to 2 show entries 2, 5 and 9, and
            // buttons 3 to 9 become disabled blanks with GearID 0; matches beyond the button count
            // are not shown.
            if (count >= Filter.Count)
            {
                tempButton.GetComponent<DisplayingGearButton>().Child.SetActive(false);
                tempButton.GetComponent<DisplayingGearButton>().GearID = 0;

                tempButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteRenderer>().sprite = Sprite_null;
                tempButton.GetComponent<DisplayingGearButton>().MyImage.GetComponent<Image>().sprite = Sprite_null;
                tempButton.GetComponent<Button>().interactable = false;
            }

            else
            {
                int GearID = int.Parse(AF.User.Storage[Filter[count]][0]);
                tempButton.GetComponent<Button>().interactable = true;
                tempButton.GetComponent<DisplayingGearButton>().Child.SetActive(true);

                tempButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteRenderer>().sprite = AF.item.GearList[GearID];
                tempButton.GetComponent<DisplayingGearButton>().MyImage.sprite = AF.item.GearList[GearID];

                if (int.Parse(AF.User.Storage[Filter[count]][5]) > 0)
                {
                    tempButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().enabled = true;
                    tempButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().color = AF.MagicColor[int.Parse(AF.User.Storage[Filter[count]][5]) - 1] / 255f;
                }
                else
                    tempButton.GetComponent<DisplayingGearButton>().Child.GetComponent<SpriteOutline>().enabled = false;

                tempButton.GetComponent<DisplayingGearButton>().GearID = Filter[count];

                tempButton.GetComponent<DisplayingGearButton>().DS = this;
            }
            count++;
        }

        if (storageID != -1)
        {
            DisplayHighlight(storageID);
        }
  
    }

    /// <summary>
    /// Maps Mode to a test on gearID, mostly a half-open range between two GearCode entries; a Mode
    /// with no case uses GearCode[Mode + 3] up to GearCode[Mode + 4], so Mode 5 keeps IDs from
    /// GearCode[8] up to GearCode[9].
    /// </summary>
    bool ModeSwitch(int gearID)
    {
        bool outcome = false;
        switch (Mode)
        {
            case 0: // All
                outcome = true;
                break;

            case 1: // Weapon
                if (gearID >= AF.GearCode[3] && gearID < AF.GearCode[7])
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

            case 2: // Armor
                if (gearID >= AF.GearCode[7] && gearID < AF.GearCode[8])
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

            case 3: // Storage
                if (gearID >= AF.GearCode[7] && gearID < AF.GearCode[8])
                {
                    outcome = true;
                }
                else if (gearID >= AF.GearCode[3] && gearID < AF.GearCode[7] && int.Parse(AF.Sys.Gear[gearID][16]) == 1)
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;
            case 4: // NPC exchange
                if (gearID < AF.GearCode[8] && gearID >= AF.GearCode[3])
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

            case 7:
                if ((gearID < AF.GearCode[11] && gearID >= AF.GearCode[10]) || (gearID >= 801 && gearID < 850))
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

            case 9:
                 if (gearID >= AF.GearCode[3] && gearID < AF.GearCode[7]&&int.Parse(AF.Sys.Gear[gearID][16])==1)
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

            default:
                if (gearID < AF.GearCode[Mode + 4] && gearID >= AF.GearCode[Mode + 3])
                {
                    outcome = true;
                }
                else
                    outcome = false;
                break;

        }
        return outcome;
    }
}
