/*
 * Runs a crafting panel that can also switch to an adventure-dispatch mode. Reset picks the mode
 * from ItemCode and redraws the shop item, the craft queue, the gear tabs and the selected worker.
 * Button handlers then show gear or adventure details, queue or remove crafts, toggle
 * auto-crafting and send the worker out. Shared state lives mainly in AF.User tables, where
 * CraftList column ItemCode * 4 + ItemID holds this shop's queue in rows 0 to 9 and its auto-craft
 * gear in row 10. DisplayingGearID carries the current selection from a display call to the button
 * that acts on it, and most state changes end by calling the display methods again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CraftUIControl : MonoBehaviour
{
    public CraftControl CC;
    public Text text_title;
    public Text GearName;
    public Text UpgradeButton;
    /// <summary>
    /// Indexed by queue row 0 to 8. Frame 0 is the head of the queue and the only frame never given
    /// a click target gear id.
    /// </summary>
    public List<GameObject> CraftingFrame;
    public List<SpriteRenderer> CraftingGear;
    public SpriteRenderer Shop_item;
    public SpriteRenderer CraftStuff;
    public Image Bar;
    public Text StuffName;
    public List<Text> Attribute;
    public Text Cost;
    public Text StuffDetail;
    public SpriteRenderer GearSprite;
    public Image SkillImage;
    public List<Text> GearInfo;
    /// <summary>
    /// Material, MaterialNeed and MaterialDis are three parallel slots filled together by
    /// DisplayMaterial; slot i of each describes the same material.
    /// </summary>
    public List<Text> Material;
    public List<Text> MaterialNeed;
    public List<SpriteRenderer> MaterialDis;
    /// <summary>
    /// Together these pick this shop's CraftList column as ItemCode * 4 + ItemID. ItemCode 3 takes
    /// the magic path and ItemCode 4 the adventure layout.
    /// </summary>
    public int ItemCode, ItemID;
    /// <summary>
    /// Holds the material ids shown by DisplayMaterial so DisplayMaterialResource can look up the
    /// slot the player tapped. Unused slots stay 0.
    /// </summary>
    public int[] materialDisplayingID = new int[3];
    /// <summary>
    /// Set by DisplayGear and ShowSkillInfo from column 13 of the displayed gear's row.
    /// </summary>
    private int skillID;
    /// <summary>
    /// Tabs are filled in order for each available gear code, so tab index and gear code differ;
    /// the code is stored on each tab's CraftTabOnclick.
    /// </summary>
    public List<GameObject> CraftTab;
    public List<SpriteRenderer> CraftTab_sprite;
    public DisplayAvailableGear AvailableGearDisplay;
    public Image Raise;
    public Text StuffExplain;
    /// <summary>
    /// DisplayingGearID is overloaded. It is a gear table id for normal crafting, an index into
    /// AF.User.Storage when ItemCode is 3, an adventure area code when ItemCode is 4, and -1 for no
    /// selection.
    /// </summary>
    public int DisplayingGearCode, DisplayingGearID;
    public GameObject CraftButton, AutoButton;
    public GameObject element;
    public GameObject CraftUIthings, AdvantureUIthings;
    /// <summary>
    /// Advanture_display slot 8 shows the assist item; Advanture_enemy has seven slots and
    /// Advanture_material fourteen, matching the loops in Button_AdvantureDetail.
    /// </summary>
    public List<Image> Advanture_display;
    public List<Image> Advanture_enemy;
    public List<Image> Advanture_material;
    public GameObject NewAvailebleAdvanture;
    public List<Text> Advanture_text;
    /// <summary>
    /// Signs 0 to 4 mark which attribute the current shop uses, and sign 5 is turned on whenever a
    /// worker is present.
    /// </summary>
    public List<GameObject> Signs;
    public List<GameObject> AdvantureAssistItems;
    public GameObject waitingBar, AdvButton0, AdvButton1;

    // Update is called once per frame
    void Update()
    {
        // Mirrors the craft progress every frame. fillAmount is clamped to 0..1, so a finished
        // rate of 1 or more shows a full bar.
        Bar.fillAmount = CC.craft_rate;
    }

    public void Reset()
    {
        // -1 clears any earlier selection. DisplayGear returns early on negative ids, so nothing
        // acts on a stale gear from the previous shop.
        DisplayingGearID = -1;
        // ItemCode 4 is the adventure layout: the craft widgets and waiting bar are hidden, and
        // the area list replaces queue and tabs.
        if (ItemCode == 4)
        {
            waitingBar.SetActive(false);
            CraftUIthings.SetActive(false);
            AdvantureUIthings.SetActive(true);
            SetAllSubFramDisable();
            AF.UI_s.Craft_stuff.SetActive(true);
            DisplayShopItem();
            DisplayStuff();
            // With auto-adventure on, the start button shrinks to 65 wide to share the row with
            // the auto button; otherwise it spans 134 alone.
            if (AF.MC.AdvantureAuto)
            {
                AdvButton0.GetComponent<RectTransform>().sizeDelta = new Vector2(65, 30);
                AdvButton1.SetActive(true);
            }
            else
            {
                AdvButton0.GetComponent<RectTransform>().sizeDelta = new Vector2(134, 30);
                AdvButton1.SetActive(false);
            }
            DisplayAvailableAdvanture();
        }
        else
        {
            waitingBar.SetActive(true);
            CraftUIthings.SetActive(true);
            AdvantureUIthings.SetActive(false);
            SetAllSubFramDisable();
            AF.UI_s.Craft_stuff.SetActive(true);
            DisplayShopItem();

            DisplayCraftingGears();
            DisplayAvailableTabs();
            DisplayStuff();
        }
        // Tutorial stages 3 and 9 are advanced from here, so the tutorial overlays appear after
        // the panel contents are drawn.
        if (AF.User.tutorial == 3)
        {
            AF.MC.SetTutorUI(7);
            AF.MC.SetTutorUI(6);
        }
        else if (AF.User.tutorial == 9)
        {
            AF.MC.SetTutorUI(24);
            AF.MC.ShowTutorial(25, 31);
        }
    }

    private void DisplayShopItem()
    {
        // The stored shop level is 1-based; subtracting 1 gives the offset into that shop's four
        // gear rows. Example: stored "2" with ItemCode 2 gives level 1 and gearID 1101 + 1 + 8 =
        // 1110.
        int level = int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1;
        int gearID = (1101 + level) + ItemCode * 4;

        text_title.text = AF.Sys.Gear[gearID][1 + AF.LanguageSetting];
        Shop_item.sprite = AF.item.GearList[gearID];
        UpgradeButton.text = AF.MC.GetString(19);
        // A level above 1 means stored level 3 or more; the button then shows the string 26 label
        // and is disabled.
        if (level > 1)
        {
            UpgradeButton.text = AF.MC.GetString(26);
            UpgradeButton.transform.parent.GetComponent<Button>().interactable = false;
        }
        else
        {
            UpgradeButton.transform.parent.GetComponent<Button>().interactable = true;
        }

    }
    public void ShowShopItemUpgradeUI()
    {
        AF.UI_s.ShopItemUpgrade.SetActive(true);
        AF.UI_s.ShopItemUpgrade.GetComponent<ShopItemUpgrade>().Reset();
    }

    /// <summary>
    /// Clears every frame and sprite, then redraws this shop's queue from CraftList rows 0 to 8 of
    /// column ItemCode * 4 + ItemID. Each non-empty row lights its frame with the gear sprite.
    /// </summary>
    public void DisplayCraftingGears()
    {
        foreach (GameObject i in CraftingFrame)
        {
            i.SetActive(false);
        }
        foreach (SpriteRenderer i in CraftingGear)
        {
            i.sprite = null;
        }
        // Frame 0 and the string 23 placeholder name are always shown first, so an empty queue
        // still shows an empty head slot.
        CraftingFrame[0].SetActive(true);
        GearName.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 23);

        for (int i = 0; i <= 8; i++)
        {
            // The magic path walks all nine rows and skips empty ones. The other path stops at the
            // first empty row, as queues are kept packed from row 0.
            if (ItemCode == 3)
            {
                int magicColor = 0;
                int gearID = 0;
                if (int.Parse(AF.User.CraftList[i][ItemCode * 4 + ItemID]) != 0)
                {
                    // Once the head item has finished (craft_rate at 1 or more), it is read from
                    // Temp row (ItemCode - 1) * 4 + ItemID, which is 8 + ItemID here, and its
                    // colour index comes from column 5 minus 1.
                    if (i == 0 && CC.craft_rate >= 1)
                    {
                        gearID = (ItemCode - 1) * 4 + ItemID;
                        magicColor = int.Parse(AF.User.Temp[gearID][5]) - 1;
                    }
                    else
                    {
                        gearID = int.Parse(AF.User.CraftList[i][ItemCode * 4 + ItemID]);
                        magicColor = int.Parse(AF.User.Temp[gearID][10]); //魔法特性編號
                        // Folds the magic trait number into one of six colour slots. Example: 1009
                        // gives (1009 - 1001) % 6 = 2.
                        magicColor = (magicColor - 1001) % 6;
                    }
                    // Copies the Temp row into a fresh GearClass so the shared name generator can
                    // build the magic gear's full name for the head slot.
                    GearClass gear = new GearClass();
                    AF.UI_s.PutTempInGear(ref gear, gearID);
                    if (i == 0)
                    {
                        GearName.text = AF.fomula.GearNameGenerater(gear);
                    }
                    CraftingFrame[i].SetActive(true);

                    CraftingGear[i].sprite = AF.item.GearList[gear.gearID];
                    CraftingGear[i].GetComponent<SpriteOutline>().enabled = true;
                    // Dividing by 255 scales the stored 0 to 255 colour components to the 0 to 1
                    // range that Unity colours use.
                    CraftingGear[i].GetComponent<SpriteOutline>().color = AF.MagicColor[magicColor] / 255;

                    if (i != 0)
                    {
                        // Queued rows store their Temp id on the click handler; row 0 is skipped
                        // because the head of the queue has no handler.
                        CraftingFrame[i].GetComponent<CraftingGearOnclick>().GearID = gearID;
                    }
                }
            }
            else
            {
                int gearID = 0;
                if (i == 0) { 
                    CraftingFrame[0].SetActive(true);
                    GearName.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 23);
                }
                // CraftList entries are strings, so an empty row is the text "0", not the number.
                if (AF.User.CraftList[i][ItemCode * 4 + ItemID] != 0.ToString())
                {
                    gearID = int.Parse(AF.User.CraftList[i][ItemCode * 4 + ItemID]);
                    if (i == 0)
                    {
                        GearName.text = AF.Sys.Gear[gearID][1 + AF.LanguageSetting];
                    }
                    
                }else{
                    return;
                }
                CraftingFrame[i].SetActive(true);
                CraftingGear[i].sprite = AF.item.GearList[gearID];

                // The outline is turned off so a renderer reused after a magic shop does not keep
                // its colour glow.
                CraftingGear[i].GetComponent<SpriteOutline>().enabled = false;

                if (i != 0)
                {
                    CraftingFrame[i].GetComponent<CraftingGearOnclick>().GearID = gearID;
                }
            }

        }
    }
    private void DisplayAvailableTabs()
    {
        // j is the next free tab slot. firstone records the first available gear code so that tab
        // can be selected at the end.
        int j = 0, firstone = 0;
        foreach (GameObject i in CraftTab)
        {
            i.SetActive(false);
        }
        // Gear codes run 1 to 11. Each code marked "1" for this shop gets the next tab, with its
        // icon taken from GearCode index code - 1.
        for (int i = 1; i < 12; i++)
        {
            if (AF.User.CraftGearCodeAvailable[i] != null)
            {
                if (AF.User.CraftGearCodeAvailable[i][ItemCode] == 1.ToString())
                {
                    CraftTab[j].SetActive(true);
                    CraftTab_sprite[j].sprite = AF.item.GearCode[i - 1];
                    CraftTab[j].GetComponent<CraftTabOnclick>().GearCode = i;
                    if (firstone == 0)
                    {
                        firstone = i;
                    }
                    j++;
                }
            }
        }

        // Selects tab 0 with the first available code. If no code is available, firstone is still
        // 0 and tab 0 is disabled anyway.
        ResetGearTab(0, firstone);
    }
    /// <summary>
    /// Shows the worker assigned in CC, or an empty-worker prompt with the detail button disabled.
    /// Either way, only the Craft_stuff sub-panel is left visible.
    /// </summary>
    private void DisplayStuff()
    {
        if (CC.stuff != null)
        {
            SetAllSubFramDisable();
            AF.UI_s.Craft_stuff.SetActive(true);
            CraftStuff.sprite = AF.item.Character[CC.StuffID];
            List<string> stuffRow = AF.User.Stuff[CC.StuffID];
            StuffName.text = stuffRow[0];
            // The worker row stores its five attributes in every other column, 3, 5, 7, 9 and 11,
            // with labels from strings 315 to 319.
            for (int i = 0; i <= 4; i++)
            {
                Attribute[i].gameObject.SetActive(true);
                Attribute[i].text = AF.MC.GetString(315 + i) + " " + int.Parse(stuffRow[3 + i * 2]);
                // Highlights the attribute this shop depends on. ItemCode 1 to 3 map to attributes
                // 0 to 2, ItemCode 0 maps to attribute 3, and the adventure shop highlights none
                // and hides the raise icon.
                if (ItemCode > 0 && ItemCode < 4) //裝備、增幅道具
                {
                    if (i == ItemCode - 1)
                    {
                        Attribute[i].color = Color.green;
                    }
                    else
                    {
                        Attribute[i].color = Color.white;
                    }
                    Raise.enabled = true;
                    Raise.sprite = AF.item.Raise[ItemCode - 1];
                    StuffExplain.text = AF.MC.GetString(314 + ItemCode) + AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 24) + "\n" + AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 25) + AF.MC.GetString(314 + ItemCode);
                }
                else if (ItemCode == 0)
                {
                    if (i == 3)
                    {
                        Attribute[i].color = Color.green;
                    }
                    else
                    {
                        Attribute[i].color = Color.white;
                    }
                    Raise.enabled = true;
                    Raise.sprite = AF.item.Raise[3];
                    StuffExplain.text = AF.MC.GetString(318) + AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 24) + "\n" + AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 25) + AF.MC.GetString(318);
                }
                else
                {
                    Attribute[i].color = Color.white;
                    Raise.enabled = false;
                    StuffExplain.text = " ";
                }
            }
            // The worker's cost is computed with gear id 0, so the value does not depend on any
            // selected gear.
            Cost.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 21) + " " + AF.fomula.CostCalculate(CC.StuffID, 0).ToString();
            Cost.color = Color.yellow;

            StuffDetail.GetComponentInParent<Button>().interactable = true;
            StuffDetail.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 22);
            // All signs are cleared first because each shop lights a different subset; the
            // adventure shop lights signs 0 to 4.
            foreach (GameObject i in Signs)
            {
                i.SetActive(false);
            }
            switch (ItemCode)
            {
                case 0:
                    Signs[3].SetActive(true);
                    break;
                case 1:
                    Signs[0].SetActive(true);
                    break;
                case 2:
                    Signs[1].SetActive(true);
                    break;
                case 3:
                    Signs[2].SetActive(true);
                    break;
                case 4:
                    Signs[0].SetActive(true);
                    Signs[1].SetActive(true);
                    Signs[3].SetActive(true);
                    Signs[2].SetActive(true);
                    Signs[4].SetActive(true);
                    break;
            }
            Signs[5].SetActive(true);
        }
        else
        {
            SetAllSubFramDisable();
            AF.UI_s.Craft_stuff.SetActive(true);
            CraftStuff.sprite = null;
            StuffName.text = AF.MC.GetString(65);
            foreach (Text i in Attribute)
            {
                i.gameObject.SetActive(false);
            }
            Raise.enabled = false;
            Cost.text = " ";
            StuffExplain.text = AF.MC.GetString(66);

            StuffDetail.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 22);
            StuffDetail.GetComponentInParent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Fills the gear detail sub-panel. Negative ids return before anything changes. For ItemCode 3
    /// the id indexes AF.User.Storage; otherwise it is a gear table row.
    /// </summary>
    public void DisplayGear(int gearID)
    {
        if (gearID >= 0)
        {
            SetAllSubFramDisable();
            AF.UI_s.Craft_gear.SetActive(true);

            CraftButton.GetComponentInChildren<Text>(true).text = AF.MC.GetString(45);
            // Auto-crafting needs the unlock flag in CraftList[10][12] and is not offered for
            // magic. With the auto button shown, the craft button halves from 140 to 70 wide.
            if (AF.User.CraftList[10][12] == 1.ToString() && ItemCode != 3)
            {
                AutoButton.SetActive(true);
                // -999 never equals a valid gear id, so an empty auto slot always gives the "set"
                // label.
                int auto = -999;
                if (AF.User.CraftList[10][ItemCode * 4 + ItemID] != 0.ToString())
                {
                    auto = int.Parse(AF.User.CraftList[10][ItemCode * 4 + ItemID]);
                }
                if (auto == gearID)
                {
                    AutoButton.GetComponentInChildren<Text>().text = AF.MC.GetString(310); //解除自動製作
                }
                else
                {
                    AutoButton.GetComponentInChildren<Text>().text = AF.MC.GetString(309); //設定自動製作
                }
                CraftButton.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 30);
            }
            else
            {
                AutoButton.SetActive(false);
                CraftButton.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 30);
            }
        }
        else
        {
            return;
        }

        if (ItemCode == 3)
        {
            DisplayingGearID = gearID;
            // Storage column 0 holds the gear table id; column 1 picks the name prefix, columns 3
            // and 4 the range, and column 8 the worker that made it.
            int storedGearID = int.Parse(AF.User.Storage[gearID][0]);
            GearSprite.sprite = AF.item.GearList[storedGearID];
            GearInfo[2].transform.parent.gameObject.SetActive(true);
            GearInfo[3].transform.parent.gameObject.SetActive(true);
            GearInfo[0].text = AF.Sys.ReadString("Nametitle", "ATK" + AF.Lang[AF.LanguageSetting], int.Parse(AF.User.Storage[gearID][1])) + AF.Sys.Gear[storedGearID][1 + AF.LanguageSetting];
            //魔法傷害增幅
            if ((storedGearID >= AF.GearCode[10]
            && storedGearID < AF.GearCode[11])
            || (storedGearID >= 801 && storedGearID < 850))
            {
                // The magic range is tested before the general GearCode[7] test, so gear in that
                // range never reaches the item or equipment branches below.
                GearInfo[1].text = AF.MC.GetString(int.Parse(AF.User.Storage[gearID][3]) + 314) + " + " + AF.User.Storage[gearID][4] + "\n" + AF.MC.GetString(91);
            }
            //增幅道具條件
            else if (storedGearID >= AF.GearCode[7])
            {
                GearInfo[1].text = AF.MC.GetString(323) + " " + AF.User.Storage[gearID][3] + " - " + AF.User.Storage[gearID][4] + "\n" + AF.MC.GetString(343) + " " + AF.Sys.Gear[int.Parse(AF.User.Storage[gearID][0])][10];
            }
            //裝備條件
            else
            {
                GearInfo[1].text = AF.MC.GetString(324) + " " + AF.User.Storage[gearID][3] + " - " + AF.User.Storage[gearID][4] + "\n" + AF.MC.GetString(342) + " " + AF.Sys.Gear[int.Parse(AF.User.Storage[gearID][0])][10];
            }
            GearInfo[2].text = AF.MC.GetString(int.Parse(AF.Sys.Gear[storedGearID][12]) + 314) + " " + AF.MC.GetString(11) + " lv" + int.Parse(AF.Sys.Gear[storedGearID][11]); //特性
            // Skill thresholds are tested from the highest down, so each skill gets exactly one
            // category string. Example: skillID 600 passes the first test and gets 346.
            skillID = int.Parse(AF.Sys.Gear[storedGearID][13]);
            int categoryStringID = 0;
            if (skillID >= 501)
            {
                categoryStringID = 346;
            }
            else if (skillID >= AF.SkillCode[3])
            {
                categoryStringID = 15;
            }
            else if (skillID >= AF.SkillCode[2])
            {
                categoryStringID = 14;
            }
            else if (skillID >= AF.SkillCode[1])
            {
                categoryStringID = 13;
            }
            else
            {
                categoryStringID = 12;
            }
            GearInfo[3].text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], categoryStringID) + "\n" + AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], skillID);
            GearInfo[4].text = AF.MC.GetString(21) + " " + AF.fomula.CostCalculate(CC.StuffID, 0).ToString();
            //防具道具
            if (storedGearID >= AF.GearCode[7])
            {
                GearInfo[5].text = " "; //剩餘使用時間
            }
            else
            {
                // The text id is 2 plus column 16 of the gear row, so a column value of 1 shows
                // language string 3.
                GearInfo[5].text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 2 + int.Parse(AF.Sys.Gear[storedGearID][16]));
            }
            GearInfo[6].text = AF.MC.GetString(17) + " " + AF.User.Stuff[int.Parse(AF.User.Storage[gearID][8])][0];
            element.SetActive(true);
            element.GetComponent<Element>().GearID = storedGearID;
            // The element widget is only used for magic. It redraws for its current element code
            // and is hidden in the other branches.
            element.GetComponent<Element>().DisplayElementAndMaterial(element.GetComponent<Element>().ElementCode);
            SkillImage.sprite = AF.item.Skills[skillID];
        }
        else
        {
            // Gear ids below GearCode[3], or in [GearCode[11], GearCode[12]), use the short
            // layout: no trait or skill rows, and GearInfo[6] shows how many the player owns.
            if (gearID < AF.GearCode[3] || ((gearID >= AF.GearCode[11] && gearID < AF.GearCode[12])))
            {
                DisplayingGearID = gearID;

                GearSprite.sprite = AF.item.GearList[gearID];
                GearInfo[0].text = AF.Sys.Gear[gearID][1 + AF.LanguageSetting];
                GearInfo[1].text = AF.Sys.Gear[gearID][5 + AF.LanguageSetting];
                GearInfo[2].transform.parent.gameObject.SetActive(false);
                GearInfo[3].transform.parent.gameObject.SetActive(false);
                GearInfo[4].text = AF.MC.GetString(21) + " " + AF.fomula.CostCalculate(CC.StuffID, gearID).ToString();
                GearInfo[5].text = " "; //剩餘使用時間
                GearInfo[6].text = AF.User.Material[gearID].ToString();
                DisplayMaterial(gearID);
                element.SetActive(false);
            }
            else
            {
                DisplayingGearID = gearID;
                GearSprite.sprite = AF.item.GearList[gearID];
                GearInfo[2].transform.parent.gameObject.SetActive(true);
                GearInfo[3].transform.parent.gameObject.SetActive(true);
                GearInfo[0].text = AF.Sys.Gear[gearID][1 + AF.LanguageSetting];
                //魔法
                if ((gearID >= AF.GearCode[10]
                && gearID < AF.GearCode[11])
                || (gearID >= 801 && gearID < 850))
                {
                    // Both code ranges here are the same as in the storage branch above, with the
                    // fixed requirement from column 9 instead of a stored range.
                    GearInfo[1].text = AF.MC.GetString(91);
                }
                //增幅道具
                else if (gearID >= AF.GearCode[7])
                {
                    GearInfo[1].text = AF.MC.GetString(323) + " " + AF.Sys.Gear[gearID][9];
                }
                //裝備
                else
                {
                    GearInfo[1].text = AF.MC.GetString(324) + " " + AF.Sys.Gear[gearID][9];
                }

                GearInfo[2].text = AF.MC.GetString(314 + int.Parse(AF.Sys.Gear[gearID][12])) + " " + AF.MC.GetString(11) + " lv" + int.Parse(AF.Sys.Gear[gearID][11]); //特性
                skillID = int.Parse(AF.Sys.Gear[gearID][13]);
                SkillImage.sprite = AF.item.Skills[skillID];
                int categoryStringID = 0;
                if (skillID >= 501)
                {
                    categoryStringID = 346;
                }
                else if (skillID >= AF.SkillCode[3])
                {
                    categoryStringID = 15;
                }
                else if (skillID >= AF.SkillCode[2])
                {
                    categoryStringID = 14;
                }
                else if (skillID >= AF.SkillCode[1])
                {
                    categoryStringID = 13;
                }
                else
                {
                    categoryStringID = 12;
                }
                GearInfo[3].text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], categoryStringID) + "\n" + AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], skillID);
                GearInfo[4].text = AF.MC.GetString(21) + " " + AF.fomula.CostCalculate(CC.StuffID, gearID).ToString();
                //防具道具
                if (gearID >= AF.GearCode[7])
                {
                    GearInfo[5].text = " "; //剩餘使用時間
                }
                else
                {
                    GearInfo[5].text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 2 + int.Parse(AF.Sys.Gear[gearID][16]));
                }
                // Column 14 of the gear row is appended to string 16 as-is.
                GearInfo[6].text = AF.MC.GetString(16) + AF.Sys.Gear[gearID][14];
                DisplayMaterial(gearID);
                element.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Lists up to three required materials with "owned/needed" counts, greys out any that fall
    /// short, and hides unused slots.
    /// </summary>
    public void DisplayMaterial(int gearID)
    {
        // A fresh array each call, so slots left unused read 0 rather than a previous gear's
        // material.
        materialDisplayingID = new int[3];
        List<string> gearRow = AF.Sys.Gear[gearID];
        List<int> materialIDs = new List<int>();
        // Material ids sit in columns 17, 19 and 21 of the gear row, and each needed amount is in
        // the next column. Blank ids are skipped, so materialIDs has up to three entries.
        for (int i = 17; i < 23; i += 2)
        {
            if (!string.IsNullOrEmpty(gearRow[i]))
            {
                materialIDs.Add(int.Parse(gearRow[i]));
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (i >= materialIDs.Count)
            {
                MaterialDis[i].transform.parent.gameObject.SetActive(false);
                Material[i].text = null;
                MaterialNeed[i].text = null;
            }
            else
            {
                materialDisplayingID[i] = materialIDs[i];
                MaterialDis[i].transform.parent.gameObject.SetActive(true);
                Material[i].text = AF.Sys.Gear[materialIDs[i]][1 + AF.LanguageSetting];
                // Example: owning 2 of a material that needs 5 shows "2/5" in grey.
                MaterialNeed[i].text = AF.User.Material[materialIDs[i]].ToString() + "/" + gearRow[18 + i * 2];
                if (AF.User.Material[materialIDs[i]] < int.Parse(gearRow[18 + i * 2]))
                {
                    Material[i].color = Color.gray;
                    MaterialNeed[i].color = Color.gray;
                }
                else
                {
                    Material[i].color = Color.white;
                    MaterialNeed[i].color = Color.white;
                }
                MaterialDis[i].sprite = AF.item.GearList[materialIDs[i]];
            }
        }
    }
    /// <summary>
    /// Records the chosen gear code, re-enables tabs 0 to 8, disables the clicked tab as the
    /// selected one, and asks AvailableGearDisplay to list that code's gear.
    /// </summary>
    public void ResetGearTab(int order, int GearCode)
    {
        DisplayingGearCode = GearCode;
        for (int i = 0; i <= 8; i++)
        {
            // The empty catch lets the loop run when CraftTab has fewer than nine entries or a tab
            // lacks a Button.
            try
            {
                CraftTab[i].GetComponent<Button>().interactable = true;
            }
            catch { }
        }
        CraftTab[order].GetComponent<Button>().interactable = false;
        AvailableGearDisplay.Display(GearCode);
    }
    public void SetAllSubFramDisable()
    {
        AF.UI_s.Craft_stuff.SetActive(false);
        AF.UI_s.Craft_gear.SetActive(false);
        AF.UI_s.Craft_Advanture.SetActive(false);
    }
    /// <summary>
    /// Queues the selected gear for the current worker after checking the queue's last row, the
    /// money and the materials, then charges and redraws.
    /// </summary>
    public void PutThingIntoCraftList()
    {
        // Tutorial stage 3 is advanced to 4 and the panel is deactivated, but the method goes on
        // to queue the item.
        if (AF.User.tutorial == 3)
        {
            AF.MC.ShowTutorial(7, 8);
            AF.User.tutorial = 4;
            gameObject.SetActive(false);
        }
        if (CC.stuff == null)
        {
            AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(66), AF.MC.GetString(18));
        }
        else
        {
            // If the row at AF.User.craftnumber is already filled, the queue counts as full and
            // the call returns with no message.
            int lastRow = AF.User.craftnumber;         
            if (AF.User.CraftList[lastRow][ItemCode * 4 + ItemID] != 0.ToString())
            {
                return;
            }
            int cost = 0;
            // Magic cost ignores the selected storage index and is priced with gear id 0, as in
            // DisplayGear.
            if (ItemCode == 3)
            {
                cost = AF.fomula.CostCalculate(CC.StuffID, 0);
            }
            else
            {
                cost = AF.fomula.CostCalculate(CC.StuffID, DisplayingGearID);
            }

            if (AF.MC.getmoney() < cost)
            {
                AF.MC.ShowOverallUI(AF.MC.GetString(45), AF.MC.GetString(174), AF.MC.GetString(18));
            }
            else
            {
                if (ItemCode != 3) //一般武器裝備
                {
                    // The check takes the materials when it succeeds, so money is only deducted
                    // after the materials are secured. A failed check charges nothing.
                    if (AF.MC.CheckCraftAvialableAndReduceTheMaterial(DisplayingGearID))
                    {
                        AF.MC.setmoney(AF.MC.getmoney() - cost);
                        AvailableGearDisplay.ResetButtonsColor();
                        CC.PutNewThingsIntoCraft(DisplayingGearID, 0);
                        DisplayGear(DisplayingGearID);
                        DisplayCraftingGears();
                    }
                }
                else //魔法道具
                {
                    // For magic, the materials checked belong to the element chosen in the element
                    // widget, and its id is passed along to the craft.
                    if (AF.MC.CheckCraftAvialableAndReduceTheMaterial(element.GetComponent<Element>().ElementID))
                    {
                        AF.MC.setmoney(AF.MC.getmoney() - cost);
                        CC.PutNewThingsIntoCraft(DisplayingGearID, element.GetComponent<Element>().ElementID);
                        DisplayStuff();
                        DisplayAvailableTabs();
                        DisplayCraftingGears();
                        // The magic selection is cleared after queuing, since the storage entry it
                        // pointed to has just been redrawn.
                        DisplayingGearID = -1;
                    }
                }

            }




        }
    }
    /// <summary>
    /// Removes queue row MyID, shifts later rows down to keep the queue packed, and refunds the
    /// gear's materials.
    /// </summary>
    public void TakeThingsFromCraftList(int gearID, int MyID)
    {
        int top = 0;

        // Finds the highest filled row of this shop's column. If every row is empty, top stays 0.
        for (int s = 9; s >= 0; s--)
        {
            if (AF.User.CraftList[s][ItemCode * 4 + ItemID] != 0.ToString())
            {
                top = s;
                break;
            }
        }
        if (MyID == top)
        {
            AF.User.CraftList[MyID][ItemCode * 4 + ItemID] = 0.ToString();
        }
        else
        {
            // Example: rows 0 to 3 filled and MyID 1 makes rows 1 and 2 take the old rows 2 and 3,
            // and row 3 is cleared.
            for (int i = MyID; i < top; i++)
            {
                AF.User.CraftList[i][ItemCode * 4 + ItemID] = AF.User.CraftList[i + 1][ItemCode * 4 + ItemID];
            }
            AF.User.CraftList[top][ItemCode * 4 + ItemID] = 0.ToString();
        }
        DisplayCraftingGears();

        if (ItemCode == 3)
        {//if Magic, storage can't be over its limit
            int StorageCount = AF.User.Storage.Count;
            int StorageLimit = AF.User.storage;
            // The queue row has already been removed; with storage full, the method returns before
            // the refund and before the storage add.
            if (StorageCount >= StorageLimit)
            {
                return; //brings nothing
            }
            for (int i = 0; i <= 1; i++)
            {
                try
                {
                    // Magic refunds up to two materials from the gear named in Temp column 10. A
                    // blank or missing column throws inside the try and that material is skipped.
                    int materialID = int.Parse(AF.Sys.Gear[int.Parse(AF.User.Temp[gearID][10])][17 + i * 2]);
                    int amount = int.Parse(AF.Sys.Gear[int.Parse(AF.User.Temp[gearID][10])][18 + i * 2]);
                    AF.User.Material[materialID] += amount;
                }
                catch
                {
                    continue;
                }
            }
            AF.UI_s.PutTempInStorageMagic(gearID);
            DisplayAvailableTabs();
        }
        else
        {
            // Ordinary gear refunds up to three materials from its own row; the catch skips blank
            // material columns the same way.
            for (int i = 0; i <= 2; i++)
            {
                try
                {
                    int materialID = int.Parse(AF.Sys.Gear[gearID][17 + i * 2]);
                    int amount = int.Parse(AF.Sys.Gear[gearID][18 + i * 2]);
                    AF.User.Material[materialID] += amount;
                }
                catch
                {
                    continue;
                }
            }
            DisplayGear(DisplayingGearID);
        }

    }
    public void close()
    {
        gameObject.SetActive(false);
    }
    public void ShowSkillInfo()
    {
        // Resolves the skill id the same way as DisplayGear, through the storage row for magic, so
        // DisplayingGearID must already be set by DisplayGear.
        if (ItemCode == 3)
        {
            skillID = int.Parse(AF.Sys.Gear[int.Parse(AF.User.Storage[DisplayingGearID][0])][13]);
        }
        else
        {
            skillID = int.Parse(AF.Sys.Gear[DisplayingGearID][13]);
        }
        AF.MC.ShowOverallUI(AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], skillID), AF.Sys.ReadString("Skill", "detail" + AF.Lang[AF.LanguageSetting], skillID), AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 18));
    }
    public void Button_StuffDetail()
    {
        AF.UI_s.Stuff_detail.SetActive(true);
        AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID = CC.StuffID;
        AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();


    }
    /// <summary>
    /// Fills the adventure detail for area AdvCode at the player's chosen level and stores AdvCode
    /// in DisplayingGearID for the start buttons.
    /// </summary>
    public void Button_AdvantureDetail(int AdvCode)
    {
        // Areas occupy four consecutive Advanture rows starting at AdvCode * 4. An unset base row
        // means the area is unknown and nothing is shown.
        if (AF.User.Advanture[AdvCode * 4] == null) { return; }
        SetAllSubFramDisable();
        DisplayingGearID = AdvCode;
        AF.UI_s.Craft_Advanture.SetActive(true);
        Advanture_text[2].text = AF.Sys.ReadString("Advanture", "name" + AF.Lang[AF.LanguageSetting], AdvCode * 4);

        //advanture level
        int choice = AF.User.advchoice[AdvCode];
        // showNew lights the "new" marker when any higher level of this area exists with column 0
        // still "0". At level 3 the extra row 32 + AdvCode is also checked.
        bool showNew = false;
        Advanture_enemy[6].transform.parent.gameObject.SetActive(true);
        if (choice < 4)
        {
            for (int i = choice + 1; i < 4; i++)
            {

                if (AF.User.Advanture[AdvCode * 4 + i] != null)
                {

                    if (AF.User.Advanture[AdvCode * 4 + i][0] == 0.ToString())
                    {
                        showNew = true;
                    }
                }

            }
            if (AF.User.Advanture[32 + AdvCode] != null && choice == 3)
            {
                if (AF.User.Advanture[32 + AdvCode][0] == 0.ToString())
                {
                    showNew = true;
                }
            }
        }
        if (showNew)
        {
            NewAvailebleAdvanture.SetActive(true);
        }
        else
        {
            NewAvailebleAdvanture.SetActive(false);
        }

        if (choice < 4)
        {
            Advanture_text[3].text = AF.MC.GetString(35 + choice);
        }
        else
        {
            Advanture_text[3].text = AF.MC.GetString(350);
        }
        //Enemy
        for (int i = 0; i < 7; i++)
        {
            // Slots 0 to 4 are ordinary enemies from columns 15 to 19 and fields e0 to e4; slots 5
            // and 6 are bosses from columns 20 and 21 and fields boss0 and boss1.
            if (i < 5)
            {
                if (int.Parse(AF.User.Advanture[AdvID(AdvCode, choice)][15 + i]) > 0)
                {
                    int enemyID = AF.Sys.ReadInt("Advanture", "e" + i.ToString(), AdvID(AdvCode, choice));
                    // Enemy ids above 200 and above 100 are shifted down into the shared sprite
                    // list. Example: 215 uses sprite 15 and 130 uses sprite 30.
                    if (enemyID > 200)//BOSS
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID - 200];
                    }
                    else if (enemyID > 100 && enemyID != 178)//Elite
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID - 100];
                    }
                    else
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID]; //Weak
                    }
                    Advanture_enemy[i].transform.parent.GetComponent<ID>().MyID = enemyID;
                }
                else
                {
                    Advanture_enemy[i].sprite = AF.item.sprite_unknow;
                    Advanture_enemy[i].transform.parent.GetComponent<ID>().MyID = -1;
                }
            }
            else
            {
                if (int.Parse(AF.User.Advanture[AdvID(AdvCode, choice)][20 + i - 5]) > 0)
                {
                    int enemyID = AF.Sys.ReadInt("Advanture", "boss" + (i - 5).ToString(), AdvID(AdvCode, choice));
                    if (enemyID > 200)//BOSS
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID - 200];
                    }
                    else if (enemyID > 100 && enemyID != 178)//Elite
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID - 100];
                    }
                    else if (enemyID == 178)
                    {
                        // Only the boss slots treat id 178 specially, mapping it to sprite 79; in
                        // the ordinary slots it falls through to sprite 178.
                        Advanture_enemy[i].sprite = AF.item.Enemys[79];
                    }
                    else
                    {
                        Advanture_enemy[i].sprite = AF.item.Enemys[enemyID]; //Weak
                    }
                    Advanture_enemy[i].transform.parent.GetComponent<ID>().MyID = enemyID;
                }
                else
                {
                    Advanture_enemy[i].sprite = AF.item.sprite_unknow;
                    Advanture_enemy[i].transform.parent.GetComponent<ID>().MyID = -1;
                }
            }

        }

        //Material
        for (int i = 0; i < 14; i++)
        {
            // Advanture columns 1 to 14 gate the fourteen material slots; a value of 0 or less
            // shows the unknown sprite with id -1.
            if (int.Parse(AF.User.Advanture[AdvID(AdvCode, choice)][1 + i]) > 0)
            {
                int materialID = AF.Sys.ReadInt("Advanture", "m" + i.ToString(), AdvID(AdvCode, choice));
                Advanture_material[i].sprite = AF.item.GearList[materialID];
                Advanture_material[i].transform.parent.GetComponent<ID>().MyID = materialID;
            }
            else
            {
                Advanture_material[i].sprite = AF.item.sprite_unknow;
                Advanture_material[i].transform.parent.GetComponent<ID>().MyID = -1;
            }
        }
        Advanture_text[4].text = AF.MC.GetString(39);
        // Starting is blocked while a craft is running.
        if (CC.crafting)
        {
            Advanture_text[4].transform.parent.GetComponent<Button>().interactable = false;
        }
        else
        {
            Advanture_text[4].transform.parent.GetComponent<Button>().interactable = true;
        }
        // Level 4 rows have only one boss, so the second boss slot, shown at the start of the
        // method, is hidden again.
        if (choice == 4)
        {
            Advanture_enemy[6].transform.parent.gameObject.SetActive(false);
        }
    }
    public void DisplayAvailableAdvanture()
    {
        UpdataAdvantureState();
    }
    /// <summary>
    /// Maps an area and level to an Advanture row. Example: area 3 level 2 gives 14, and area 3
    /// level 4 gives 32 + 3 = 35.
    /// </summary>
    int AdvID(int AdvCode, int AdvLevel)
    {
        int a = 0;
        if (AdvLevel < 4)
        {
            a = AdvCode * 4 + AdvLevel;
        }
        else
        {
            a = AdvCode + 32;
        }
        return a;
    }
    public void UpdataAdvantureState()
    {
        Advanture_text[0].text = AF.MC.GetString(31);
        Advanture_text[4].transform.parent.gameObject.GetComponent<Button>().interactable = true;
        RenewAdvantureItem();
    }
    /// <summary>
    /// Shows the assist item in ShopItem column 11. If none is set but column 12 names one the
    /// player still owns, one unit is taken from materials and set in place.
    /// </summary>
    public void RenewAdvantureItem()
    {
        if (AF.User.ShopItem[ItemID][11] != 0.ToString())
        {
            Advanture_display[8].sprite = AF.item.GearList[int.Parse(AF.User.ShopItem[ItemID][11])];
            Advanture_text[5].text = AF.Sys.Gear[int.Parse(AF.User.ShopItem[ItemID][11])][1 + AF.LanguageSetting];
        }
        else
        {
            if (AF.User.ShopItem[ItemID][12] != 0.ToString())
            {
                int assistID = int.Parse(AF.User.ShopItem[ItemID][12]);
                if (AF.User.Material[assistID] > 0)
                {
                    // This refill changes saved state each time the panel redraws with an empty
                    // assist slot.
                    AF.User.Material[assistID] -= 1;
                    AF.User.ShopItem[ItemID][11] = assistID.ToString();
                    Advanture_display[8].sprite = AF.item.GearList[int.Parse(AF.User.ShopItem[ItemID][11])];
                    Advanture_text[5].text = AF.Sys.Gear[int.Parse(AF.User.ShopItem[ItemID][11])][1 + AF.LanguageSetting];

                }
                else
                {
                    Advanture_display[8].sprite = AF.item.sprite_unknow;
                    Advanture_text[5].text = AF.MC.GetString(40);
                }
            }
            else
            {
                Advanture_display[8].sprite = AF.item.sprite_unknow;
                Advanture_text[5].text = AF.MC.GetString(40);
            }
        }
    }
    public void ButtonAdvantureAssistItem()
    {
        AF.UI_s.Gear_result.SetActive(true);
        AF.UI_s.Storage.SetActive(true);
        // Mode 8 opens the shared storage list in a mode used for choosing assist items; its
        // handling lives in DisplayStorage.
        AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Mode = 8;
        AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Display(0);
    }
    /// <summary>
    /// Returns the set assist item to materials and clears column 11. Column 12 is cleared only
    /// when it names the same item, so RenewAdvantureItem does not equip it again during the Reset
    /// below.
    /// </summary>
    public void ButtonAdvantureAssistItemTakeOff()
    {
        if (AF.User.ShopItem[ItemID][11] != 0.ToString())
        {
            int assistID = int.Parse(AF.User.ShopItem[ItemID][11]);
            AF.User.Material[assistID] += 1;
            AF.User.ShopItem[ItemID][11] = 0.ToString();
            if (AF.User.ShopItem[ItemID][12] != 0.ToString())
            {
                int reuseID = int.Parse(AF.User.ShopItem[ItemID][12]);
                if (reuseID == assistID)
                {
                    AF.User.ShopItem[ItemID][12] = 0.ToString();
                }
            }
            Reset();

        }
    }
    /// <summary>
    /// Charges the worker's cost and starts the adventure at the row for the displayed area and its
    /// chosen level, then closes the panel.
    /// </summary>
    public void GotoAdvanture()
    {
        if (CC.stuff == null)
        {
            AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(66), AF.MC.GetString(18));//沒有裝備
        }
        else
        {
            // During the tutorial, before stage 9, the start is ignored unless the tutorial
            // overlay was closed by hand.
            if (AF.User.tutorial < 9 && !AF.UI_s.Tutor_UI.GetComponent<TutorUI>().ManualClose)
            {
                return;
            }
            int cost = AF.fomula.CostCalculate(CC.StuffID, 0);
            if (AF.MC.getmoney() < cost)
            {
                AF.MC.ShowOverallUI(AF.MC.GetString(45), AF.MC.GetString(174), AF.MC.GetString(18));
            }
            else
            {
                AF.MC.setmoney(AF.MC.getmoney() - cost);

                // DisplayingGearID holds the area code here, as set by Button_AdvantureDetail.
                int advCode = DisplayingGearID, advLevel = AF.User.advchoice[advCode];
                CC.SetAdvanture(AdvID(advCode, advLevel));
                close();
            }
        }
    }
    public void GotoAdvantureAuto()
    {
        if (CC.stuff == null)
        {
            AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(66), AF.MC.GetString(18));//沒有裝備
        }
        else
        {
            if (AF.User.tutorial < 9 && !AF.UI_s.Tutor_UI.GetComponent<TutorUI>().ManualClose)
            {
                return;
            }
            int cost = AF.fomula.CostCalculate(CC.StuffID, 0);
            if (AF.MC.getmoney() < cost)
            {
                AF.MC.ShowOverallUI(AF.MC.GetString(45), AF.MC.GetString(174), AF.MC.GetString(18));
            }
            else
            {
                AF.MC.setmoney(AF.MC.getmoney() - cost);
                int advCode = DisplayingGearID, advLevel = AF.User.advchoice[advCode];
                // Same as GotoAdvanture, but the row is also saved in AutoCode for this shop so
                // the adventure can be repeated.
                AF.UI_s.Adv_UI.GetComponent<UI_advanture>().AutoCode[ItemID] = AdvID(advCode, advLevel);
                CC.SetAdvanture(AdvID(advCode, advLevel));
                close();
            }
        }

    }
    public void ShowSignTutor(int i)
    {
        int gearID = DisplayingGearID;
        if (i == 5)
        {
            if (gearID < AF.GearCode[3] || (gearID >= AF.GearCode[11] && gearID < AF.GearCode[12]))
            {
                AF.MC.ShowOverallUI(AF.MC.GetString(225), AF.MC.GetString(219 + i), AF.MC.GetString(74));
            }
        }
        // The message text id is 219 + i, so sign 5 uses string 224.
        AF.MC.ShowOverallUI(AF.MC.GetString(225), AF.MC.GetString(219 + i), AF.MC.GetString(74));

    }
    /// <summary>
    /// Toggles auto-crafting for the displayed gear in CraftList row 10, then redraws the gear list
    /// and the detail panel so the button label follows.
    /// </summary>
    public void SetAuto()
    {
        // The string "0" in CraftList[10][12] means auto-crafting is not unlocked.
        if (AF.User.CraftList[10][12] == 0.ToString())
        {
            return;
        }
        // Selecting the gear that is already auto turns it off; any other gear replaces the
        // current auto choice.
        if (CC.Auto == DisplayingGearID)
        {
            AF.User.CraftList[10][ItemCode * 4 + ItemID] = 0.ToString();
            CC.CheckAuto();
            AvailableGearDisplay.Display(DisplayingGearCode);
            DisplayGear(DisplayingGearID);
        }
        else
        {
            AF.User.CraftList[10][ItemCode * 4 + ItemID] = DisplayingGearID.ToString();
            CC.CheckAuto();
            if (AF.User.CraftList[0][ItemCode * 4 + ItemID] == 0.ToString())//如果自動製作裡沒有正在製作的東西
            {
                // Queues the gear at once so auto-crafting has something to start with; this runs
                // the usual money and material checks.
                PutThingIntoCraftList();
            }
            AvailableGearDisplay.Display(DisplayingGearCode);
            DisplayGear(DisplayingGearID);
        }
    }
    /// <summary>
    /// Builds a popup listing where the material in slot ID can be found: adventure rows, then
    /// enemies, then a shop line with an availability tag.
    /// </summary>
    public void DisplayMaterialResource(int ID)
    {
        int materialID = materialDisplayingID[ID];
        List<int> a = new List<int>();
        // Searches the fourteen material fields m0 to m13 and merges the matching adventure rows
        // without duplicates, then sorts them so areas list in order.
        for (int i = 0; i <= 13; i++)
        {
            List<int> b = AF.Sys.ReadID("Advanture", "m" + i.ToString(), materialID);
            if (b != null)
            {
                foreach (int j in b)
                {
                    if (!a.Contains(j))
                    {
                        a.Add(j);
                    }
                }
            }
        }
        a.Sort();
        string s = null;
        foreach (int j in a)
        {
            if (j < 32) //ID < 訪問區間 => 地區
            {
                if (s != null)
                {
                    s += "\n";
                }
                // Rows are area * 4 + level, so j % 4 is the level. Example: j = 9 is area 9's row
                // with level 1 and uses string 36.
                int k = j % 4;
                string kk = null;
                if (j >= 32)
                {
                    kk = AF.MC.GetString(350); //海外
                }
                else if (k <= 1)
                {
                    kk = AF.MC.GetString(35 + k);
                }
                else
                {
                    kk = AF.MC.GetString(35 + k);
                }

                s += AF.Sys.ReadString("Advanture", "name" + AF.Lang[AF.LanguageSetting], j) + " " + kk;
            }
        }
        a = new List<int>();
        // Enemies can drop a material from fields item0 to item2; their ids are merged the same
        // way.
        for (int k = 0; k <= 2; k++)
        {
            List<int> b = AF.Sys.ReadID("enemy", "item" + k.ToString(), materialID);
            if (b != null)
            {
                foreach (int j in b)
                {
                    if (!a.Contains(j))
                    {
                        a.Add(j);
                    }
                }
            }
        }
        a.Sort();
        foreach (int j in a)
        {
            if (s != null)
            {
                s += "\n";
            }
            int k = 0;
            // Enemy ids are grouped by the same 100 and 200 boundaries used for sprites: below
            // 100, 100 to 199, and 200 and up.
            if (j >= 200)
            {
                k = 2;
            }
            else if (j >= 100)
            {
                k = 1;
            }
            string kk = null;
            if (k == 0)
            {
                kk = AF.MC.GetString(35) + "/" + AF.MC.GetString(36); //一般
            }
            else if (k == 1)
            {
                kk = AF.MC.GetString(37) + "/" + AF.MC.GetString(38); //精英
            }
            else
            {
                kk = AF.MC.GetString(350); //海外
            }
            s += AF.Sys.ReadString("enemy", "name" + AF.Lang[AF.LanguageSetting], j) + " " + kk;

        }
        // A non-empty column 0 on the material's row gives 0, 1 or 2, which picks gear row 1101,
        // 1105 or 1109 for the name; other values add only the line break.
        if (!string.IsNullOrEmpty(AF.Sys.Gear[materialID][0]))
        {
            int k = int.Parse(AF.Sys.Gear[materialID][0]);
            if (s != null)
            {
                s += "\n";
            }
            switch (k)
            {
                case 0:
                    s += AF.Sys.Gear[1101][1 + AF.LanguageSetting];
                    break;
                case 1:
                    s += AF.Sys.Gear[1105][1 + AF.LanguageSetting];
                    break;
                case 2:
                    s += AF.Sys.Gear[1109][1 + AF.LanguageSetting];
                    break;
            }
            // The tag after the name uses a rich-text colour, one colour and string for
            // CraftAvailable true and another for false.
            if (!AF.User.CraftAvailable[materialID])
            {
                s = s + " <color=#a52a2aff>" + AF.MC.GetString(356) + "</color>";
            }
            else
            {
                s = s + " <color=#008000ff>" + AF.MC.GetString(355) + "</color>";
            }
        }
        AF.MC.ShowOverallUI(AF.MC.GetString(354), s, AF.MC.GetString(18));
    }
}
