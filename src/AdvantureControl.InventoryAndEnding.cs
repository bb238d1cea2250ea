/*
 * Rolls loot for enemies, trees, mines and chests, appends it to the run's inventory with a
 * sliding icon, applies a random food condition to the stuff, and finishes an adventure slot on
 * success, failure, pull-out or close. Each drop method builds a list of item IDs and bumps
 * string-encoded counters or flags in AF.User, then passes the list to AdditemIntoInventory, which
 * spawns the icons and posts one message. ShowText writes to the slot's shared info text and then
 * waits 0.8 seconds, so callers that yield on it show their lines in sequence. Success and Failed
 * may start AutoDelay in auto mode, and close destroys what the run spawned and resets the slot's
 * shared UA and CraftControl state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class AdvantureControl : MonoBehaviour {
   
    //=============================================
	private void PutEnemyIntoInventory(int EnemyID){
        List<int> Item_List = new List<int>();
        // The drop rates are copied into a new list so the assist-item bonus below changes only
        // this call's rates and not AF.EnemyDropRate.
        List<int> Rate_List = new List<int>(AF.EnemyDropRate); // from AF
        // Loop is the number of drop rolls. Assist item 746 or 747 raises it to 4 or 5, and 748
        // instead keeps 3 rolls but adds 25 to the two rarer tiers; only one branch applies.
        int Loop = 3;

		//Item
		if( this.assistItem==746)
		{
			Loop = 4;
		}
		else if( this.assistItem==747)
		{
			Loop = 5;
		}
		else if( this.assistItem==748)
		{
			Rate_List[2] +=25;
			Rate_List[1] +=25;
		}
        // All three conditions must hold. When they do, the enemy's "item2" drop is granted once
        // before the normal rolls, so this kill yields one extra item.
        if(AdvID == 29 && AF.User.tutorial == 99 & EnemyID == 77 ){
            Item_List.Add(AF.Sys.ReadInt("enemy","item" +2.ToString(),EnemyID));
            // EnemyAvailable holds "0"/"1" strings. Index 1, 2 and 3 mark that the "item0",
            // "item1" and "item2" drop has been seen.
            if(AF.User.EnemyAvailable[EnemyID][3] == 0.ToString()){
                AF.User.EnemyAvailable[EnemyID][3] =1.ToString();
            }
        }
        for(int k = 0 ; k <Loop ; k ++){
            int roll= Random.Range(0,100);
            // The thresholds are cumulative and both are scaled by Attribute[4]/500+1. For
            // example, with Rate_List[2]=10, Rate_List[1]=30 and a multiplier of 1, a roll of 0–9
            // gives item2, 10–39 gives item1 and 40–99 gives item0. A threshold of 100 or more
            // blocks every lower tier.
            if(roll<Rate_List[2]*(Mystuff.Attribute[4]/500+1)){//item3
                Item_List.Add(AF.Sys.ReadInt("enemy","item" +2.ToString(),EnemyID));
                if(AF.User.EnemyAvailable[EnemyID][3] == 0.ToString()){
                    AF.User.EnemyAvailable[EnemyID][3] =1.ToString();
                }
            }else if(roll<(Rate_List[2]+Rate_List[1])*(Mystuff.Attribute[4]/500+1)){
                Item_List.Add(AF.Sys.ReadInt("enemy","item" +1.ToString(),EnemyID));//item2
                
                if(AF.User.EnemyAvailable[EnemyID][2] == 0.ToString()){
                    AF.User.EnemyAvailable[EnemyID][2] =1.ToString();
                }
            }else {
                Item_List.Add(AF.Sys.ReadInt("enemy","item" +0.ToString(),EnemyID));
                if(AF.User.EnemyAvailable[EnemyID][1] == 0.ToString()){
                    AF.User.EnemyAvailable[EnemyID][1] =1.ToString();
                }
            }
        }
        AdditemIntoInventory(Item_List);//to inv
	}

	/// <summary>
	/// Any item string other than "tree", "mine" or "chest" leaves the list empty.
	/// AdditemIntoInventory then still posts its message, but with only the name prefix.
	/// </summary>
	private void PutTreeMineChestIntoInventory(string item ){//to inv 
		List<int> Item_List = new List<int>();
		int Loop= 3;
		switch(item)
		{
		case "tree":
        // This is a local copy, so the +25 bonus for assist item 742 does not build up across
        // calls.
        List<int> treeRates = new List<int>(AF.TreeDropRate); // from AF
				if( this.assistItem==740)
				{
					Loop = 4;
				}
				else if( this.assistItem==741)
				{
					Loop = 5;
				}
				else if( this.assistItem==742)
				{
					treeRates[1] +=25;
					treeRates[2] +=25;
				}
				//Item
				for(int k = 0 ; k <Loop ; k ++){
					int roll= Random.Range(0,100);
					if(roll<treeRates[2]*(Mystuff.Attribute[4]/500+1)){
						// Tree tiers read their item IDs from AdvantureData columns 12, 11 and 10,
						// rarest first. They count drops in Advanture[AdvID] columns 3, 2 and 1,
						// kept as strings, so each update parses, adds one and writes back.
						Item_List.Add(int.Parse(AdvantureData[12]));
						AF.User.Advanture[this.AdvID][3] = (int.Parse(AF.User.Advanture[this.AdvID][3]) +1).ToString();
					}else if(roll<(treeRates[2]+treeRates[1])*(Mystuff.Attribute[4]/500+1)){
						Item_List.Add(int.Parse(AdvantureData[11]));
						AF.User.Advanture[this.AdvID][2] = (int.Parse(AF.User.Advanture[this.AdvID][2]) +1).ToString();
					}else {
						Item_List.Add(int.Parse(AdvantureData[10]));
						AF.User.Advanture[this.AdvID][1] = (int.Parse(AF.User.Advanture[this.AdvID][1]) +1).ToString();
					}
				}
				break;
		case "mine":
        // Mines follow the same scheme: assist items 737–739, item IDs from data columns 15, 14
        // and 13, and counters in columns 6, 5 and 4.
        List<int> mineRates = new List<int>(AF.MineDropRate); // from AF
				if( this.assistItem==737)
				{
					Loop = 4;
				}
				else if( this.assistItem==738)
				{
					Loop = 5;
				}
				else if( this.assistItem==739)
				{
					mineRates[1] +=25;
					mineRates[2] +=25;
				}

				for(int k = 0 ; k <Loop ; k ++){
					int roll= Random.Range(0,100);
					if(roll<mineRates[2]*(Mystuff.Attribute[4]/500+1)){
						Item_List.Add(int.Parse(AdvantureData[15]));
						AF.User.Advanture[this.AdvID][6] =(int.Parse(AF.User.Advanture[this.AdvID][6]) +1).ToString();
					}else if(roll<(mineRates[2]+mineRates[1])*(Mystuff.Attribute[4]/500+1)){
						Item_List.Add(int.Parse(AdvantureData[14]));
						AF.User.Advanture[this.AdvID][5] =(int.Parse(AF.User.Advanture[this.AdvID][5]) +1).ToString();
					}else {
						Item_List.Add(int.Parse(AdvantureData[13]));
						AF.User.Advanture[this.AdvID][4] =(int.Parse(AF.User.Advanture[this.AdvID][4]) +1).ToString();
					}
				}
				break;
		case "chest":
        // Chests use assist items 743–745. Each tier picks a random slot among several instead of
        // one fixed item.
        List<int> chestRates = new List<int>(AF.ChestDropRate); // from AF

				if( this.assistItem==743)
				{
					Loop = 4;
				}
				else if( this.assistItem==744)
				{
					Loop = 5;
				}
				else if( this.assistItem==745)
				{
					chestRates[1] +=25;
					chestRates[2] +=25;
				}

				for(int k = 0 ; k <Loop ; k ++){
					int roll= Random.Range(0,100);
					if(roll<chestRates[2]*(Mystuff.Attribute[4]/500+1)){
						// The int overload of Random.Range excludes its maximum. So the rare tier
						// picks column 13 or 14, the middle tier 10–12 and the common tier 7–9,
						// giving 2, 3 and 3 possible items.
						int column = Random.Range(13,15);
						// The data column is 9+column, so column 13-14 reads AdvantureData[22..23], column
						// 10-12 reads [19..21] and column 7-9 reads [16..18]. The same column also picks
						// the counter column in AF.User.Advanture.
						Item_List.Add(int.Parse(AdvantureData[9+column]));
						AF.User.Advanture[this.AdvID][column] =(int.Parse(AF.User.Advanture[this.AdvID][column]) +1).ToString(); 
					}else if(roll<(chestRates[2]+chestRates[1])*(Mystuff.Attribute[4]/500+1)){
						int column = Random.Range(10,13);
						Item_List.Add(int.Parse(AdvantureData[9+column]));
						AF.User.Advanture[this.AdvID][column] =(int.Parse(AF.User.Advanture[this.AdvID][column]) +1).ToString(); 
					}else {
						int column = Random.Range(7,10);
						Item_List.Add(int.Parse(AdvantureData[9+column]));
						AF.User.Advanture[this.AdvID][column] =(int.Parse(AF.User.Advanture[this.AdvID][column]) +1).ToString(); 
					}
				}
				break;
		}
		
		AdditemIntoInventory(Item_List);//to inv
	}

    /// <summary>
    /// Runs as a coroutine. The base odds are 5 good to 5 bad (50%). StuffID 2 lowers bad to 2, so
    /// good is 5 in 7, and skill 264 sets bad to 0, so the outcome is always good. Skill 264 wins
    /// because it is checked last. The food name comes from GOs[position], so that object must
    /// still carry a FoodID when this runs.
    /// </summary>
    private IEnumerator PutFoodAffectToStuff(){
        
        int GoodCoditionRate = 5;
        int BadCoditionRate =5 ;
        if(Mystuff.StuffID == 2)
        {
            BadCoditionRate = 2;
        }
        if(Mystuff.skills.Contains(264))
        {
            BadCoditionRate = 0;
        }

        int ConditionRate= Random.Range(0,GoodCoditionRate +BadCoditionRate);
        int ExtraStatu;
        if(ConditionRate <GoodCoditionRate){
            // A good result picks status 12–22. A bad result picks from 0–11.
            ExtraStatu = Random.Range(12,23);
        }else{
            ExtraStatu = Random.Range(0,12);
                // Statuses 1 and 3 are rerolled, so a bad result never applies either of them. The
                // loop ends as soon as any other value comes up.
                while(ExtraStatu==1||ExtraStatu==3){
                    ExtraStatu = Random.Range(0,12);
                }
        }
                
                if(ExtraStatu <12){
                    yield return StartCoroutine(ShowText(AF.Sys.ReadString("Food","name"+AF.Lang[AF.LanguageSetting],GOs[position].GetComponent<FoodID>().ID) + AF.MC.GetString(99)));
                    // Skill 263 blocks every bad status: only message 101 is shown and nothing is
                    // applied.
                    if(Mystuff.skills.Contains(263)){
                        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(101)));
                    }else{
                        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(100)));
                        yield return StartCoroutine(ShowText(Mystuff.Name+AF.MC.GetString(141)+ AF.Sys.ReadString("Status",AF.Language[AF.LanguageSetting],ExtraStatu) + AF.MC.GetString(142)));
                                // Bad statuses last 2–4, because the maximum of 5 is excluded,
                                // except status 7, which is fixed at 10.
                                int Last= Random.Range(2,5);
                                if(ExtraStatu ==7){
                                    Last = 10;
                                }
                                // If PutStatusIntoStuffClass returns false, the status was not
                                // applied and message 107 names it instead.
                                bool statusPut= AF.RS.PutStatusIntoStuffClass(ref Mystuff,ExtraStatu,Last);
                        if(!statusPut){
                            yield return StartCoroutine(ShowText(Mystuff.Name+AF.MC.GetString(107) + AF.Sys.ReadString("Status",AF.Language[AF.LanguageSetting],ExtraStatu)));
                        }
                    }
                }else{
                    yield return StartCoroutine(ShowText(AF.Sys.ReadString("Food","name"+AF.Lang[AF.LanguageSetting],GOs[position].GetComponent<FoodID>().ID) + AF.MC.GetString(103)));
                    yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(104)));
                    yield return StartCoroutine(ShowText(Mystuff.Name+AF.MC.GetString(141)+ AF.Sys.ReadString("Status",AF.Language[AF.LanguageSetting],ExtraStatu) + AF.MC.GetString(142)));
                    // A good status also lasts 2–4, with no special case.
                    bool statusPut =AF.RS.PutStatusIntoStuffClass(ref Mystuff,ExtraStatu,UnityEngine.Random.Range(2,5));
                    if(!statusPut){
                        yield return StartCoroutine(ShowText(Mystuff.Name+AF.MC.GetString(107) + AF.Sys.ReadString("Status",AF.Language[AF.LanguageSetting],ExtraStatu)));
                    }
                }
    }

    /// <summary>
    /// Each ID is added to Inventory, and a sprite icon is laid out left to right at 16 units per
    /// existing item. For example, with 2 items already held, the new icon sits 32 units right of
    /// ItemLocator. It spawns 100 units further right and lerps left onto that spot.
    /// </summary>
    private void AdditemIntoInventory(List<int> iID){
        string message = Mystuff.Name+AF.MC.GetString(141);
        foreach(int gearID in iID){
            // The count is read before the Add, so the first item gets offset 0.
            int a  = Inventory.Count ;
            Inventory.Add(gearID);

            GameObject Item = Instantiate(Item_prefab,UA.ItemLocator[this.itemID].transform.position +new Vector3((float)16*a,0,0) +new Vector3(100,0,0),Quaternion.identity) ;
            Item.transform.parent = UA.AdvantureBase[this.itemID].transform;
            Item.GetComponent<SpriteRenderer>().sprite = AF.item.GearList[gearID];
            Vector3 startPosition = Item.transform.localPosition;
            Item.GetComponent<Self_localLerp>().act(startPosition,startPosition-new Vector3(100,0,0),1);
            ItemDisplay.Add(Item);
            // The gear name column is 1+LanguageSetting. All names are joined into a single
            // message, so one ShowText covers the whole drop.
            message = message +AF.Sys.Gear[gearID][1+AF.LanguageSetting] +" " ;
        }
        StartCoroutine(ShowText(message));
    }

    /// <summary>
    /// Resets the encounter weights to their defaults: 10 each for enemy, mine and tree, 2 for food
    /// and 1 each for chest and mimic.
    /// </summary>
    private void RestoreRates(){
        enemyrate = 10;
        minerate = 10;
        treerate = 10;
        chestrate = 1;
        mimicorate = 1;
        foodrate =2;
    }

    /// <summary>
    /// Sets the text at once and only the wait is deferred. Callers that start this without
    /// yielding overwrite the text right away, and the last one wins.
    /// </summary>
    private IEnumerator ShowText(string text){
        UA.Info[this.itemID].text = text ; 
        yield return new WaitForSeconds(0.8f);
    }

    private void CreateStuffStatusPrefab(){
        // The local position is set again after parenting, so the 40-unit lift is relative to the
        // stuff rather than to world space.
        this.MyStuffStatus = Instantiate(AF.item.Status_prefab,Stuff.transform.position+new Vector3(0,40,0),Quaternion.identity);
        this.MyStuffStatus.transform.parent = this.Stuff.transform;
        this.MyStuffStatus.transform.localPosition = new Vector3(0,40,0);
        this.MyStuffStatus.GetComponent<Self_showstatus>().Act(this.Mystuff);
    }

    private void CreateEnemyStatusPrefab(StuffClass SC , GameObject Parent){
        // Same layout as CreateStuffStatusPrefab, but for any StuffClass and parent.
        GameObject Prefab = Instantiate(AF.item.Status_prefab,Parent.transform.position+new Vector3(0,40,0),Quaternion.identity);
        Prefab.transform.parent = Parent.transform;
        Prefab.transform.localPosition = new Vector3(0,40,0);
        Prefab.GetComponent<Self_showstatus>().Act(SC);
    }

    private IEnumerator PullOut(){
        // Counts the pull-out toward its achievement before the retreat animation starts.
        CheckPulloutAchievement();
        this.CA.Animate_start(1,"left");
        UA.HPbar0[this.itemID].transform.parent.gameObject.SetActive(false);
        stuff_move = 0;
        // movebackstuff stays true for the 0.8-second message plus one more second. Then all
        // movement flags clear and the slot accepts actions again.
        this.movebackstuff = true;   
        yield return StartCoroutine(ShowText(this.Mystuff.Name+AF.MC.GetString(175)));
        yield return new  WaitForSeconds(1);
        this.movebackstuff = false;
        this.moveStuff = false;
        this.moveOthers = false;
        UA.actAvailable[this.itemID] = true; 
    }

    public void close(){
        UA.WinsLight[this.itemID].SetActive(false);
        UA.LoseLight[this.itemID].SetActive(false);
        // Column 0 of Advanture[AdvID] counts finished runs and is raised on every close.
        AF.User.Advanture[this.AdvID][0] = (int.Parse(AF.User.Advanture[this.AdvID][0]) +1).ToString();
        foreach(GameObject a in Prefabs){
            Destroy(a);
        }
        Destroy(this.MyStuffStatus);
        Destroy(this.Partical);


        foreach(GameObject a in GOs){
            Destroy(a);
        }
        this.moveOthers = false;
        this.moveStuff = false;
        foreach(GameObject a in ItemDisplay){
            Destroy(a);
        }
        UA.HPbar0[this.itemID].transform.parent.gameObject.SetActive(false);
        UA.HPbar1[this.itemID].transform.parent.gameObject.SetActive(false);
        // This stops any of this component's coroutines still pending, such as ShowText waits or
        // AutoDelay, before the slot is reset.
        StopAllCoroutines();
        UA.BGsLocator[this.itemID].transform.position = BGposition+UA.AdvantureBase[this.itemID].transform.position;
        foreach(GameObject a in BGs){
            // A BG without BGself_change makes GetComponent return null. The resulting exception
            // is swallowed so that the object is still destroyed.
            try{
                a.GetComponent<BGself_change>().Close();
            }catch{
            }
            Destroy(a);
        }
        this.GetComponent<CraftControl>().craft_rate = 0;
        UA.boss[this.itemID] = 0;
        AF.AC.ResetAdvantureAudio();
        this.GetComponent<CraftControl>().bar.SetActive(false);
        this.GetComponent<CraftControl>().bar1.SetActive(false);
        this.GetComponent<CraftControl>().AdvSuccess.SetActive(false);
        this.GetComponent<CraftControl>().AdvFailed.SetActive(false);

        // Column 11 of the shop item tied to this CraftControl is reset to "0" when a run closes.
        if(AF.User.ShopItem[this.GetComponent<CraftControl>().ItemID][11] != 0.ToString()){
            AF.User.ShopItem[this.GetComponent<CraftControl>().ItemID][11] = 0.ToString();
        }
    }

    /// <summary>
    /// Marks the slot won, shows the success text and banner, sets craft_rate to 1 and re-enables
    /// the action button with label 118.
    /// </summary>
    public void Success(){
        
        UA.WinsLight[this.itemID].SetActive(true);
        StartCoroutine(ShowText(AF.MC.GetString(116)));
        this.CA.Animate_start(1,"laugh");
		UA.Mission_text[itemID].gameObject.SetActive (true);
		UA.Mission_text[this.itemID].text = AF.MC.GetString(116);
		UA.Mission_text[this.itemID].GetComponent<Outline> ().effectColor = Color.green;
		UA.Mission_text[this.itemID].GetComponent<MissionFianal>().Reset();
		UA.Button_text[this.itemID].text = AF.MC.GetString(118);
		UA.actAvailable[this.itemID] = true;
		this.GetComponent<CraftControl> ().craft_rate = 1;
		AF.MC.RenewInfoColor(this.Mystuff.PlainName +AF.MC.GetString(273),Color.red);
		this.GetComponent<CraftControl>().bar.SetActive(false);
		this.GetComponent<CraftControl>().bar1.SetActive(false);
        this.GetComponent<CraftControl>().AdvSuccess.SetActive(true);

        // Auto mode continues only if this slot's auto code matches this adventure. AutoDelay then
        // flags AutoEnd after 3 seconds.
        if(AF.MC.AdvantureAuto ==true && UA.AutoCode[this.itemID] == this.AdvID){
            StartCoroutine(AutoDelay());
        }

    }

    public void Failed(){
        
        UA.LoseLight[this.itemID].SetActive(true);
        Stuff.GetComponent<SpriteOutline>().enabled =false;
        StartCoroutine(ShowText(AF.MC.GetString(117)));
        // Skill 266 grants 10 JP on failure. Its message overwrites message 117 in the info text
        // immediately.
        if(Mystuff.skills.Contains(266)){
         JP += 10;
            StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(120)));
        }
        this.CA.Animate_start(1,"bad");
        UA.Mission_text[this.itemID].gameObject.SetActive (true);
        UA.Mission_text[this.itemID].text = AF.MC.GetString(117);
		UA.Mission_text[this.itemID].GetComponent<Outline> ().effectColor = Color.red;
		UA.Mission_text[this.itemID].GetComponent<MissionFianal>().Reset();
		UA.Button_text[this.itemID].text = AF.MC.GetString(119);
        // Both ShowText texts are already set, so stopping coroutines here only cancels their
        // waits and any other pending routines. AutoDelay is started after this line, so it
        // survives.
        StopAllCoroutines();
        UA.win[this.itemID] = false ;
        UA.actAvailable[this.itemID] = true;
        this.GetComponent<CraftControl>().craft_rate = 1;
		AF.MC.RenewInfoColor(this.Mystuff.PlainName+AF.MC.GetString(272),Color.red);
		this.GetComponent<CraftControl>().bar.SetActive(false);
		this.GetComponent<CraftControl>().bar1.SetActive(false);
        this.GetComponent<CraftControl>().AdvFailed.SetActive(true);
        if(AF.MC.AdvantureAuto ==true && UA.AutoCode[this.itemID] == this.AdvID){
            StartCoroutine(AutoDelay());
        }
    }

	public void SetAllbarsFalse(){
		this.GetComponent<CraftControl>().bar.SetActive(false);
		this.GetComponent<CraftControl>().bar1.SetActive(false);
		this.GetComponent<CraftControl>().AdvFailed.SetActive(false);
        this.GetComponent<CraftControl>().AdvSuccess.SetActive(false);
	}

    private void CheckEnemyAchievement(int EnemyID){
        // IDs 101–199 except 178 are folded down by 100 so that variants share an achievement. For
        // example, 107 becomes 7 and unlocks achievement 10. 178 stays distinct and unlocks 29,
        // and IDs 200 and above are used as they are, such as 214 unlocking 123.
        if(EnemyID >100 && EnemyID !=178 &&EnemyID <200){EnemyID-=100;}
        // IDs that no case lists unlock nothing.
        switch (EnemyID){
                case 7:{AF.MC.UnlockAchievement(10);break;}
                case 8:{AF.MC.UnlockAchievement(11);break;}
                case 18:{AF.MC.UnlockAchievement(12);break;}
                case 25:{AF.MC.UnlockAchievement(13);break;}
                case 32:{AF.MC.UnlockAchievement(14);break;}
                case 39:{AF.MC.UnlockAchievement(15);break;}
                case 52:{AF.MC.UnlockAchievement(16);break;}
                case 65:{AF.MC.UnlockAchievement(17);break;}
                
                case 21:{AF.MC.UnlockAchievement(18);break;}
                case 28:{AF.MC.UnlockAchievement(19);break;}
                case 35:{AF.MC.UnlockAchievement(20);break;}
                case 42:{AF.MC.UnlockAchievement(21);break;}
                case 59:{AF.MC.UnlockAchievement(22);break;}
                case 71:{AF.MC.UnlockAchievement(23);break;}
                case 73:{AF.MC.UnlockAchievement(24);break;}
                case 72:{AF.MC.UnlockAchievement(25);break;}
                case 60:{AF.MC.UnlockAchievement(26);break;}
                
                case 77:{AF.MC.UnlockAchievement(27);break;}

                case 78:{AF.MC.UnlockAchievement(28);break;}
                case 178:{AF.MC.UnlockAchievement(29);break;}
                case 214:{AF.MC.UnlockAchievement(123);break;}
                case 221:{AF.MC.UnlockAchievement(124);break;}
                case 228:{AF.MC.UnlockAchievement(125);break;}
                case 235:{AF.MC.UnlockAchievement(126);break;}
                case 242:{AF.MC.UnlockAchievement(127);break;}
                case 259:{AF.MC.UnlockAchievement(128);break;}
                case 272:{AF.MC.UnlockAchievement(129);break;}
                case 277:{AF.MC.UnlockAchievement(130);break;}
                }
    }

    private void CheckPulloutAchievement(){
        AF.ach.setPullout(1);
    }

    private void CheckAdvAchievement(){
        AF.ach.SetachAdv(1);
    }

    /// <summary>
    /// Posts AutoEnd for this slot after a 3-second pause so the result stays visible before the
    /// auto run moves on. Calling close before then cancels it through StopAllCoroutines.
    /// </summary>
    private IEnumerator AutoDelay(){
        yield return new WaitForSeconds(3);
        AF.UI_s.Adv_UI.GetComponent<UI_advanture>().AutoEnd[this.itemID] = true;
    }
}
