/*
 * Runs one work station: it takes the next order for its slot, times the work with a progress rate
 * that grows each frame, turns finished work into materials or a gear, gives the worker
 * experience, and moves the queue forward. A station's entry in every queue row of
 * AF.User.CraftList is column ItemCode*4+ItemID; row 0 is the active order, rows 1 to 9 wait
 * behind it, and row 10 holds the auto-production choice. SetCraftingItem starts work, Update
 * calls GenerateCraftResult when craft_rate reaches 1, and that calls Reorder_CraftList, which
 * calls SetCraftingItem again, so the loop keeps going while orders or auto production remain.
 * When storage is full the result waits in a temp slot until TryPutTempInStorage moves it and
 * restarts the loop. ItemCode 4 does no crafting here and only drives animations or hands off to
 * the adventure UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CraftControl : MonoBehaviour
{
    public GameObject stuff;
    public GameObject LP;
    public GameObject bar;
    public GameObject bar_rate;
    public GameObject bar1;
    public GameObject bar1_rate;
    public GameObject AdvSuccess;
    public GameObject AdvFailed;
    /// <summary>
    /// Progress of the current order, from 0 to 1. Update finishes the order on the first frame it
    /// finds the value at 1 or more.
    /// </summary>
    public float craft_rate;
    public int ItemCode;//0是翻砂,1是锻造,2是精工,3是魔道,4是休息室
    /// <summary>
    /// Index among stations of the same kind. Because the column stride is 4, columns stay distinct
    /// only while ItemID is 0 to 3; for example ItemCode 1 with ItemID 2 uses column 6.
    /// </summary>
    public int ItemID;
    /// <summary>
    /// The worker's attribute for this station, read from an AF.User.Stuff column and passed with
    /// WaitingTime to AF.fomula.craftspeed.
    /// </summary>
    private int StuffPoint;
    /// <summary>
    /// Base time from column 15 of the gear's AF.Sys.Gear row, scaled by the speed skill, the
    /// worker and the boss skill before crafting starts.
    /// </summary>
    private int WaitingTime;
    public bool crafting = false;
    /// <summary>
    /// Row of the worker in AF.User.Stuff. SetCraftingItem reads it again from AF.User.ShopItem
    /// each time an order starts.
    /// </summary>
    public int StuffID;
    /// <summary>
    /// Gear of the active order. For ItemCode 3 the queue holds a Temp row index instead, and the
    /// gear is read through that row.
    /// </summary>
    public int GearID;
    private GearClass gear;
    public SpriteRenderer display;
    public GameObject Base;//後背的炉心
    public CraftSkillImprove csi;//主角的技能加成

    /// <summary>
    /// Gear to make when the queue is empty; -1 means no auto production.
    /// </summary>
    public int Auto = -1;

    public void CheckAuto()
    {
        // Row 10 keeps the auto choice, and "0" means none. The station with ItemCode 3 never
        // takes one.
        if (AF.User.CraftList[10][ItemCode * 4 + ItemID] != "0" && ItemCode != 3)
        {
            Auto = int.Parse(AF.User.CraftList[10][ItemCode * 4 + ItemID]);
        }
        else
        {
            Auto = -1;
        }
    }
    public void Click()
    {
        // While the rest room is in use, a progress below 1 opens the adventure screen and a full
        // bar shows the adventure result. Every other case opens the craft panel for this station.
        if (ItemCode == 4 && crafting)
        {
            if (this.GetComponent<CraftControl>().craft_rate < 1) //休息室还没踢完球
            {
                AF.UI_s.GotoAdvanture();
            }
            else //休息好了,可以出猎
            {
                AF.UI_s.Adv_UI.GetComponent<UI_advanture>().CallAdvantureResult(ItemID);
            }
        }
        else
            this.gameObject.GetComponent<CraftControl>().CrafteUIDisplay();
    }
    public void StartWorking()
    {
        // The rest room only switches its worker and horse to idle; the other stations look for
        // their next order.
        if (ItemCode == 4)
        {
            stuff.GetComponent<CharacterAnimator>().Animate_start(1, "idle");
            GetComponentInChildren<HorseAnimator>().Horse_act("idle");
        }
        else
        {
            SetCraftingItem();
        }
    }
    public void StopWorking()
    {
        // Rest room progress is left alone here.
        if (ItemCode == 4)
        {
            return;
        }
        // Only progress and visuals are reset. The CraftList entries stay, so the order is still
        // queued.
        if (crafting)
        {
            crafting = false;
            craft_rate = 0;
            Base.SetActive(false);
            SetWorkingAnimate(false);
        }
    }
    void Update()
    {
        // The completion check runs before the increment below. A frame that pushes the rate to 1
        // or more only draws the bar, and the next frame finishes the order. craft_rate is held at
        // 1 so the bar stays full.
        if (craft_rate >= 1 && crafting && ItemCode != 4) //进度条满了就需要取成品,休息室除外
        {
            crafting = false;
            craft_rate = 1;
            GenerateCraftResult();
        }
        else
        {
            bar_rate.transform.localScale = new Vector3(craft_rate, 1, 1);
            bar_rate.GetComponent<SpriteRenderer>().color = Color.green;
        }
        // Progress grows only while AF.shop_running is true, and never for the rest room.
        if (AF.shop_running && ItemCode != 4)
        {
            if (crafting)
            {
                // Each frame adds deltaTime divided by craftspeed, so the bar fills in about that
                // many seconds. For example, a result of 20 at 60 fps adds about 0.00083 per
                // frame.
                craft_rate += Time.deltaTime / AF.fomula.craftspeed(StuffPoint, WaitingTime);
            }
        }
    }

    public void SetCraftingItem()
    {
        // Repairs the queue first: an empty head with a waiting row 1 is shifted up, so the checks
        // below read the real head order.
        CheckCraftList();
        // A finished item is waiting in temp because storage was full. The station shows it at
        // full progress and starts no new work until it is moved. ItemCode 0 is skipped because
        // its output goes to material counts.
        if (ItemCode != 0 && AF.UI_s.CheckGearInTemp(ItemID, ItemCode)) //如果有暂存
        {
            Base.SetActive(true);
            craft_rate = 1;
            this.GetComponent<CraftControl>().bar_rate.transform.localScale = new Vector3(1, 1, 1);
            if (ItemCode == 3)
            {
                // Temp rows for stations 1 to 3 are (ItemCode-1)*4+ItemID; for example ItemCode 2
                // with ItemID 1 uses row 5. Column 0 of that row holds the gear to show.
                CreateOnDisplayOfTemp(int.Parse(AF.User.Temp[(ItemCode - 1) * 4 + ItemID][0]));
            }
            else
            {
                CreateOnDisplay(int.Parse(AF.User.Temp[(ItemCode - 1) * 4 + ItemID][0]));
            }
            SetWorkingAnimate(false);
            TryPutTempInStorage();
        }
        else //没有就试试有没有order
        {
            bool success = false;
            // Work already running or no worker assigned: the station returns with progress 0 and
            // Base hidden.
            if (crafting || stuff == null)
            {
                Base.SetActive(false);
                craft_rate = 0;
                return;
            }
            // A manual order in the head row comes before auto production.
            if (AF.User.CraftList[0][ItemCode * 4 + ItemID] != "0") //有手动order
            {
                GearID = int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID]);
                success = true;
            }
            else if (Auto >= 0) //没有,但有自动生产
            {
                GearID = Auto;
                int craftN = AF.User.craftnumber;
                // The auto gear is refused when the queue row numbered AF.User.craftnumber is
                // already taken for this station and the gear lies between GearCode[3] and
                // GearCode[10].
                if (AF.User.CraftList[craftN][ItemCode * 4 + ItemID] != "0" && GearID >= AF.GearCode[3] && GearID < AF.GearCode[10])
                {
                    success = false;
                }
                else
                {
                    int cost = 0;
                    // The magic station's cost is worked out with gear 0 instead of the auto gear.
                    if (ItemCode == 3)
                    {
                        cost = AF.fomula.CostCalculate(StuffID, 0);
                    }
                    else
                    {
                        cost = AF.fomula.CostCalculate(StuffID, GearID);
                    }
                    // Not enough money means no order. Nothing has been taken yet.
                    if (AF.MC.getmoney() < cost)
                    {
                        success = false;
                    }
                    else
                    {
                        // This check also takes the materials, so money is only taken after it
                        // succeeds.
                        if (AF.MC.CheckCraftAvialableAndReduceTheMaterial(GearID))
                        {
                            AF.MC.setmoney(AF.MC.getmoney() - cost);
                            // The new order takes the empty head slot; the code below starts it.
                            AF.User.CraftList[0][ItemCode * 4 + ItemID] = GearID.ToString();
                            // A craft panel that is open for stations 0 to 2 shows money and
                            // material state, so it is redrawn after the deduction.
                            if (AF.UI_s.Craft_UI.activeSelf && AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC.ItemCode < 3)
                            {
                                AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().AvailableGearDisplay.ResetButtonsColor();
                                AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayGear(AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayingGearID);
                            }
                            success = true;
                        }
                        else
                        {
                            success = false;
                        }
                    }
                }
            }
            // With no order, crafting stays false, so Update never advances this station until an
            // order starts.
            if (!success)
            {
                Base.SetActive(false);
                if (AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC == this)
                {
                    AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayCraftingGears();
                }
                SetWorkingAnimate(false);
                return;
            }
            // For the magic station, the head row holds a Temp index. Column 0 of that Temp row is
            // the gear to show, and column 10 names the Gear row whose column 15 gives the base
            // time.
            if (ItemCode == 3)//创建可視物體
            {
                Base.SetActive(true);
                StuffID = int.Parse(AF.User.ShopItem[ItemID][ItemCode + 6]);
                CreateOnDisplay(int.Parse(AF.User.Temp[int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID])][0]));
                // The magic station always uses Stuff column 7, the same column that its
                // experience raises in CreateAttributeAdd.
                StuffPoint = int.Parse(AF.User.Stuff[StuffID][7]);
                WaitingTime = int.Parse(AF.Sys.Gear[int.Parse(AF.User.Temp[int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID])][10])][15]);
                WaitingTime = (int)(WaitingTime * csi.Speed);
                // Adding 0.5 before the cast rounds to the nearest value. For example, 100*0.9+0.5
                // = 90.5 becomes 90, and 45*0.85+0.5 = 38.75 becomes 38.
                if (StuffID == 7)//flora
                {
                    WaitingTime = (int)(WaitingTime * 0.9f + 0.5f);
                }
                else if (StuffID == 48)//ren
                {
                    WaitingTime = (int)(WaitingTime * 1.1f + 0.5f);
                }
                else if (StuffID == 55)//helen
                {
                    WaitingTime = (int)(WaitingTime * 0.85f + 0.5f);
                }
                // Levels 3, 2 and 1 multiply by 0.5, 0.7 and 0.8; level 0 and any other
                // non-negative value multiply by 0.9. These casts truncate, so 90 at level 2
                // becomes 63.
                if (AF.User.bossskills[1] >= 0)
                {
                    int suL = AF.User.bossskills[1];
                    if (suL == 3)
                    {
                        WaitingTime = (int)(WaitingTime * 0.5f);
                    }
                    else if (suL == 2)
                    {
                        WaitingTime = (int)(WaitingTime * 0.7f);
                    }
                    else if (suL == 1)
                    {
                        WaitingTime = (int)(WaitingTime * 0.8f);
                    }
                    else
                    {
                        WaitingTime = (int)(WaitingTime * 0.9f);
                    }
                }
                // Progress restarts at 0 only after every check has passed, so a refused order
                // never resets a running bar through this path.
                craft_rate = 0;
                crafting = true;
                if (AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC == this)
                {
                    AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayCraftingGears();
                }
                SetWorkingAnimate(true);

            }
            else
            {
                Base.SetActive(true);
                StuffID = int.Parse(AF.User.ShopItem[ItemID][ItemCode + 6]);
                CreateOnDisplay(GearID);
                // The furnace reads Stuff column 9; the other stations read ItemCode*2+1, which is
                // column 3 for the forge and column 5 for the crafting table. These are the same
                // columns that CreateAttributeAdd raises for each station.
                if (ItemCode == 0)
                {
                    StuffPoint = int.Parse(AF.User.Stuff[StuffID][9]);
                }
                else
                {
                    StuffPoint = int.Parse(AF.User.Stuff[StuffID][ItemCode * 2 + 1]);
                }
                WaitingTime = int.Parse(AF.Sys.Gear[GearID][15]);
                // If the multiply throws, for example when csi is not assigned, the catch leaves
                // WaitingTime at its base value.
                try
                {
                    WaitingTime = (int)(WaitingTime * csi.Speed);
                }
                catch
                {

                }
                if (StuffID == 7) //flora
                {
                    WaitingTime = (int)(WaitingTime * 0.9f + 0.5f);
                }
                else if (StuffID == 48) //ren
                {
                    WaitingTime = (int)(WaitingTime * 1.1f + 0.5f);
                }
                else if (StuffID == 55) //helen
                {
                    WaitingTime = (int)(WaitingTime * 0.85f + 0.5f);
                }
                if (AF.User.bossskills[1] >= 0)
                {
                    int suL = AF.User.bossskills[1];
                    if (suL == 3)
                    {
                        WaitingTime = (int)(WaitingTime * 0.5f);
                    }
                    else if (suL == 2)
                    {
                        WaitingTime = (int)(WaitingTime * 0.7f);
                    }
                    else if (suL == 1)
                    {
                        WaitingTime = (int)(WaitingTime * 0.8f);
                    }
                    else
                    {
                        WaitingTime = (int)(WaitingTime * 0.9f);
                    }
                }
                craft_rate = 0;
                crafting = true;
                if (AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC == this)
                {
                    AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayCraftingGears();
                }
                SetWorkingAnimate(true);
            }
        }

    }
    /// <summary>
    /// Shows the queued gear on the station.
    /// </summary>
    private void CreateOnDisplay(int gearID)
    {
        display.enabled = true;
        display.sprite = AF.item.GearList[gearID];
        // For the magic station, the outline colour comes from the value in Temp column 10 of the
        // head order. For example, 1003 gives index 2, and 1008 gives (7 % 6) = 1.
        if (ItemCode == 3)
        {
            display.GetComponent<SpriteOutline>().enabled = true;
            int magic = int.Parse(AF.User.Temp[int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID])][10]);
            int magicNum = (magic - 1001) % 6;// 1001,1002.....
            display.GetComponent<SpriteOutline>().color = AF.MagicColor[magicNum] / 255f;
        }
    }

    private void CreateOnDisplayOfTemp(int gearID) //魔道
    {
        display.enabled = true;
        // Used for a result waiting in temp. The colour index comes from Temp column 5 of this
        // station's temp row.
        display.sprite = AF.item.GearList[gearID];
        display.GetComponent<SpriteOutline>().enabled = true;
        int magic = int.Parse(AF.User.Temp[(ItemCode - 1) * 4 + ItemID][5]) - 1;// 魔道创建装备原料附魔是1-6，要变成0-5
        display.GetComponent<SpriteOutline>().color = AF.MagicColor[magic] / 255f;
    }

    /// <summary>
    /// Removes the head order and starts the next one.
    /// </summary>
    public void Reorder_CraftList()
    {
        display.enabled = false;
        craft_rate = 0;
        // maxN ends as the last occupied row from 1 to 9, not a count, so gaps in the middle still
        // move.
        int maxN = 0;//一共有几个订单在排队
        for (int i = 1; i <= 9; i++) //这个文件列表的行数
        {
            if (AF.User.CraftList[i] != null)
            {
                if (AF.User.CraftList[i][ItemCode * 4 + ItemID] != "0")
                {
                    maxN = i;
                }
            }
        }
        // Every row up to maxN moves up by one and the old last row is cleared. For example,
        // A,B,C,0 gives maxN 2 and becomes B,C,0,0. With nothing waiting, maxN is 0 and only the
        // head is cleared.
        for (int i = 1; i <= maxN; i++) //跟在前面去
        {
            AF.User.CraftList[i - 1][ItemCode * 4 + ItemID] = AF.User.CraftList[i][ItemCode * 4 + ItemID];
        }
        AF.User.CraftList[maxN][ItemCode * 4 + ItemID] = "0";
        // This restart is what keeps auto production looping after each result.
        SetCraftingItem();
    }

    private void GenerateCraftResult()
    {
        CheckCraftAchievement();
        int ID = 0;
        if (ItemCode == 3)
        {
            // The magic station's gear comes from the Temp row that the head entry points to.
            ID = int.Parse(AF.User.Temp[int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID])][0]);  //魔道是在Temp里面去拿GearID
        }
        else
        {
            ID = GearID;
        }
        //运气计算
        float Luk = AF.fomula.LukRateCalculate(StuffID);
        #region renE
        // Only the first matching worker bonus applies, because the branches are chained with
        // else-if.
        if (StuffID == 5 && ItemCode == 1)//reno renE
        {
            Luk *= 1.15f;
        }
        else if (StuffID == 11 && (ItemCode == 1 || ItemCode == 2) && ID >= AF.GearCode[8] && ID < AF.GearCode[9])//lucy renE
        {
            Luk *= 1.2f;
        }
        else if (StuffID == 12 && ItemCode == 3)//milly renE
        {
            Luk *= 1.1f;
        }
        else if(StuffID == 14 && ItemCode == 2)//mimi renE
        {
            Luk *= 1.15f;
        }
        else if (StuffID == 48)//ren renE
        {
            Luk *= 1.1f;
        }
        else if (StuffID == 28 && ID >= AF.GearCode[10] && ID < AF.GearCode[11])//cowboy renE
        {
            Luk *= 1.1f;
        }
        else if (StuffID == 39 && ID >= AF.GearCode[3] && ID < AF.GearCode[7])//lulu renE
        {
            Luk *= 1.1f;
        }
        else if (StuffID == 46 && ID >= AF.GearCode[5] && ID < AF.GearCode[6])//asitis renE
        {
            Luk *= 1.15f;
        }
        #endregion
        #region 技能加成
        // Skill bonuses depend on the GearCode range the result falls in.
        if (ID < AF.GearCode[7] && ID >= AF.GearCode[3]) //武器
        {
            Luk *= csi.WeaponAdd;
            // Gear column 16 equal to "1" takes the one-hand multiplier; any other value takes the
            // two-hand one.
            if (AF.Sys.Gear[ID][16] == "1") //单手武器
            {
                Luk *= csi.OnhandAdd;
            }
            else
            {
                Luk *= csi.TwohandAdd;
            }
        }
        else if (ID < AF.GearCode[10] && ID >= AF.GearCode[7]) //防具
        {
            Luk *= csi.BodyAdd;
            if (ID < AF.GearCode[8] && ID >= AF.GearCode[7]) //Shield
            {
                Luk *= csi.SheldAdd;
            }
            else if (ID < AF.GearCode[9] && ID >= AF.GearCode[8]) //Head
            {
                Luk *= csi.HeadAdd;
            }
            else
            {
                Luk *= csi.BodyAdd;
            }
        }
        else if (ID < AF.GearCode[11] && ID >= AF.GearCode[10]) //accessary
        {
            Luk *= csi.AccessaryAdd;
        }
        #endregion
        // Luck is capped at 2, but there is no lower bound.
        if (Luk > 2) //限制
        {
            Luk = 2;
        }
        // Above 1.2 plays the success effect, and below 0.7 plays the failure effect and counts a
        // failure; values between show neither. For example, 1.0 × 1.15 × 1.1 = 1.265 shows
        // success.
        if (Luk > 1.2f)
        {
            GameObject lp2 = Instantiate(AF.item.Partical_Shop[1], LP.transform.position, Quaternion.identity) as GameObject;
            GameObject audio1 = Instantiate(AF.item.AudioShop[1], LP.transform.position, Quaternion.identity) as GameObject;
            AF.MC.PlayAudio(audio1.GetComponent<AudioSource>());
        }
        else if (Luk < 0.7f)
        {
            CheckFailAchievement();
            GameObject lp2 = Instantiate(AF.item.Partical_Shop[2], LP.transform.position + new Vector3(0, 10, 0), Quaternion.identity) as GameObject;
            GameObject audio1 = Instantiate(AF.item.AudioShop[2], LP.transform.position, Quaternion.identity) as GameObject;
            AF.MC.PlayAudio(audio1.GetComponent<AudioSource>());
        }

        SetWorkingAnimate(false);
        int expGearID = 0;
        // In the magic branch, the gear is rebuilt from its Temp row, and the Temp row is deleted
        // before the stats are worked out.
        if (ItemCode == 3)
        {
            gear = new GearClass();
            int tempIndex = int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID]);
            AF.UI_s.PutTempInGear(ref gear, tempIndex);
            expGearID = int.Parse(AF.User.Temp[tempIndex][10]);
            // magic is the Temp column 10 value minus 1000. Each wrap past 6 raises prefix by one:
            // 8 becomes magic 2 with prefix 2, and 13 becomes magic 1 with prefix 3.
            gear.magic = expGearID - 1000;
            int prefix = 1;
            AF.UI_s.deleteGearInTemp(tempIndex);
            while (gear.magic > 6)
            {
                gear.magic -= 6;
                prefix += 1;
            }
            // Ids from GearCode[10] up to GearCode[11], and ids 801 to 849, use the ring formula.
            if ((gear.gearID < AF.GearCode[11] && gear.gearID >= AF.GearCode[10]) || (gear.gearID >= 801 && gear.gearID < 850))
            {
                // The tier passed on is the ShopItem value minus 1, the same tier that
                // CalculateEXP uses.
                AF.fomula.RingSecondCalculate(gear.gearID, StuffID, int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1, Luk, ref gear.mATK_min, ref gear.mATK_max, prefix, this);
            }
            else
            {
                AF.fomula.MATKcalculate(gear.gearID, StuffID, int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1, Luk, ref gear.mATK_min, ref gear.mATK_max, prefix,this);
            }
            gear.crafter = StuffID;
            AF.fomula.GearNameSetter(ref gear);
            AF.fomula.PriceCalculate(ref gear);
            string gearName = AF.fomula.GearNameGenerater(gear);
            AF.MC.RenewInfoColor(AF.User.Stuff[StuffID][0] + AF.MC.GetString(87) + gearName + "!", AF.MagicColor[gear.magic - 1] / 255f);
            int storageLimit = AF.User.storage;
            int storageUsed = AF.User.Storage.Count;
            // If storage is full, the gear goes to temp and the queue is not moved. The head entry
            // stays, and SetCraftingItem shows the waiting item until TryPutTempInStorage clears
            // it.
            if (storageLimit > storageUsed)    //有地方存
            {
                AF.UI_s.PutGearInStorage(gear);
                CreateItemPlus(gear.gearID, 1, gear.magic, false);
                Reorder_CraftList(); //自动生产重新排队
            }
            else//仓库满了
            {
                AF.UI_s.PutGearInTemp(gear, ItemID, ItemCode);
                AF.MC.RenewInfoColor(AF.MC.GetString(287), Color.red);
            }
        }
        else//generate EXP and end craft
        {
            // Ids below GearCode[3], or from GearCode[11] up to GearCode[12], are counted as
            // materials. Ids above GearCode[12] fall through to the gear path.
            if (GearID < AF.GearCode[3] || GearID >= AF.GearCode[11]) //原料,魔力石和战利品
            {
                if (GearID <= AF.GearCode[12]) //fish+ stone
                {
                    expGearID = GearID;
                    int GearNumber = 0;
                    int byProductNumber = 0;
                    // Both counts are filled by reference from the worker, the tier and the luck.
                    AF.fomula.MaterialQuantityCalculate(StuffID, int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1, Luk, ref GearNumber, ref byProductNumber, this);
                    if (StuffID == 9) // renB fish
                    {
                        if (GearID >= 726 && GearID <= 736)
                        {
                            // Random.Range(0, 100) returns 0 to 99, so a roll of 66 or less covers
                            // 67 of the 100 values.
                            int roll = Random.Range(0, 100);
                            if (roll <= 66)
                            {
                                GearNumber += 1;
                            }
                        }
                    }
                    else if (StuffID == 51 && GearID >= 201 && GearID <= 212) //renE, v2: 30% to get 1 more
                    {
                        int roll = Random.Range(0, 100);
                        if (roll <= 30)
                        {
                            GearNumber += 1;
                        }
                    }
                    AF.User.Material[GearID] += GearNumber;
                    CreateItemPlus(GearID, GearNumber, 0, false);
                    // Gear column 11 names the by-product material that byProductNumber is added to.
                    int byProductID = int.Parse(AF.Sys.Gear[GearID][11]);
                    // The by-product count is added even when it is 0. Its popup comes 0.5 seconds
                    // later so it does not cover the main one.
                    AF.User.Material[byProductID] += byProductNumber;
                    if (byProductNumber > 0)
                    {
                        StartCoroutine(CreateItemPlusDelay(byProductID, byProductNumber, 0, true));
                        AF.MC.RenewInfo(AF.User.Stuff[StuffID][0] + AF.MC.GetString(86) + GearNumber.ToString() + AF.MC.GetString(88) + AF.Sys.Gear[GearID][1 + AF.LanguageSetting] + AF.MC.GetString(89) + byProductNumber.ToString() + AF.MC.GetString(88) + AF.Sys.Gear[byProductID][1 + AF.LanguageSetting] + "!");
                    }
                    else
                    {
                        AF.MC.RenewInfo(AF.User.Stuff[StuffID][0] + AF.MC.GetString(86) + GearNumber.ToString() + AF.MC.GetString(88) + AF.Sys.Gear[GearID][1 + AF.LanguageSetting] + "!");
                    }
                    // The queue moves before the panel is redrawn, so the panel shows the new head
                    // and the reduced stock.
                    Reorder_CraftList();
                    if (AF.UI_s.Craft_UI.activeSelf && AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemCode < 3)
                    {
                        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayGear(AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayingGearID);
                        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().AvailableGearDisplay.ResetButtonsColor();
                    }
                    // Row 10, column 12 is read as a global switch. When it is "1", every idle
                    // station with an auto choice is started after each material result.
                    if (AF.User.CraftList[10][12] == 1.ToString())//busy day开启
                    {
                        GameObject[] craftItems = GameObject.FindGameObjectsWithTag("CraftItem");
                        foreach (GameObject craftItem in craftItems)//所有的铁砧和休息室
                        {
                            if (!craftItem.GetComponent<CraftControl>().crafting && craftItem.GetComponent<CraftControl>().Auto >= 0)
                            {
                                craftItem.GetComponent<CraftControl>().StartWorking();
                            }
                        }
                    }
                    // Skips the gear path but still reaches the shared ending, which plays the
                    // sound and gives experience.
                    goto TheEnd;
                }
            }
            gear = new GearClass();
            gear.gearID = GearID;//武器和防具必用
            // Gear achievements are checked only for crafted gear, not for magic results or
            // materials.
            CheckGearAchievement(gear.gearID); //第一個生產成爲成就！零記錄！
            expGearID = GearID;
            //属性装备
            if ((GearID < AF.GearCode[11] && GearID >= AF.GearCode[10]) || (GearID >= 801 && GearID < 850))
            {
                AF.fomula.RingFirstCalculate(GearID, StuffID, int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1, Luk, ref gear.ATKmin, ref gear.ATKmax, this);
            }
            else
            {
                AF.fomula.ATKcalculate(GearID, StuffID, int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1, Luk, ref gear.ATKmin, ref gear.ATKmax, this);
            }
            gear.crafter = StuffID;
            AF.fomula.GearNameSetter(ref gear);
            AF.fomula.PriceCalculate(ref gear);
            string gearName = AF.fomula.GearNameGenerater(gear);
            AF.MC.RenewInfo(AF.User.Stuff[StuffID][0] + AF.MC.GetString(86) + gearName + "!");
            int storageLimit = AF.User.storage;
            int storageUsed = AF.User.Storage.Count;
            if (storageLimit > storageUsed)    //有地方存
            {
                AF.UI_s.PutGearInStorage(gear);
                CreateItemPlus(gear.gearID, 1, 0, false);
                Reorder_CraftList(); //自动生产重新排队
            }
            else//仓库满了
            {
                AF.UI_s.PutGearInTemp(gear, ItemID, ItemCode);
                AF.MC.RenewInfoColor(AF.MC.GetString(287), Color.red);
            }
            // Finishing gear during tutorial step 4 moves the tutorial on.
            if(AF.User.tutorial ==4)
            {
                AF.MC.StopShowingTutor();
                AF.MC.ShowTutorial(10,11);
                AF.UI_s.tutorial(3);
            }

        }
    // All three paths end here. expGearID holds the material, the gear, or the magic station's
    // Temp column 10 value, and CalculateEXP reads time column 15 from that Gear row.
    TheEnd:
        GameObject audio = Instantiate(AF.item.AudioShop[0], LP.transform.position, Quaternion.identity) as GameObject; //就音效不一样
        AF.MC.PlayAudio(audio.GetComponent<AudioSource>());
        GetEXP(CalculateEXP(expGearID), false);
    }

    public void CrafteUIDisplay()
    {
        // The panel's fields are set before Reset so that Reset works with this station.
        AF.UI_s.Craft_UI.SetActive(true);
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC = this.gameObject.GetComponent<CraftControl>();
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemCode = this.ItemCode;
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemID = this.ItemID;
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().Reset();
    }

    /// <summary>
    /// Adds an order at the end of this station's queue.
    /// </summary>
    public void PutNewThingsIntoCraft(int gearID,int elementID) //摆上新的order
    {//根据这个铁砧的顺位将新物品order的装备摆上去
        if (stuff == null)
        {
            return;
        }
        int OrderNum = 0;
        // The magic station moves the storage gear into a new Temp row and queues that row's index
        // instead of a gear id.
        if (ItemCode == 3)
        {
            int newTemp = 0;
            AF.UI_s.PutStorageInTempForMagic(gearID,elementID,ref newTemp);
            // The new order goes one row past the last occupied row, so a gap left earlier is not
            // filled.
            OrderNum = GetCraftListNum();
            AF.User.CraftList[OrderNum][ItemCode*4+ItemID] = newTemp.ToString();
        }
        else{
            OrderNum = GetCraftListNum();
            AF.User.CraftList[OrderNum][ItemCode * 4 + ItemID] = gearID.ToString();
        }
        // A station with an empty queue starts the new order at once; otherwise it waits for
        // Reorder_CraftList.
        if (OrderNum == 0)//将新order摆在第1个顺位
        {
            SetCraftingItem();
        }
    }


    public void TryPutTempInStorage() //如果仓库有位子就……
    {
        // The furnace never parks output in temp.
        if (ItemCode == 0)
        {
            return;
        }
        if (AF.UI_s.CheckGearInTemp(ItemID, ItemCode))//有temp
        {
            int storageLimit = AF.User.storage;
            int storageUsed = AF.User.Storage.Count;
            if (storageLimit > storageUsed)    //有地方存
            {
                // Moving the item frees the head order, and the reorder starts the next one.
                AF.UI_s.PutTempInStorage(ItemID, ItemCode);
                Reorder_CraftList();
            }
        }
    }

    public void TryFindSpaceInstorage() //打开仓库或者装备更新时
    {
        // Called from outside when storage changes. The furnace and rest room have no temp to
        // empty.
        if (ItemCode == 0 || ItemCode >= 4)
        {
            return;
        }
        else
        {
            if (AF.UI_s.CheckGearInTemp(ItemID, ItemCode))
            {
                TryPutTempInStorage();
            }
        }
    }

    private void CreateItemPlus(int GEARID,int number,int magic,bool special)
    {
        // The popup appears at the station's Base and is parented to the UI object.
        GameObject itemPlus = Instantiate(AF.UI_s.ItemPlusPrefab, Base.transform.position, Quaternion.identity) as GameObject;
        itemPlus.transform.SetParent(AF.UI_s.transform);
        itemPlus.GetComponentInChildren<SpriteRenderer>().sprite = AF.item.GearList[GEARID];
        itemPlus.GetComponentInChildren<Text>().text = "+ " + number.ToString();
        // A magic value of 0 means no outline; values from 1 select AF.MagicColor[magic-1].
        if (magic > 0) 
        {
            itemPlus.GetComponentInChildren<SpriteOutline>().enabled = true;
            itemPlus.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[magic-1] / 255f;
        }
        // special is true for by-product popups, which get green text.
        if(special)
        {
            itemPlus.GetComponentInChildren<Text>().color = Color.green;
        }
    }

    private IEnumerator CreateItemPlusDelay(int GEARID, int number, int magic, bool special)
    {
        yield return new WaitForSeconds(0.5f);
        CreateItemPlus(GEARID, number, magic, special);
    }

    int CalculateEXP(int gearID)
    {
        int outcome = 0;
        // Tier index 0 gives 1, 1 gives 4, and any higher index gives 9.
        switch (int.Parse(AF.User.ShopItem[ItemID][ItemCode]) - 1)
        {
            case 0: outcome = 1; break;
            case 1: outcome = 4; break;
            default: outcome = 9; break;
        }
        // Integer division by 5. For example, tier index 1 with a time of 23 gives 4 × 4 = 16, and
        // any time below 5 gives 0 experience.
        outcome *= int.Parse(AF.Sys.Gear[gearID][15]) / 5;
        List<int> stuffSkList = AF.StuffDB.StuffSkills(StuffID);
        // The skill multipliers stack and truncate at each step: 16 with skills 519 and 520 gives
        // 17, then 20.
        if (stuffSkList.Contains(519))
        {
            outcome = (int)(outcome * 1.1f);
        }
        if (stuffSkList.Contains(520))
        {
            outcome = (int)(outcome * 1.2f);
        }
        if (stuffSkList.Contains(521))
        {
            outcome = (int)(outcome * 1.3f);
        }
        return outcome;
    }

    public void GetEXP(int exp, bool Shared)
    {
        if (stuff == null)
        {
            return;
        }
        // Only a first-hand award is offered for sharing; calls that pass Shared true skip this
        // block.
        if (!Shared)
        {
            List<int> stuffSkList = AF.StuffDB.StuffSkills(StuffID);
            if (stuffSkList.Contains(525) || stuffSkList.Contains(526) || stuffSkList.Contains(527))
            {
                AF.MC.ShareCraftEXP(this, exp, stuffSkList);
            }
        }
        // The station's own worker gains the full amount whether or not some is shared.
        StartCoroutine(CreateAttributeAdd(exp));
    }

    private IEnumerator CreateAttributeAdd(int AddPoint)
    {
        int AtrributeID = 0;
        // Stuff holds the attribute point for attribute a at column 2a+1 and its experience at
        // 2a+2, so the furnace uses columns 9 and 10, and ItemCode 4 falls to 0, which uses
        // columns 1 and 2.
        switch (ItemCode)
        {
            case 0: AtrributeID = 4; break;//furnace
            case 1: AtrributeID = 1; break;
            case 2: AtrributeID = 2; break;
            case 3: AtrributeID = 3; break;
        }
        int EXP = int.Parse(AF.User.Stuff[StuffID][AtrributeID * 2 + 2]);
        int AttributePoint = int.Parse(AF.User.Stuff[StuffID][AtrributeID * 2 + 1]);
        // 999 is the cap; once reached no experience is stored. The loop stops at 999.
        if (AttributePoint >= 999)
        {
            yield break;
        }
        int NewEXP = EXP + AddPoint;
        int RealAdd = 0;
        // Each level costs AF.fomula.Exp at the current point. For example, 30 stored plus 50
        // added against a cost of 60 levels up once and leaves 20, then stops if the next cost is
        // above 20.
        while (NewEXP >= AF.fomula.Exp(AttributePoint))
        {
            NewEXP -= AF.fomula.Exp(AttributePoint);
            AttributePoint++;
            RealAdd += 1;
            if (AttributePoint >= 999)
            {
                AttributePoint = 999;
                break;
            }
        }
        // The remaining experience is always saved. The point is written only when it went up.
        AF.User.Stuff[StuffID][AtrributeID * 2 + 2] = NewEXP.ToString();
        if (RealAdd > 0)
        {
            AF.User.Stuff[StuffID][AtrributeID * 2 + 1] = AttributePoint.ToString();
            CheckStuffAchievement(AttributePoint);
            if (AttributePoint == 999)
            {
                CheckStuffAchievementAllAttribute(StuffID);
            }
            // The popup comes one second later, after any item popups.
            yield return new WaitForSeconds(1.0f);
            GameObject attributeChange = Instantiate(AF.item.AttributeAdd, Base.transform.position, Quaternion.identity) as GameObject;
            attributeChange.transform.SetParent(AF.UI_s.transform);
            attributeChange.GetComponent<Text>().text = AF.MC.GetString(AtrributeID + 314);
            attributeChange.transform.FindChild("Text").GetComponent<Text>().text = "+" + RealAdd;
        }
    }

    public void SetWorkingAnimate(bool start)
    {
        // Each ItemCode expects its matching animator component on the same object; any other code
        // does nothing.
        if (start)
        {
            switch (ItemCode)
            {
                case 0: GetComponent<FurnaceAnimator>().reset(); break;
                case 1: GetComponent<ForgeAnimator>().reset(); break;
                case 2: GetComponent<CraftTableAnimator>().reset(); break;
                case 3: GetComponent<MagicAnimator>().reset(); break;
                case 4: GetComponent<HayAnimator>().reset(); break;
            }
        }
        else
        {
            switch (ItemCode)
            {
                case 0: GetComponent<FurnaceAnimator>().close(); break;
                case 1: GetComponent<ForgeAnimator>().close(); break;
                case 2: GetComponent<CraftTableAnimator>().close(); break;
                case 3: GetComponent<MagicAnimator>().close(); break;
                case 4: GetComponent<HayAnimator>().close(); break;
            }
        }
    }

    public void SetAdvanture(int AdvID)
    {
        GetComponent<AdvantureControl>().AdvID = AdvID;
        SetWorkingAnimate(true);
    }
    
    public void CheckCraftList() //安全检查，防止出现0在1前头等情况
    {
        // Only an empty head followed by a filled row 1 triggers the shift; gaps further down are
        // left.
        if (int.Parse(AF.User.CraftList[0][ItemCode * 4 + ItemID]) == 0 && int.Parse(AF.User.CraftList[1][ItemCode * 4 + ItemID]) != 0)
        {
            Reorder_CraftList();
        }
    }

    private int GetCraftListNum()
    {
        // Returns one past the highest occupied row from 0 to 9, or 0 for an empty queue. For
        // example, A,0,C gives 3.
        int number = 0;
        for (int i = 0; i <= 9; i++)
        {
            if (AF.User.CraftList[i][ItemCode * 4 + ItemID] != "0")
            {
                number = i + 1;
            }
        }
        return number;
    }

    #region check成就
    private void CheckCraftAchievement()
    {
        AF.ach.SetStatCraft(1);
    }

    private void CheckFailAchievement()
    {
        AF.ach.SetAchfail(1);
    }

    private void CheckGearAchievement(int gearID)
    {
        // Only these eight gear ids unlock achievements.
        switch (gearID)
        {
            case 331: AF.MC.UnlockAchievement(61); break;
            case 516: AF.MC.UnlockAchievement(62); break;
            case 581: AF.MC.UnlockAchievement(63); break;
            case 631: AF.MC.UnlockAchievement(64); break;
            case 332: AF.MC.UnlockAchievement(66); break;
            case 517: AF.MC.UnlockAchievement(67); break;
            case 582: AF.MC.UnlockAchievement(68); break;
            case 632: AF.MC.UnlockAchievement(69); break;
        }
    }

    private void CheckStuffAchievement(int attributeValue)
    {
        // The thresholds add up: reaching 200 requests achievements 4, 5 and 6 again at each
        // level-up.
        if(attributeValue>=50)
        {
            AF.MC.UnlockAchievement(4);
        }
        if (attributeValue >= 100)
        {
            AF.MC.UnlockAchievement(5);
        }
        if (attributeValue >= 200)
        {
            AF.MC.UnlockAchievement(6);
        }
        if (attributeValue >= 500)
        {
            AF.MC.UnlockAchievement(7);
        }
        if (attributeValue >= 999)
        {
            AF.MC.UnlockAchievement(8);
        }
    }

    private void CheckStuffAchievementAllAttribute(int stuffID)
    {
        // Columns 3, 5, 7, 9 and 11 are the attribute points 2a+1 for a from 1 to 5. All of them
        // must equal 999.
        if (int.Parse(AF.User.Stuff[stuffID][3]) == 999 && int.Parse(AF.User.Stuff[stuffID][5]) == 999 && int.Parse(AF.User.Stuff[stuffID][7]) == 999 && int.Parse(AF.User.Stuff[stuffID][9]) == 999 && int.Parse(AF.User.Stuff[stuffID][11]) == 999)
        {
            AF.MC.UnlockAchievement(9);
        }
    }

    #endregion


}
