/*
 * Fills a detail panel for one selected entry and carries out its two buttons, with the behaviour
 * chosen by DS.Mode. In mode 8 the entry is a material from AF.User.Material, and the buttons
 * place that material into columns 11 and 12 of the current shop item. In mode 0 the entry is a
 * stored gear that can be sold alone or together with every row of its type. In modes 1–7 and 9 it
 * can be equipped on the stuff in the stuff detail panel, or sold. CreatNewDisplay must run before
 * the button handlers, because they read StorageID, ButtonID and gearID, which it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftResult : MonoBehaviour
{
    /// <summary>
    /// Gear type id taken from column 0 of the shown storage row; mode 8 does not set it, so
    /// ShowSkillInfo uses whatever stored gear was shown last.
    /// </summary>
    public int gearID;
    private int skillID;
    public DisplayStorage DS;
    public SpriteRenderer Display;
    public Text titleText;
    public Text hand;
    public Text GearName;
    public Text GearATK;
    public Text GearMATK;
    public Text Grow;
    public Text Skill;
    public Image SkillSprite;
    public Text Detail;
    public Text Price;
    public Text Crafter;
    public Text Button, Button1;
    /// <summary>
    /// Index given to CreatNewDisplay: a storage row outside mode 8, a material index in mode 8;
    /// every button action works on it.
    /// </summary>
    public int StorageID;
    /// <summary>
    /// Saved from the last CreatNewDisplay call; SellActionWeapon rebuilds the storage list from
    /// ButtonID - 1.
    /// </summary>
    public int ButtonID;
    public Text SkillExp;

    /// <summary>
    /// In mode 8 index is a material index; otherwise it is a storage row index, and the gear type
    /// id is read from column 0 of that row.
    /// </summary>
    public void CreatNewDisplay(int index, int Buttonid)
    {
        ButtonID = Buttonid;
        // Places the panel and its title bar at fixed coordinates each time it is filled.
        gameObject.transform.position = new Vector3(165.0f, -12.0f, 0);
        titleText.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(250.0f, 34.0f);
        titleText.transform.parent.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(240.0f, 160.0f);

        if (DS.Mode == 8)
        {
            StorageID = index;
            Display.GetComponent<SpriteOutline>().enabled = false;
            titleText.text = AF.MC.GetString(40);
            Display.sprite = AF.item.GearList[index];

            hand.text = AF.MC.GetString(40);
            GearName.text = AF.Sys.Gear[index][1 + AF.LanguageSetting];
            GearATK.text = AF.Sys.Gear[index][5 + AF.LanguageSetting];
            GearMATK.gameObject.SetActive(false);
            Grow.transform.parent.gameObject.SetActive(false);
            Skill.transform.parent.gameObject.SetActive(false);
            Detail.gameObject.SetActive(false);
            Price.text = AF.MC.GetString(43) + " " + AF.User.Material[index];
            Crafter.gameObject.SetActive(false);

            Button.text = AF.MC.GetString(42);
            Button.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(135.0f, 30.0f);
            Button1.transform.parent.gameObject.SetActive(false);

            // When column 12 of CraftList row 10 is 1, the main button is halved and a second
            // button appears. That second button shows string 309, or string 310 if this material
            // is already the shop item's column-12 entry.
            if (int.Parse(AF.User.CraftList[10][12]) == 1)
            {
                Button.text = AF.MC.GetString(60);
                Button.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(135.0f / 2, 30.0f);
                Button1.transform.parent.gameObject.SetActive(true);
                Button1.text = AF.MC.GetString(309);
                // Column 12 stores a material index as a string, and "0" means none.
                if (AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12] != 0.ToString())
                {
                    int id = int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12]);

                    if (id == StorageID)
                    {
                        Button1.text = AF.MC.GetString(310);
                    }
                }
            }
        }
        else
        {
            GearMATK.gameObject.SetActive(true);
            Grow.transform.parent.gameObject.SetActive(true);
            Skill.transform.parent.gameObject.SetActive(true);
            Detail.gameObject.SetActive(true);
            Crafter.gameObject.SetActive(true);

            titleText.text = AF.MC.GetString(59);
            StorageID = index;
            gearID = int.Parse(AF.User.Storage[index][0]);
            Display.sprite = AF.item.GearList[gearID];
            // Ids at or above GearCode[7] get a blank hand label. For other ids, column 16 of the
            // gear table picks string 3 or 4, and any other value leaves the earlier text
            // unchanged.
            if (gearID >= AF.GearCode[7])
            {
                hand.text = " ";
            }
            else
            {
                switch (int.Parse(AF.Sys.Gear[gearID][16]))
                {
                    case 1:
                        hand.text = AF.MC.GetString(3);
                        break;
                    case 2:
                        hand.text = AF.MC.GetString(4);
                        break;
                }
            }
            // The GearClass is filled from the storage row, so name, attack, magic and crafter
            // come from the stored item rather than the base gear table.
            GearClass storedGear = new GearClass();
            AF.UI_s.PutStorageToGear(index, ref storedGear);
            GearName.text = AF.fomula.GearNameGenerater(storedGear);

            // Three attack layouts. Ids in [GearCode[10], GearCode[11]) or 801–849 use ATKmin as
            // an offset from string 314 and add ATKmax. Ids at or above GearCode[7] show label 323
            // with a min-max range. All other ids show label 324 with a range. If the ranges
            // overlap, the first test wins.
            if ((gearID >= AF.GearCode[10] && gearID < AF.GearCode[11]) || (gearID >= 801 && gearID < 850))//盾
            {
                GearATK.text = AF.MC.GetString(314 + storedGear.ATKmin) + " + " + storedGear.ATKmax;
            }
            else if (gearID >= AF.GearCode[7])//杖
            {
                GearATK.text = AF.MC.GetString(323) + " " + storedGear.ATKmin + "-" + storedGear.ATKmax;
            }
            else
            {
                GearATK.text = AF.MC.GetString(324) + " " + storedGear.ATKmin + "-" + storedGear.ATKmax;
            }

            // Magic 0 shows no magic line and no outline. Any other value colours the text and the
            // sprite outline with MagicColor[magic - 1], so magic must lie between 1 and
            // MagicColor's length. The division by 255 means entries are kept in 0–255 components.
            switch (storedGear.magic)
            {
                case 0:
                    GearMATK.text = " ";
                    Display.GetComponent<SpriteOutline>().enabled = false;
                    break;
                default:
                    if ((gearID >= AF.GearCode[10] && gearID < AF.GearCode[11]) || (gearID >= 801 && gearID < 850))//盾
                    {
                        // In the first group, mATK_min picks the format. Values 0 and 1 use label
                        // 324, and values 2 and 3 use label 323. Odd values add a percent sign
                        // after mATK_max. Other values keep the earlier text. The element name is
                        // Language entry magic + 4.
                        switch (storedGear.mATK_min)
                        {
                            case 0:
                                GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(324) + " " + storedGear.mATK_max;
                                break;
                            case 1:
                                GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(324) + " " + storedGear.mATK_max + "%";
                                break;
                            case 2:
                                GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(323) + " " + storedGear.mATK_max;
                                break;
                            case 3:
                                GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(323) + " " + storedGear.mATK_max + "%";
                                break;
                        }
                    }
                    else if (gearID >= AF.GearCode[7])//杖
                    {
                        GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(323) + " " + storedGear.mATK_min + "-" + storedGear.mATK_max;
                    }
                    else
                    {
                        GearMATK.text = AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], storedGear.magic + 4) + " " + AF.MC.GetString(324) + " " + storedGear.mATK_min + "-" + storedGear.mATK_max;
                    }
                    GearMATK.color = AF.MagicColor[storedGear.magic - 1] / 255;

                    Display.GetComponent<SpriteOutline>().enabled = true;
                    Display.GetComponent<SpriteOutline>().color = AF.MagicColor[storedGear.magic - 1] / 255;
                    break;
            }

            // Column 12 is an offset from string 314, and column 11 is the level printed after
            // "lv".
            Grow.text = AF.MC.GetString(314 + int.Parse(AF.Sys.Gear[gearID][12])) + " " + AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 11) + " lv" + AF.Sys.Gear[gearID][11];

            // categoryStringID stays 0 unless the skill id falls inside one of the four SkillCode bands,
            // [SkillCode[i], SkillCode[i+1]); then 12+i picks the category label. Skills outside
            // every band get string 346.
            skillID = int.Parse(AF.Sys.Gear[gearID][13]);
            int categoryStringID = 0;
            // Needs at least five SkillCode entries. Bands are checked in order, so overlapping
            // bands would let the last match win. For example, SkillCode[1] <= skillID <
            // SkillCode[2] gives i = 1 and string 13.
            for (int i = 0; i < 4; i++)
            {
                if (skillID >= AF.SkillCode[i] && skillID < AF.SkillCode[i + 1])
                {
                    categoryStringID = 12 + i;
                }
            }
            if (categoryStringID == 0)
            {
                categoryStringID = 346;
            }

            Skill.text = AF.MC.GetString(categoryStringID)
                + "\n" + AF.Sys.ReadString("Skill", ("name" + AF.Lang[AF.LanguageSetting]), skillID);
            SkillSprite.sprite = AF.item.Skills[skillID];
            Detail.text = AF.Sys.Gear[gearID][5 + AF.LanguageSetting];
            // Column 9 is both the displayed price and the amount paid when the row is sold. No
            // separator is put after label 16.
            Price.text = AF.MC.GetString(16) + int.Parse(AF.User.Storage[index][9]);

            // storedGear.crafter is a row index into AF.User.Stuff, and column 0 of that row is
            // shown.
            Crafter.text = AF.MC.GetString(17) + " " + AF.User.Stuff[storedGear.crafter][0];

            // Mode 0 splits the button area and hides skill exp. The equipping modes instead show
            // how much exp the stuff in the stuff detail panel has for this skill.
            if (DS.Mode == 0)
            {
                Button.text = AF.MC.GetString(1);
                Button.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(135.0f / 2, 30.0f);
                Button1.transform.parent.gameObject.SetActive(true);
                Button1.text = AF.MC.GetString(297);
                SkillExp.gameObject.SetActive(false);
            }
            else if ((DS.Mode > 0 && DS.Mode <= 7) || DS.Mode == 9)
            {
                Button.text = AF.MC.GetString(60);
                Button.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(135.0f / 2, 30.0f);
                Button1.transform.parent.gameObject.SetActive(true);
                Button1.text = AF.MC.GetString(1);
                SkillExp.gameObject.SetActive(true);
                int stuffid = AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
                int num = 0;
                // StuffSkill rows are created only when needed. A missing row for this skill is
                // filled with 58 zero strings, covering stuff ids 0 to 57, and num stays 0.
                if(AF.User.StuffSkill[skillID] != null)
                {
                    num =int.Parse(AF.User.StuffSkill[skillID][stuffid]);
                }
                else
                {
                    List<string> temp = new List<string>();
                    for(int i = 0; i <= 57; i++)
                    {
                        temp.Add(0.ToString());
                    }
                    AF.User.StuffSkill[skillID] = temp;
                }

                // A stored 999 replaces the fraction with string 28 in yellow. Otherwise the text
                // reads something like "EXP 40 / 100", where the total comes from the Skill
                // table's exp column.
                if (num == 999)
                {
                    SkillExp.text = AF.MC.GetString(28);
                    SkillExp.color = Color.yellow;
                }
                else
                {
                    SkillExp.text = "EXP " +num+ " / " + AF.Sys.ReadInt("Skill", "exp", skillID);
                    SkillExp.color = Color.white;
                }
            }
        }
    }
    public void ShowSkillInfo()
    {
        // Reads the skill again from gearID's column 13, then passes its localized name, its
        // detail text and Language string 18 to ShowOverallUI.
        skillID = int.Parse(AF.Sys.Gear[gearID][13]);
        AF.MC.ShowOverallUI(AF.Sys.ReadString("Skill", ("name" + AF.Lang[AF.LanguageSetting]), skillID), AF.Sys.ReadString("Skill", ("detail" + AF.Lang[AF.LanguageSetting]), skillID), AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], 18));
    }

    //Activate the selected Gear
    public void ButtonClicked()
    {
        // During the tutorial, below step 11, the main button does nothing in mode 0.
        if (AF.User.tutorial < 11 && DS.Mode == 0)
        {
            return;
        }

        // If the storage panel is hidden, the button only closes the panels.
        if (AF.UI_s.Storage.activeSelf == false)
        {
            Close();
            return;
        }

        if (DS.Mode == 0)//empty the place
        {
            SellAction(StorageID);
        }
        else if ((DS.Mode > 0 && DS.Mode <= 7) || DS.Mode == 9)
        {
            // Equips storage row StorageID on the stuff in the stuff detail panel at
            // DS.GearPosition, then refreshes that panel and closes.
            AF.UI_s.EquipGear(AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID, StorageID, DS.GearPosition);
            AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();
            Close();
        }
        else//for shopping
        {
            // Other modes, including 8, use one of this material on the current shop item, and
            // nothing happens when the stock is zero. For example, with material 5 at 2 and column
            // 11 holding "3": material 5 drops to 1, material 3 gains 1, and column 11 becomes
            // "5".
            if(AF.User.Material[StorageID]>0)
            {
                AF.User.Material[StorageID]--;

                if (AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] != 0.ToString())
                {
                    AF.User.Material[int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11])] += 1;
                }

                AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] = StorageID.ToString();
                AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().Reset();
                Close();
            }
        }
    }

    public void SecondButtonClicked()
    {
        // While the tutorial is below step 11, the second button does nothing in any mode.
        if(AF.User.tutorial < 11)
        {
            return;
        }
        if(DS.Mode == 0)
        {
            // Sells every storage row that has the same gear type as the shown row.
            SellAll(int.Parse(AF.User.Storage[StorageID][0]));
        }
        else if(DS.Mode == 8)
        {
            int id = int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12]);
            // If column 12 already holds this material, it is cleared to "0" and the Auto marker
            // on every storage button is hidden. Otherwise column 12 is set to this material, and
            // the same swap as ButtonClicked follows if there is stock.
            if (id != 0)
            {
                if (id == StorageID)
                {
                    AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12] = 0.ToString();
                    foreach (GameObject obj in AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Buttons)
                    {
                        obj.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Column 12 is written before the stock check, so it changes even when no
                    // material is spent.
                    AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12] = StorageID.ToString();

                    if (AF.User.Material[StorageID] > 0)
                    {
                        AF.User.Material[StorageID]--;

                        if (AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] != 0.ToString())
                        {
                            AF.User.Material[int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11])] += 1;
                        }

                        AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] = StorageID.ToString();
                        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().Reset();
                        Close();
                    }
                }
            }
            else
            {
                // With no entry in column 12 yet, the steps match the branch above.
                AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][12] = StorageID.ToString();

                if (AF.User.Material[StorageID] > 0)
                {
                    AF.User.Material[StorageID]--;

                    if (AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] != 0.ToString())
                    {
                        AF.User.Material[int.Parse(AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11])] += 1;
                    }

                    AF.User.ShopItem[AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID][11] = StorageID.ToString();
                    AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().Reset();
                    Close();
                }
            }
        }
        else if ((DS.Mode > 0 && DS.Mode <= 7) || DS.Mode == 9)
        {
            
            if(AF.User.tutorial == 7)
            {
                return;
            }

            // Sells the shown gear, then redraws this panel for the first entry in the list.
            SellActionWeapon(StorageID);
        }   
    }

    private void SellAction(int ID)
    {
        // The price is read before the row is deleted.
        int money = int.Parse(AF.User.Storage[ID][9]);
        AF.UI_s.DeleteGearInStorage(ID);
        AF.MC.NPC.ShowNewNPC(money);

        if(AF.User.Storage.Count==0)
        {
            Close();
        }
        else
        {
            // Rebuilds the list from the row before the sold one, clamped at 0. For example,
            // selling row 3 reopens from row 2, and selling row 0 or 1 reopens from row 0.
            int reopenIndex = ID - 1;
            if (reopenIndex <= 0)
            {
                reopenIndex = 0;
            }
            AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().ResetStorage(reopenIndex);

        }
        
    }

    private void SellActionWeapon(int ID)
    {
        int money = int.Parse(AF.User.Storage[ID][9]);
        AF.UI_s.DeleteGearInStorage(ID);
        AF.MC.NPC.ShowNewNPC(money);

        if (AF.User.Storage.Count == 0)
        {
            Close();
        }
        else
        {
            AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().ResetStorage(ButtonID -1);
            // The first storage button's GearID is passed as the storage index, and the button id
            // is 0.
            CreatNewDisplay(DS.Buttons[0].GetComponent<DisplayingGearButton>().GearID, 0);
        }
    }
    private void SellAll(int ID)
    {
        int money = 0;
        List<int> IDs = new List<int>();
        // Collects the index of each row whose column 0 matches the type.
        for (int i = 0; i < AF.User.Storage.Count; i++)
        {
            if (int.Parse(AF.User.Storage[i][0]) == ID)
            {
                IDs.Add(i);
            }
        }
        // Deletes from the highest index to the lowest, so indices still waiting in IDs stay valid
        // as rows are removed. For example, matches at 1, 4 and 6 are deleted in the order 6, 4,
        // 1. The prices are summed into a single NPC payout.
        for (int j = IDs.Count - 1; j >= 0; j--)
        {
            money += int.Parse(AF.User.Storage[IDs[j]][9]);
            AF.UI_s.DeleteGearInStorage(IDs[j]);
        } 
        AF.MC.NPC.ShowNewNPC(money);
        AF.UI_s.NewSpaceMadeInStorage();

        AF.MC.CheckChestIsFull();

        // After the chest checks, the panel closes if storage is empty, and otherwise the list is
        // rebuilt from row 0.
        if (AF.User.Storage.Count == 0)
        {
            Close();
        }
        else
        {
            AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().ResetStorage(0);
        }
    }

    public void Close()
    {
        // Every object tagged "Chest" must carry ChestOnclick, and each open one is closed.
        GameObject[] chests = GameObject.FindGameObjectsWithTag("Chest");
        foreach (GameObject chest in chests)
        {
            if (chest.GetComponent<ChestOnclick>().Opend)
            {
                chest.GetComponent<ChestOnclick>().Close();
            }
        }
        // Makes the sibling Background image fully transparent, then hides the storage and gear
        // result panels.
        transform.parent.FindChild("Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        AF.UI_s.Storage.SetActive(false);
        AF.UI_s.Gear_result.SetActive(false);

    }
}
