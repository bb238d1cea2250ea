/*
 * Shows the result of an adventure run for one worker and writes it into the saved data.
 * ResetAdvantureResult must be called first: it adds gear-derived points to six attribute
 * experience bars, raises attribute levels, saves them in AF.User.Stuff, grants loot on a win or a
 * random share of it on a loss, adds skill points, and unlocks the next adventure after some boss
 * stages. Update then animates the bars from the Rolls and ExpValue that call leaves behind. close
 * and RestartMission dismiss the panel, and TriggerEvent, set by DisplayInventory, sends both to
 * the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Linq;

public class AdvantureResult : MonoBehaviour {

	public SpriteRenderer StuffPhoto;
	public Text StuffName;
	public List<Text> Attribute;
	public List<Image> AttributeExp;
	public List<Text> AttributeAdd;
	public GameObject itemPrefab;

	/// <summary>
	/// Gates Update; it is false while ResetAdvantureResult rebuilds state and set true at its end,
	/// so the animation starts only once Rolls and ExpValue are final.
	/// </summary>
	private bool increase=false;
	private int ItemID;
	/// <summary>
	/// Target fill (0..1) of each attribute bar after all level-ups; Update stops there once that
	/// bar's Rolls count reaches zero.
	/// </summary>
	private List<float> ExpValue = new List<float> ( new float[6] );
	public List<GameObject> Advantures;
	public List<Image> LevelUps;
	public Text ItemResult;
	/// <summary>
	/// Rolls holds how many level-ups each attribute still has to animate; Adds counts those
	/// already shown, for the "+n" label.
	/// </summary>
	private List<int> Rolls = new List<int>(new int[6]);
	private List<int> Adds = new List<int>(new int[6]);
	/// <summary>
	/// Icons created by DisplayInventory; the next reset destroys them so icons from an earlier run
	/// do not pile up.
	/// </summary>
	private List<GameObject> items;
	/// <summary>
	/// Set by DisplayInventory when item 112 appears while AF.User.tutorial is 99; it makes close
	/// and RestartMission go to the shop instead.
	/// </summary>
	private bool TriggerEvent=false;

	private int StuffID;

	private AdvantureControl ac;

	void Update () {
		if (!increase) {
			return;		
		}
		// A bar with pending level-ups fills at 0.8 per second, wraps to 0 and raises the shown
		// attribute by one per wrap; with Rolls at 0 it fills at 0.5 per second up to ExpValue and
		// clamps there. Example: Rolls 2 and ExpValue 0.3 give two full sweeps, then a partial
		// fill to 0.3.
		for (int i = 0; i < 6; i++) {	
			if (Rolls [i] == 0) {
				if (AttributeExp [i].fillAmount < ExpValue [i]) {
					AttributeExp [i].fillAmount += 0.5f * Time.deltaTime;
				} else if (AttributeExp [i].fillAmount >= ExpValue [i]) {
					AttributeExp [i].fillAmount = ExpValue [i];
				}
			} else if (Rolls [i] > 0) {
				AttributeExp [i].fillAmount += 0.8f * Time.deltaTime;
				if (AttributeExp [i].fillAmount >= 1) {
					AttributeExp [i].fillAmount = 0;
					Rolls [i]--;
					Adds [i]++;
					Attribute [i].color = Color.green;
					// Increments the label text itself, so the count starts from the pre-run value
					// written by ResetAdvantureResult and ends at the new level.
					Attribute [i].text = (int.Parse (Attribute [i].text) + 1).ToString ();
					AttributeAdd [i].gameObject.SetActive (true);
					AttributeAdd [i].text = "+" + Adds [i].ToString ();
					AttributeAdd [i].color = Color.green;
					LevelUps [i].gameObject.SetActive (true);
				}
			}
		}

	}

	/// <summary>
	/// Inventory is the loot list and is trimmed in place on a loss; JP is the run's point award,
	/// fed both to gear-derived attribute experience and to every skill. AC must carry a
	/// CraftControl, which the loss handling and cleanup read.
	/// </summary>
	public void ResetAdvantureResult(int stuffID,List<int> Inventory,int JP,int itemID, bool win, AdvantureControl AC){
		ac = AC;
		StuffID = stuffID;
		if (items != null) {
			foreach (GameObject g in items) {
				Destroy (g);
			}	
		}
		items=new List<GameObject>();
		//clean the resultInventory and lvlups
		foreach(Image g in LevelUps){
			g.gameObject.SetActive(false);
		}
		foreach(Text g in AttributeAdd){
			g.gameObject.SetActive(false);
		}
		increase = false;
		ItemID = itemID;
		//display results UI
		StuffPhoto.sprite = AF.item.Character [stuffID];
		List<string> StuffData = AF.User.Stuff [StuffID];
		StuffName.text = StuffData [0];
		int i;
		//calculate item JP
		List<int> ItemJP = new List<int>(new int[6]);
		Rolls = new List<int>(new int[6]);
		Adds = new List<int> (new int[6]);
		// Each of the worker's five equipped slots at Onuse[5*stuffID+i] adds fomula.JP(JP, gear
		// level) to the attribute named by the gear's column 12, so two gears of one type stack;
		// empty slots add nothing.
		for (i = 0; i < 5; i++) {
			if (AF.User.Onuse [5 * stuffID + i] != null) {
				int GearID = int.Parse (AF.User.Onuse [5 * stuffID + i] [0]);
				int gearType = int.Parse (AF.Sys.Gear [GearID] [12]);
				int level = int.Parse (AF.Sys.Gear [GearID] [11]);
				ItemJP [gearType] += AF.fomula.JP (JP, level);
			}
		}
		for (i = 0; i < 6; i++) {
			// StuffData keeps attribute i at index 1+2i and its experience at 2+2i; attribute 2
			// sits at 5, its experience at 6.
			int attributeValue = int.Parse (StuffData [1 + 2 * i]);
			int ExpNow = int.Parse (StuffData [2 + 2 * i]);
			int totalJP = ItemJP [i];
			// Workers 4, 6 and 8 get 10%, rounded half up, on attributes 0, 1 and 2 respectively:
			// 15 points become (int)(16.5+0.5) = 17.
			if (stuffID == 4 && i == 0) {
				totalJP = (int)(totalJP * 1.1f + 0.5f);
			}else if (stuffID==6&&i==1) {
				totalJP = (int)(totalJP * 1.1f + 0.5f);
			}else if (stuffID==8&&i==2) {
				totalJP = (int)(totalJP * 1.1f + 0.5f);
			}
			int Value = totalJP + ExpNow;
			//display results UI
			Rolls [i] = 0;
			ExpValue [i] = 0;
			Attribute [i].color = Color.white;
			Attribute [i].text = attributeValue.ToString ();

			// Skill 356 freezes attribute 0 and skills 351..355 freeze attributes 1..5, leaving
			// their bars empty and their saved values untouched.
			List<int> stuffSkills = AF.StuffDB.StuffSkills (stuffID);
			if (i == 0) {
				// Attribute 0 caps at 9999 and uses HPEXP thresholds; the other five cap at 999
				// and use fomula.Exp.
				if (attributeValue >= 9999) {

					AttributeExp [i].fillAmount = 0;

				} else if (stuffSkills.Contains (356)) {
					AttributeExp [i].fillAmount = 0;
				} else {
					AttributeExp [i].fillAmount = (float)ExpNow / (float)AF.fomula.HPEXP (attributeValue);
					// Spends Value one threshold at a time and counts each level in Rolls for the
					// animation; reaching the cap zeroes Value, which ends the loop. Example with
					// a constant threshold of 100: ExpNow 30 plus totalJP 190 gives 220, two
					// level-ups and 20 left.
					while (Value >= AF.fomula.HPEXP (attributeValue)) {
						Value -= AF.fomula.HPEXP (attributeValue);
						attributeValue++;
						if (attributeValue >= 9999) {
							attributeValue = 9999;
							Value = 0;
						}
						Rolls [i]++;
					}
					// Only this branch writes back to AF.User.Stuff, so capped or frozen
					// attributes keep their old experience and gain nothing from this run.
					AF.User.Stuff [stuffID] [1 + i * 2] = attributeValue.ToString ();
					AF.User.Stuff [stuffID] [2 + i * 2] = Value.ToString ();
					ExpValue [i] = (float)Value / (float)AF.fomula.HPEXP (attributeValue);
				}
			}else{
				if (attributeValue >= 999) {

					// The check reads saved values, which at this point hold this run's results
					// only for attributes handled earlier in the loop.
					CheckStuffAchievementAllAttribute (stuffID);

					AttributeExp [i].fillAmount = 0;
				} else if (stuffSkills.Contains (351)&&i==1 || stuffSkills.Contains (352)&&i==2 || stuffSkills.Contains (353)&&i==3 || stuffSkills.Contains (354)&&i==4 || stuffSkills.Contains (355)&&i==5) {
					AttributeExp [i].fillAmount = 0;
				} else {
					AttributeExp [i].fillAmount = (float)ExpNow / (float)AF.fomula.Exp (attributeValue);
					while (Value >= AF.fomula.Exp (attributeValue)) {
						Value -= AF.fomula.Exp (attributeValue);
						attributeValue++;
						if (attributeValue >= 999) {
							attributeValue = 999;
							Value = 0;
						}
						Rolls [i]++;
					}

					// Gets only this attribute's new level; the thresholds are checked one by one,
					// so one high attribute unlocks every lower tier.
					CheckStuffAchievement (attributeValue);

					AF.User.Stuff [stuffID] [1 + i * 2] = attributeValue.ToString ();
					AF.User.Stuff [stuffID] [2 + i * 2] = Value.ToString ();
					ExpValue [i] = (float)Value / (float)AF.fomula.Exp (attributeValue);
				}
			}
		}
		//拿材料
		TriggerEvent = false;
		if (win) {
			DisplayInventory (Inventory);
		}else{
			ItemResult.text = AF.MC.GetString (187);
			CraftControl cc = AC.GetComponent<CraftControl> ();
			// On a loss, the item's stored level minus one sets how much loot survives: 25% for
			// level 1 (silver), 50% for 2 (gold), plus 25% for worker 54.
			int matLevel = int.Parse (AF.User.ShopItem [cc.ItemID] [cc.ItemCode])-1;
			int percentage = 0;
			if (StuffID == 54) {
				percentage += 25;
			}
			if (matLevel == 2) {
				percentage += 50;
			} else if (matLevel == 1) {
				percentage += 25;
			}

			if (percentage != 0) {
				// Walks backwards so RemoveAt does not shift unvisited entries; a roll of 0..99
				// keeps an item when roll <= percentage, so 25 keeps 26 of 100.
				for(int i2=Inventory.Count-1;i2>=0;i2--){
					int roll = Random.Range (0, 100);
					if (roll >percentage ) {
						Inventory.RemoveAt (i2);
					}
				}
				if(Inventory!=null){
					DisplayInventory (Inventory);
				}
			}
		}
		//stuff skill JP
		List<int> Skills = new List<int> ();
		Skills = AF.StuffDB.StuffSkills (stuffID);
		// Stays null until the first skill completes, so the popup appears only when something was
		// learned, and newlines fall only between entries.
		string learnedText=null;
		// Skills already at 999 are skipped; the rest get the full JP, and reaching the Skill
		// table's exp stores 999 and adds a line to one combined popup. Example: 80 stored plus JP
		// 30 against a max of 100 stores 999.
		foreach (int skillID in Skills) {
			if (skillID != 999 && int.Parse (AF.User.StuffSkill [skillID] [stuffID]) != 999) {
				int skillJP = int.Parse (AF.User.StuffSkill [skillID] [stuffID]);
				int skillJPmax = AF.Sys.ReadInt ("Skill", "exp", skillID);
				skillJP += JP;
				if (skillJP >= skillJPmax) {
					CheckSkillAchievement (skillID);
					if (learnedText != null) {
						learnedText += "\n";
					}
					learnedText += AF.User.Stuff [stuffID] [0];
					learnedText += AF.MC.GetString (76);
					learnedText += AF.Sys.ReadString ("Skill", "name" + AF.Lang [AF.LanguageSetting], skillID) + "!";
					AF.User.StuffSkill [skillID] [stuffID] = 999.ToString ();
				} else {
					AF.User.StuffSkill [skillID] [stuffID] = skillJP.ToString ();
				}
			}
		}
		if (learnedText != null) {
			AF.MC.ShowOverallUI(AF.MC.GetString(77), learnedText, AF.MC.GetString(18));
		}
		// Set only after every data write, so Update animates the final Rolls and ExpValue.
		increase = true;

		// Ends the crafting state of the run that produced this result and destroys its status
		// display.
		AC.GetComponent<CraftControl> ().SetWorkingAnimate (false);
		AC.GetComponent<CraftControl> ().crafting = false;
		ac.SetAllbarsFalse ();
		Destroy (ac.MyStuffStatus);

		// For adventures 32 to 38, if this worker has a positive count against the stage's boss0
		// enemy and the next adventure is still locked, that adventure is unlocked and announced.
		if (ac.AdvID >= 32 && ac.AdvID <= 38) {
			int BossId = AF.Sys.ReadInt ("Advanture", "boss0", ac.AdvID);
			if (AF.User.StuffEnemy [BossId] != null) {
				if (int.Parse (AF.User.StuffEnemy [BossId] [StuffID]) > 0) {
					if (AF.User.Advanture [ac.AdvID + 1] == null) { 
						AF.MC.UnlockAdvanture (ac.AdvID + 1);
						string tips = "<color=#00ff00ff>[" + AF.MC.GetString (350) + "]</color>";
						string message = AF.MC.GetString (182) + "<color=#00ff00ff>" + AF.Sys.ReadString ("Advanture", "name" + AF.Lang [AF.LanguageSetting], ac.AdvID + 1) + "</color>" + tips;
						AF.MC.ShowOverallUI (AF.MC.GetString (179), message, AF.MC.GetString (74));
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the adventure view at ItemID and closes the controller; with TriggerEvent set it also
	/// moves to the shop and fires event 10 before hiding the panel.
	/// </summary>
	public void close(){
		Advantures [ItemID].SetActive (false);
		ac.GetComponent<AdvantureControl> ().close ();
		AF.MC.RenewInfo (AF.User.Stuff [StuffID] [0] + AF.MC.GetString (274));
		if (TriggerEvent) {
			//go to shop
			AF.UI_s.GotoShop();
			AF.EC.Act (10);
		}
		gameObject.SetActive (false);
	}

	public void RestartMission(){
		CraftControl cc = ac.GetComponent<CraftControl> ();
		// A restart pays the material cost again and refuses when money falls short, leaving
		// the panel open and the run not yet closed.
		int cost = AF.fomula.CostCalculate (cc.StuffID, 0);
		// The money check is skipped when TriggerEvent is set, because that path goes to the shop
		// without charging.
		if (!TriggerEvent && AF.MC.getmoney () < cost) {
			AF.MC.ShowOverallUI (AF.MC.GetString(45), AF.MC.GetString(174), AF.MC.GetString(18));
			return;
		}
		Advantures [ItemID].SetActive (false);
		ac.GetComponent<AdvantureControl> ().close ();
		AF.MC.RenewInfo (AF.User.Stuff [StuffID] [0] + AF.MC.GetString (274));
		if (TriggerEvent) {
			//go to shop
			AF.UI_s.GotoShop();
			AF.EC.Act (10);
			gameObject.SetActive (false);
		} else {
			AF.MC.setmoney (AF.MC.getmoney () - cost);
			// When column 11 holds "0" and column 12 names a material the player owns, one unit is
			// used and its ID written into column 11; otherwise the restart goes on without it.
			if (AF.User.ShopItem [ItemID] [11] == 0.ToString ()) {
				if (AF.User.ShopItem [ItemID] [12] != 0.ToString ()) {
					int materialID = int.Parse (AF.User.ShopItem [ItemID] [12]);
					if (AF.User.Material [materialID] > 0) {
						AF.User.Material [materialID]--;
						AF.User.ShopItem [ItemID] [11] = materialID.ToString ();
					}
				}
			}

			// Starts the same adventure again through the CraftControl.
			cc.SetAdvanture (ac.AdvID);
			gameObject.SetActive (false);
		}
	}

    /// <summary>
    /// Adds each loot ID to AF.User.Material and lays out its icon in rows of twelve, 26 units
    /// apart, starting at (-145, -50). Item 112 gets no icon: it sets TriggerEvent when tutorial is
    /// 99 and otherwise counts toward a money reward.
    /// </summary>
    public void DisplayInventory(List<int>Inventory)
    {
        ItemResult.text = AF.MC.GetString(73);
        int count = 0;
        int line = 0;
		int cardCount = 0;
        for (int i = 0; i < Inventory.Count; i++)
        {
			if (Inventory [i] == 112) {
				if (AF.User.tutorial == 99) {
					TriggerEvent = true;
					continue;
				} else {
					cardCount++;
				}	
				continue;
			}
            GameObject itemIcon = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
            items.Add(itemIcon);
            itemIcon.GetComponent<ItemResultShowName>().itemID = Inventory[i];

            itemIcon.transform.SetParent(ItemResult.gameObject.transform);
            itemIcon.transform.position = new Vector3(-145f + 26f * count, -50f - 26f * line, 0);
            itemIcon.transform.FindChild("Image").GetComponent<Image>().sprite = AF.item.GearList[Inventory[i]];
            AF.User.Material[Inventory[i]]++;
            count++;
            // count runs 0..11, so the thirteenth icon starts a new line.
            if (count > 11)
            {
                count = 0;
                line++;
            }
        }
		if (cardCount > 0) {
			// The int Random.Range excludes its upper bound, giving one roll of 10000..99999 that
			// is multiplied by the card count, so three cards pay three times the same roll.
			int moneyAdd = UnityEngine.Random.Range (10000, 100000)*cardCount;
			AF.MC.setmoney (AF.MC.getmoney () + moneyAdd);
			AF.MC.ShowOverallUI (AF.MC.GetString (97), AF.MC.GetString (98) + moneyAdd.ToString () + "G", AF.MC.GetString (74));
		}
        // When CraftList slot 10 is filled, every CraftItem-tagged object that is not crafting is
        // started again.
        if (AF.User.CraftList[10] != null)
        {
            GameObject[] GearCraftList = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (GameObject g in GearCraftList)
            {
                if (!g.GetComponent<CraftControl>().crafting)
                {
                    g.GetComponent<CraftControl>().StartWorking();
                }
            }
        }
    }

	/// <summary>
	/// Unlocks achievements 4..8 at 50, 100, 200, 500 and 999; a value of 120 unlocks 4 and 5.
	/// </summary>
	private void CheckStuffAchievement(int attributeValue){
		if (attributeValue >= 50) {
			AF.MC.UnlockAchievement (4);
		}
		if (attributeValue >= 100) {
			AF.MC.UnlockAchievement (5);
		}
		if (attributeValue >= 200) {
			AF.MC.UnlockAchievement (6);
		}
		if (attributeValue >= 500) {
			AF.MC.UnlockAchievement (7);
		}
		if (attributeValue >= 999) {
			AF.MC.UnlockAchievement (8);
		}
	}

	/// <summary>
	/// Checks attributes 1..5 (indices 3, 5, 7, 9, 11) for 999; attribute 0 does not take part.
	/// </summary>
	private void CheckStuffAchievementAllAttribute(int stuffID){
		if (int.Parse (AF.User.Stuff [stuffID] [3]) == 999 && int.Parse (AF.User.Stuff [stuffID] [5]) == 999 && int.Parse (AF.User.Stuff [stuffID] [7]) == 999 && int.Parse (AF.User.Stuff [stuffID] [9]) == 999 && int.Parse (AF.User.Stuff [stuffID] [11]) == 999) {
			AF.MC.UnlockAchievement (9);
		}
	}

	/// <summary>
	/// Maps certain completed skill IDs to achievements 50..60; any other skill unlocks nothing.
	/// </summary>
	private void CheckSkillAchievement(int SkillID){
		switch (SkillID) {
		case 206:
			AF.MC.UnlockAchievement (50);
			break;
		case 201:
			AF.MC.UnlockAchievement (51);
			break;
		case 107:
			AF.MC.UnlockAchievement (52);
			break;
		case 204:
			AF.MC.UnlockAchievement (53);
			break;
		case 202:
			AF.MC.UnlockAchievement (54);
			break;
		case 203:
			AF.MC.UnlockAchievement (55);
			break;
		case 123:
			AF.MC.UnlockAchievement (56);
			break;
		case 431:
			AF.MC.UnlockAchievement (57);
			break;
		case 269:
			AF.MC.UnlockAchievement (58);
			break;
		case 298:
			AF.MC.UnlockAchievement (59);
			break;
		case 293:
			AF.MC.UnlockAchievement (60);
			break;
		}
	}
}
