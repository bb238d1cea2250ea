/*
 * Settles finished adventures for four slots. Each frame, Update handles at most one finished
 * slot. A manual slot, flagged by CallAdvantureResult plus actAvailable, gets the result panel; in
 * auto mode a slot is settled directly through ResetAdvantureResult. ResetAdvantureResult turns
 * the run's JP into attribute levels and skill progress, and grants or partly keeps the loot. It
 * then unloads the worker and may unlock the next adventure. If money allows, it pays the cost and
 * starts the same adventure again. OnEnable sizes the four row images for the screen shape and
 * starts a repeating hint loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


using Mono.Data.Sqlite;
using System.Data;


public class UI_advanture : MonoBehaviour {
	
	public List<AdvantureControl> ACs;
	public List<GameObject> AdvantureBase;
	public List<GameObject> Advanture;
	public List<Text> Info;
	public List<Text> Button_text;
	public List<Text> Mission_text;
	public List<GameObject> HPbar0;
	public List<GameObject> HPbar1;
	public List<GameObject> ItemLocator;
	public List<GameObject> BGsLocator;
	public List<GameObject> Images0,Images1;
	public Text Hint;
	
	public List<GameObject> WinsLight,LoseLight;

	/// <summary>
	/// Per-slot flags indexed 0 to 3, like ACs and Button_text. A result is shown only when act and
	/// actAvailable are both true, and Update clears both afterwards.
	/// </summary>
	public bool[] act = new bool[4];
	public bool[] actAvailable = new bool[4];
	public bool[] win = new bool[4];
	public int[] boss = new int[4];

	public int[] AutoAdv = new int[4];
	/// <summary>
	/// AutoEnd marks a slot finished while auto mode is on; Update then settles it without opening
	/// the result panel.
	/// </summary>
	public bool[] AutoEnd = new bool[4];
	public int[] AutoCode = new int[4];

	void Update(){
		// While the result panel is open no slot is processed, so other finished slots wait until
		// it closes.
		if (AF.UI_s.Advanture_result.activeSelf) {
			return;
		}

		for (int j=0;j<4;j++){
			if (act[j] && actAvailable[j]){
				AF.UI_s.Advanture_result.SetActive(true);
				AF.UI_s.Advanture_result.GetComponent<AdvantureResult>().ResetAdvantureResult(ACs[j].stuffID,ACs[j].Inventory,ACs[j].JP,j,win[j],ACs[j]);	
				Button_text[j].GetComponentInParent<Button>().interactable = true;
				act[j] = false;
				actAvailable[j] = false;
				AutoCode[j] = -1;
				// Only one slot is handled per frame; the rest are picked up on later frames.
				break;
			}
			else if (AF.MC.AdvantureAuto && AutoEnd[j]){
				AutoEnd[j] = false;
				Button_text[j].GetComponentInParent<Button>().interactable = true;
				act[j] = false;
				actAvailable[j] = false;

				// The auto path runs this class's own ResetAdvantureResult rather than the
				// panel's.
				ResetAdvantureResult(ACs[j].stuffID,ACs[j].Inventory,ACs[j].JP,j,win[j],ACs[j]);
				break;
			}
		}
	}

	/// <summary>
	/// Locks the slot's button until Update re-enables it; act alone does not show the result until
	/// actAvailable is also set.
	/// </summary>
	public void CallAdvantureResult(int AC){
		Button_text[AC].GetComponentInParent<Button>().interactable = false;
		ACs[AC].pullout = true;
		act[AC] = true;
	}

	void OnEnable()
	{
		float height,width;
		//   w/h = 320/480 = 1.5, width=320
		//   w/h > 1.5,  devicewidth = 320*({For example2560}/640), width = deviceheight / ({For example2560}/640)
		//   w/h < 1.5,  deviceheight = 480*({For example640}/320), width = 480
		float ratio = (float)Screen.width / (float)Screen.height;
		if (ratio == 1.5f){
			height = 320;
			width = 480;
		}
		else if (ratio < 1.5f){
			// Narrower than 480x320: width is fixed at 480 and the height grows, e.g. 1080x1920
			// gives vh 2.25 and height about 853.
			float vh = (float)Screen.width / 480f;
			height = (float)Screen.height / vh;
			width = 480;
		}
		else{
			// Wider than 3:2, the height is fixed at 320 and the width grows. For example,
			// 2560x1440 gives vw 4.5 and a width of about 569.
			float vw = (float)Screen.height / 320f;
			height = 320;
			width = (float)Screen.width / vw;
		}

		// Each of the four rows takes a quarter of the virtual height.
		float HeightUnit = height/4f;

		for (int i=0;i<4;i++){
			// Stacks the four rows from top to bottom around the centre: with height 320 the rows sit
			// at y 120, 40, -40 and -120.
			Images0[i].transform.localPosition = new Vector3(0, HeightUnit/2f*3f-i*HeightUnit, 0);
			Images1[i].transform.localPosition = new Vector3(0, HeightUnit/2f*3f-i*HeightUnit, 0);
			Images0[i].GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightUnit);
			Images1[i].GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightUnit);
		}

		StartCoroutine(ShowHint());
	}

	private IEnumerator ShowHint()
	{
		yield return new WaitForSeconds(1f);
		int firstHint = 35;
		int hintEnd = 59;
		// Random.Range with ints excludes the upper bound, so tutorial entries 35 to 58 can
		// appear.
		Hint.text = AF.MC.GetString(281)+"\n"+AF.Sys.ReadString("tutorial",AF.Language[AF.LanguageSetting],Random.Range(firstHint,hintEnd));
		yield return new WaitForSeconds(8f);
		// Starts a fresh coroutine instead of looping, so the hint changes every nine seconds.
		StartCoroutine(ShowHint());
	}

	/// <summary>
	/// itemID is the slot index used for Advanture and ShopItem at the end. The steps run in order:
	/// levels, loot, skills, unloading, unlock check, then either the tutorial jump or the restart.
	/// </summary>
	public void ResetAdvantureResult(int stuffID,List<int> Inventory,int JP,int itemID,bool win,AdvantureControl AC){

		List<string> stuffData = AF.User.Stuff[stuffID];
		List<int> attributeJP = new List<int>(new int[6]);
		List<int> upgrade = new List<int>(new int[6]);

		//increase EXP
		for (int j=0;j<5;j++){
			// Each stuff owns five consecutive Onuse entries. Every equipped gear adds its formula
			// result to the attribute named by its type column, so gears of one type stack.
			if (AF.User.Onuse[5*stuffID+j]!=null){
				int gearID = int.Parse(AF.User.Onuse[5*stuffID+j][0]);
				int gearType = int.Parse(AF.Sys.Gear[gearID][12]);
				int perFormula = int.Parse(AF.Sys.Gear[gearID][11]);
				attributeJP[gearType]+=AF.fomula.JP(JP,perFormula);
			}
		}


		for (int h=0;h<6;h++){
			// Attribute h keeps its level at 1+2h and its EXP at 2+2h; index 0 holds the name
			// shown in messages.
			int level = int.Parse(stuffData[1+2*h]);
			int EXP = int.Parse(stuffData[2+2*h]);
			int thisEXP = attributeJP[h];
			// A ten percent bonus rounded to nearest: 25 JP gives 27.5, plus 0.5 truncates to 28.
			if (stuffID == 4 && h == 0){ thisEXP = (int)(attributeJP[h]*1.1f+0.5f); }
			else if (stuffID == 6 && h == 1){ thisEXP = (int)(attributeJP[h]*1.1f+0.5f); }
			else if (stuffID == 8 && h == 2){ thisEXP = (int)(attributeJP[h]*1.1f+0.5f); }
			int newEXP = thisEXP + EXP;
			upgrade[h] = 0;
			// check stuff skill
			List<int> skills = AF.StuffDB.StuffSkills(stuffID);
			if (h == 0){ //HP
				// Skill 356 freezes HP: neither level nor EXP is written, so the earned points are
				// dropped.
				if (skills.Contains(356)){  
				}
				else{
					// Several levels can be gained at once. With a cost of 100 per level and 250
					// EXP, two levels are gained and 50 remains. At the cap the leftover is
					// zeroed.
					while (newEXP>=AF.fomula.HPEXP(level)){
						newEXP -= AF.fomula.HPEXP(level);
						level++;
						if (level >= 9999){ level = 9999; newEXP = 0;}
						upgrade[h]++;
					}
					AF.User.Stuff[stuffID][1+h*2] = level.ToString();
					AF.User.Stuff[stuffID][2+h*2] = newEXP.ToString();
				}
			}
			else{
				// Skills 351 to 355 freeze attributes 1 to 5 the same way.
				if (
					(skills.Contains(351)&&h==1) ||
					(skills.Contains(352)&&h==2) ||
					(skills.Contains(353)&&h==3) ||
					(skills.Contains(354)&&h==4) ||
					(skills.Contains(355)&&h==5) 
				){

				}
				else{
					while (newEXP>=AF.fomula.Exp(level)){
						newEXP -= AF.fomula.Exp(level);
						level++;
						if (level >=999){ level = 999; newEXP = 0;}
						upgrade[h]++;
					}
					CheckStuffAchievement(level);
					AF.User.Stuff[stuffID][1+h*2] = level.ToString();
					AF.User.Stuff[stuffID][2+h*2] = newEXP.ToString();
				}
			}
		}

		if (win){
			DisplayInventory(Inventory);
		}
		else{
			CraftControl cc = AC.GetComponent<CraftControl>();
			// The stored tier is 1 bronze, 2 silver, 3 gold, so after subtracting 1, gold is 2 and
			// silver is 1.
			int shopItemPath = int.Parse(AF.User.ShopItem[cc.ItemID][cc.ItemCode])-1;//1銅準2銀準3金
			int rate = 0;
			if (stuffID==54){ rate += 25; }
			if (shopItemPath == 2){
				rate += 50;
			}
			else if (shopItemPath == 1){
				rate += 25;
			}
			// With rate 0 the loot is neither filtered nor credited, but Inventory still holds it
			// for the tutorial check below.
			if (rate != 0){
				for (int f=Inventory.Count-1;f>=0;f--){
					int roll = Random.Range(0,100);
					// An item survives when roll is at most rate, so rate 50 keeps each item with
					// 51-in-100 odds. Walking backwards keeps RemoveAt from skipping entries.
					if (roll>rate){
						Inventory.RemoveAt(f);
					}
				}
				if (Inventory!=null){
					DisplayInventory(Inventory);
				}
			}
		}


		List<int> stuffSkills = AF.StuffDB.StuffSkills(stuffID);
		string upgradetext = null;
		foreach(int skillID in stuffSkills){
			// 999 marks a learned skill, so learned skills gain no more JP.
			if ( skillID != 999 && int.Parse(AF.User.StuffSkill[skillID][stuffID]) != 999 ){
				int skillJP = int.Parse(AF.User.StuffSkill[skillID][stuffID]);
				int skillJPmax = AF.Sys.ReadInt ("Skill", "exp", skillID);
				skillJP += JP;
				if (skillJP >= skillJPmax){
					CheckSkillAchievement(skillID);
					// upgradetext starts null and the first += treats it as empty. Later entries
					// are joined by line breaks, so one popup lists every skill learned this run.
					if (upgradetext != null){
						upgradetext += "\n";
					}
					upgradetext += AF.User.Stuff [stuffID] [0];
					upgradetext += AF.MC.GetString(76);
					upgradetext += AF.Sys.ReadString ("Skill", "name"+AF.Lang[AF.LanguageSetting], skillID) + "!";
					
					AF.User.StuffSkill[skillID][stuffID] = 999.ToString();
				}
				else{
					AF.User.StuffSkill[skillID][stuffID] = skillJP.ToString();
				}
			}
		}
		if (upgradetext!=null){
			AF.MC.ShowOverallUI(AF.MC.GetString(77), upgradetext, AF.MC.GetString(18));
		}


		//unloadStuff

		AC.GetComponent<CraftControl>().SetWorkingAnimate(false);
		AC.GetComponent<CraftControl>().crafting = false;

		AC.SetAllbarsFalse();
		Destroy(AC.MyStuffStatus);

		//解锁下一个攻略
		if (AC.AdvID >= 32 && AC.AdvID <= 38){
			//check if boss exist
			int bosscode = AF.Sys.ReadInt("Advanture","boss0",AC.AdvID);
			if (AF.User.StuffEnemy[bosscode] != null && int.Parse(AF.User.StuffEnemy[bosscode][stuffID]) > 0 && AF.User.Advanture[AC.AdvID+1] == null){
				AF.MC.UnlockAdvanture(AC.AdvID+1);
				string ach = "<color=#00ff00ff>["+AF.MC.GetString(350)+"]</color>";
				string message = AF.MC.GetString(182) + "<color=#00ff00ff>"+AF.Sys.ReadString("Advanture","name"+AF.Lang[AF.LanguageSetting],(AC.AdvID+1)) + "</color>"+ach;
				AF.MC.ShowOverallUI(AF.MC.GetString(179), message, AF.MC.GetString(74));
			}
		}
		//unload advanture

		Advanture[itemID].SetActive(false);
		AC.GetComponent<AdvantureControl>().close();
		AF.MC.RenewInfo(AF.User.Stuff[stuffID][0]+AF.MC.GetString(274));

		//check tutorial
		if ( Inventory.Contains(112) && AF.User.tutorial == 99){
			AF.UI_s.GotoShop();
			AF.EC.Act(10);
		}
		// load next product
		else{
			//Pay Cost
			CraftControl cc = AC.GetComponent<CraftControl>();
			int costAll = AF.fomula.CostCalculate(cc.StuffID,0);
			// When money is short only a message is shown and the adventure is not restarted.
			if (AF.MC.getmoney() < costAll){
				AF.MC.ShowOverallUI(AF.MC.GetString(45), AF.MC.GetString(174), AF.MC.GetString(18));
			}
			else{
				AF.MC.setmoney( AF.MC.getmoney()-costAll );
				// Column 11 holds the assist item in use, "0" for none, and column 12 the chosen
				// one. One unit is taken from Material only when the slot is empty and stock is
				// positive.
				if (AF.User.ShopItem[itemID][11] == 0.ToString()){
					if (AF.User.ShopItem[itemID][12] != 0.ToString()){
						int assistItem = int.Parse(AF.User.ShopItem[itemID][12]);
						if (AF.User.Material[assistItem]>0){
							AF.User.Material[assistItem]--;
							AF.User.ShopItem[itemID][11] = assistItem.ToString();
						}
					}
				}
				cc.SetAdvanture(AC.AdvID);
			}
		}
	}

	/// <summary>
	/// Thresholds are cumulative: level 200 unlocks achievements 4, 5 and 6.
	/// </summary>
	void CheckStuffAchievement(int attributeValue){
		if (attributeValue >= 50){
			AF.MC.UnlockAchievement(4);
		}
		if (attributeValue >= 100){
			AF.MC.UnlockAchievement(5);
		}
		if (attributeValue >= 200){
			AF.MC.UnlockAchievement(6);
		}
		if (attributeValue >= 500){
			AF.MC.UnlockAchievement(7);
		}
		if (attributeValue >= 999){
			AF.MC.UnlockAchievement(8);
		}
	}
	void CheckStuffAchievementAllAttribute(int stuffID){
		// Indexes 3, 5, 7, 9 and 11 are the levels of attributes 1 to 5; all must equal 999.
		if ( int.Parse(AF.User.Stuff[stuffID][3]) == 999 &&
		    int.Parse(AF.User.Stuff[stuffID][5]) == 999 &&
		    int.Parse(AF.User.Stuff[stuffID][7]) == 999 &&
		    int.Parse(AF.User.Stuff[stuffID][9]) == 999 &&
		    int.Parse(AF.User.Stuff[stuffID][11]) == 999){
			AF.MC.UnlockAchievement(9);
		}
	}
	
	void CheckSkillAchievement(int SkillID){
		// Skill IDs not listed unlock nothing.
		switch (SkillID){
		case 206:
			AF.MC.UnlockAchievement(50);
			break;
		case 201:
			AF.MC.UnlockAchievement(51);
			break;
		case 107:
			AF.MC.UnlockAchievement(52);
			break;
		case 204:
			AF.MC.UnlockAchievement(53);
			break;
		case 202:
			AF.MC.UnlockAchievement(54);
			break;
		case 203:
			AF.MC.UnlockAchievement(55);
			break;
		case 123:
			AF.MC.UnlockAchievement(56);
			break;
		case 431:
			AF.MC.UnlockAchievement(57);
			break;
		case 269:
			AF.MC.UnlockAchievement(58);
			break;
		case 298:
			AF.MC.UnlockAchievement(59);
			break;
		case 293:
			AF.MC.UnlockAchievement(60);
			break;
		}
	}

	public void DisplayInventory(List<int> Inventory){
		
		bool from1stgame = false;
		int cardCount = 0;
		for (int k=0;k<Inventory.Count;k++){
			// Item 112 pays money instead of adding material. While tutorial is 99 it is counted
			// neither way.
			if (Inventory[k] == 112){
				if (AF.User.tutorial == 99){
				}
				else{
					cardCount++;
				}
			}
			else{
				AF.User.Material[Inventory[k]]++;
			}
		}
		
		if (cardCount>0){
			// One random price from 10000 to 99999 is multiplied by the count: a roll of 20000
			// with three cards pays 60000.
			int cardprice = Random.Range(10000,100000) * cardCount;
			AF.MC.setmoney(AF.MC.getmoney()+ cardprice);
		}
		
		// When CraftList entry 10 is set, every idle object tagged CraftItem starts working again.
		if (AF.User.CraftList[10] != null ){
			GameObject[] craftitems = GameObject.FindGameObjectsWithTag("CraftItem");
			foreach(GameObject CI in craftitems){
				if (!CI.GetComponent<CraftControl>().crafting){
					CI.GetComponent<CraftControl>().StartWorking();
				}
			}
		}
		
		if (from1stgame){
			AF.UI_s.GotoShop();
			AF.EC.Act(10);
		}
	}
}
