/*
 * Runs the shop screen's UI: it opens and closes panels, handles keyboard and mouse shortcuts,
 * limits which buttons work during tutorial steps, and moves gear records between storage,
 * temporary craft slots and equipment slots. Gear travels as lists of strings that are parsed back
 * into GearClass fields. AF.User.Storage is a growing list, AF.User.Temp is an array indexed by
 * (ItemCode - 1) * 4 + ItemID, and AF.User.Onuse is indexed by stuffID * 5 + slot, giving five
 * slots per stuff. Equipping and unequipping end in CheckSkills. CheckSkills drops any stuff skill
 * that no equipped gear still backs by calling UnEquipSkill, and UnEquipSkill can unequip more
 * gear in turn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_shop : MonoBehaviour {
	public GameObject Mission_UI,Craft_UI, ShopItemUpgrade, Craft_stuff, Craft_gear, Craft_Advanture, Stuff_Overview, Stuff_detail, Gear_result, Storage, ShopItemGenerator;
	public GameObject Skill_UI, Tutor_UI, ShopUpgradeUI, Adv_UI, Purse_UI;
	public Text Tutor_UI_text, money, Info;
	public GameObject ItemPlusPrefab;
	public List<GameObject> MyGameobjects;
	public GameObject Advanture, Advanture_result;	
	public List<GameObject> lines;
	public GameObject line_prefab;
	public List<Image> Shop_Background;
	public List<Button> ShopItemButtons;
	public GameObject button_move, Shop_new,Mission_new,Book_new,Stuff_new,Move_new,Advanture_new;
	public List<Sprite> movesIcon;
	public Image moveSprite;
	public GameObject PetCoin, Clock;
	public Button AdvButton;
	/// <summary>
	/// Order matters: CloseCurrentWindow closes only the first active entry, and indexes 2 and 8 go
	/// through their own close routines instead of SetActive(false).
	/// </summary>
	public List<GameObject> Windows;
	public GameObject SpeedSet, Save;
	public TimeControl tc;
	public GameObject UI_setting;
	public GameObject UI_material;
	/// <summary>
	/// A petID below 4 selects one set of pet sounds and speech string in PetOnClick; 4 and above
	/// select the other set.
	/// </summary>
	public int petID;


	/// <summary>
	/// Hides the panels and the "new" markers and rebuilds the shop background from saved
	/// decoration, so the scene opens with no window showing.
	/// </summary>
	void Start() { 
		Craft_UI.SetActive (false);
		Stuff_Overview.SetActive (false);
		ShopItemUpgrade.SetActive (false);
		Stuff_detail.SetActive (false);
		Gear_result.SetActive (false);
		Skill_UI.SetActive (false);
		ShopItemGenerator.GetComponent<ShopItemGenerator> ().Reset ();
		ResetShopBackground ();
		lines = new List<GameObject> ();
		Shop_new.SetActive (false);
		Mission_new.SetActive (false);
		Book_new.SetActive (false);
		Stuff_new.SetActive (false);
		Move_new.SetActive (false);
		AF.MC.ResetCraftTables ();
	}

	void Update() {
		// Until the tutorial counter reaches 50, every shortcut is ignored unless the tutor panel
		// was closed by hand; a running event also blocks all input.
		if (AF.User.tutorial < 50 && !Tutor_UI.GetComponent<TutorUI> ().ManualClose) {
			return;
		}
		if (AF.EC.Onevent) {
			return;
		}

		// Space or the middle mouse button flips between the shop and adventure pages; each Goto
		// method ignores a call for the page already shown.
		if (Input.GetKeyDown ("space") || Input.GetMouseButtonDown (2)) {
			if (AF.OnAdvanturePage) {
				GotoShop ();
			} else {
				GotoAdvanture ();
			}
		}
		if (Input.GetMouseButtonDown (1)) {
			CloseCurrentWindow ();
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CloseCurrentWindowEsc ();
		}

		// F5 saves only when the purse panel is closed and no save is already running.
		if (Input.GetKeyDown(KeyCode.F5) && Purse_UI.activeSelf == false) {
			if (AF.User.saving) {
				return;
			}
			StartCoroutine (SaveAction ());
		}

		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			// Each digit key sets the global time scale and stores the same speed in
			// AF.MC.currentspeed. If tc is active, it is reset before the speed is stored.
			Time.timeScale = 1f;
			if (tc.gameObject.activeSelf) {
				tc.Reset ();
			}
			AF.MC.currentspeed = 1;
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {
			Time.timeScale = 2f;
			if (tc.gameObject.activeSelf) {
				tc.Reset ();
			}
			AF.MC.currentspeed = 2;
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			Time.timeScale = 3f;
			if (tc.gameObject.activeSelf) {
				tc.Reset ();
			}
			AF.MC.currentspeed = 3;
		}
	}

	/// <summary>
	/// Shows the Save indicator for 0.2 seconds before saving. The saving flag is checked again
	/// after the wait, so a save that began during the delay is not run a second time.
	/// </summary>
	IEnumerator SaveAction() {
		if (AF.User.saving) {
			yield break;
		}
		Save.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		if (AF.User.saving) {
			yield break;
		}
		AF.User.SaveAll ();
		Save.SetActive (false);
	}

	public void tutorial(int i) {

		// Once the tutor panel has been closed by hand, any step is treated as step 8, which
		// enables every button and shows no markers.
		if (Tutor_UI.GetComponent<TutorUI> ().ManualClose) {
			i = 8;
		}

		// Every gated button is disabled and every marker hidden first, so each case only needs to
		// switch on what its step allows.
		MyGameobjects [2].GetComponent<Button> ().interactable = false;
		MyGameobjects [3].GetComponent<Button> ().interactable = false;
		MyGameobjects [5].GetComponent<Button> ().interactable = false;
		MyGameobjects [6].GetComponent<Button> ().interactable = false;
		MyGameobjects [4].GetComponent<Button> ().interactable = false;
		button_move.GetComponent<Button> ().interactable = false;
		Shop_new.SetActive (false);
		Mission_new.SetActive (false);
		Book_new.SetActive (false);
		Stuff_new.SetActive (false);
		Move_new.SetActive (false);
		Advanture_new.SetActive (false);

		switch (i) {
		case 0:
			MyGameobjects [4].GetComponent<Button> ().interactable = true;
			Shop_new.SetActive (true);
			break;
		case 1:
			MyGameobjects [2].GetComponent<Button> ().interactable = true;
			Stuff_new.SetActive (true);
			break;
		// Step 2, like any unknown step, leaves all gated buttons disabled.
		case 2:
			break;
		case 3:
			MyGameobjects [5].GetComponent<Button> ().interactable = true;
			Mission_new.SetActive (true);
			break;
		case 4:
			button_move.GetComponent<Button> ().interactable = true;
			Move_new.SetActive (true);
			break;
		case 5:
			MyGameobjects [6].GetComponent<Button> ().interactable = true;
			break;
		case 6:
			MyGameobjects [2].GetComponent<Button> ().interactable = true;
			MyGameobjects [3].GetComponent<Button> ().interactable = true;
			MyGameobjects [5].GetComponent<Button> ().interactable = true;
			MyGameobjects [6].GetComponent<Button> ().interactable = true;
			MyGameobjects [4].GetComponent<Button> ().interactable = true;
			button_move.GetComponent<Button> ().interactable = true;
			Shop_new.SetActive (true);
			Mission_new.SetActive (true);
			Book_new.SetActive (true);
			Advanture_new.SetActive (false);
			break;
		case 7:
			MyGameobjects [6].GetComponent<Button> ().interactable = true;
			Advanture_new.SetActive (true);
			break;
		case 8:
			MyGameobjects [2].GetComponent<Button> ().interactable = true;
			MyGameobjects [3].GetComponent<Button> ().interactable = true;
			MyGameobjects [5].GetComponent<Button> ().interactable = true;
			MyGameobjects [6].GetComponent<Button> ().interactable = true;
			MyGameobjects [4].GetComponent<Button> ().interactable = true;
			button_move.GetComponent<Button> ().interactable = true;
			break;
		default:
			break;
		}
	}

	public void ButtonStuff() {		
		// Tutorial step 2 shows tutor page 4 and step 7 shows page 16. Other steps open the
		// overview without changing the tutor panel.
		if (AF.User.tutorial == 2) {
			AF.MC.SetTutorUI (4);
		} else if (AF.User.tutorial == 7) {
			AF.MC.SetTutorUI (16);
		}

		Stuff_Overview.SetActive (true);
		Stuff_Overview.GetComponent<StuffOverview> ().Reset (0);
	}

	public void ButtonEnemy() {
		Skill_UI.SetActive (true);
		// enemy is set before Reset so that the reset builds the enemy view.
		Skill_UI.GetComponent<UI_Skill> ().enemy = true;
		Skill_UI.GetComponent<UI_Skill> ().Reset (); 
	} 

	public void ButtonShop() {
		ShopUpgradeUI.SetActive (true);
		ShopUpgradeUI.GetComponent<ShopUpgradeUI> ().Reset ();
	}

	public void ButtonMission() {
		Mission_UI.SetActive (true);
	}

	public void ButtonPurse() {
		Purse_UI.SetActive (true);
	}

	public void ButtonMaterial() {
		UI_material.SetActive (true);
	}

	public void PutGearInStorage(GearClass gear) {	//put the gear to storage
		// Stores the gear as ten strings in a fixed order: id, ATKname, MATKname, ATKmin, ATKmax,
		// magic, mATK_min, mATK_max, crafter, price. The Put*ToGear methods read them back by the
		// same positions.
		AF.User.Storage.Add (new List<String> { 
			gear.gearID.ToString (), 
			gear.ATKname.ToString (),
			gear.MATKname.ToString (),
			gear.ATKmin.ToString (), 
			gear.ATKmax.ToString (), 
			gear.magic.ToString (), 
			gear.mATK_min.ToString (), 
			gear.mATK_max.ToString (), 
			gear.crafter.ToString (),
			gear.price.ToString ()});
		AF.MC.CheckChestIsFull ();
		//if current page is storage and its not in magic stuff page, it needs to be update
		if (AF.UI_s.Storage.activeSelf && AF.UI_s.Storage.GetComponentInChildren<DisplayStorage> ().Mode != 8) {
			AF.UI_s.Storage.GetComponentInChildren<DisplayStorage> ().ResetStorage (-1);
		}
		//if current page is crafting and it is making new gear, it needs to be update
		if (AF.UI_s.Craft_UI.activeSelf && AF.UI_s.Craft_UI.GetComponent<CraftUIControl> ().ItemCode == 3) {
			AF.UI_s.Craft_UI.GetComponent<CraftUIControl> ().ResetGearTab (0,0);
		}
	}

	public void DeleteGearInStorage(Int32 StorageID) {
		// RemoveAt shifts every later entry down by one, so any storage index a caller still holds
		// past StorageID now points one entry further on.
		AF.User.Storage.RemoveAt (StorageID);
		NewSpaceMadeInStorage ();
		AF.MC.CheckChestIsFull ();
	}

	//just put temp record
	public void PutGearInTemp (GearClass gear, Int32 ItemID, Int32 ItemCode) {
		// Four temp slots per item code; for example, ItemCode 2 with ItemID 3 gives (2 - 1) * 4 +
		// 3 = 7.
		Int32 TempID = (ItemCode - 1) * 4 + ItemID;
		// The eleventh entry, "1", is the marker that CheckGearInTemp reads at index 10.
		AF.User.Temp [TempID] = new List<String> { 
			gear.gearID.ToString (), 
			gear.ATKname.ToString (),
			gear.MATKname.ToString (),
			gear.ATKmin.ToString (), 
			gear.ATKmax.ToString (), 
			gear.magic.ToString (), 
			gear.mATK_min.ToString (), 
			gear.mATK_max.ToString (),
			gear.crafter.ToString (),  
			gear.price.ToString (), 
			1.ToString ()};
	}
	//turn temp to gear data
	public void PutTempInGear (ref GearClass gear, Int32 tempID) {
		// Only the first ten entries are parsed; the marker or element id at index 10 is not
		// copied into the gear.
		List<String> v = AF.User.Temp [tempID];
		gear.gearID = Int32.Parse (v [0]);
		gear.ATKname = Int32.Parse (v [1]);
		gear.MATKname = Int32.Parse (v [2]);
		gear.ATKmin = Int32.Parse (v [3]);
		gear.ATKmax = Int32.Parse (v [4]);
		gear.magic = Int32.Parse (v [5]);
		gear.mATK_min = Int32.Parse (v [6]);
		gear.mATK_max = Int32.Parse (v [7]);
		gear.crafter = Int32.Parse (v [8]);
		gear.price = Int32.Parse (v [9]);
	}

	public void PutTempInStorage(Int32 ItemID, Int32 ItemCode) {
		Int32 TempID = (ItemCode - 1) * 4 + ItemID;
		GearClass gear = new GearClass ();
		PutTempInGear (ref gear,TempID);

		PutGearInStorage (gear);

		// The slot is cleared only after the gear has been added to storage.
		AF.User.Temp [TempID] = null;
	}

	//used in magic stuff page
	//temp to storage
	public void PutTempInStorageMagic (Int32 TempID) {
		GearClass gear = new GearClass ();
		PutTempInGear (ref gear, TempID);

		PutGearInStorage (gear);

		deleteGearInTemp (TempID);
	}

	//used in magic stuff page
	//storage to temp
	public void PutStorageInTempForMagic (Int32 storage, Int32 elementID, ref Int32 tempID) {
		// Scans from the last slot down, so the highest empty temp slot is used. If every slot is
		// filled, tempID keeps the value the caller passed in.
		for (Int32 i = AF.User.Temp.Length - 1; i >= 0; i--) {	
			if (AF.User.Temp [i] == null) {
				tempID = i;
				break;
			}
		}

		// The same list object moves from storage to temp with the element id appended as index
		// 10. It must be read before DeleteGearInStorage shifts the storage indexes.
		List<String> storageContent = AF.User.Storage [storage];
		//add excessive information to the storage data
		storageContent.Add (elementID.ToString ());
		//put the modified storage data into tempporary
		AF.User.Temp [tempID] = storageContent;
		DeleteGearInStorage (storage);
		NewSpaceMadeInStorage ();
	}

	//used in magic stuff page
	//if there is something in temp according to the itemID and itemcode
	public Boolean CheckGearInTemp (Int32 ItemID, Int32 ItemCode) {
		Int32 TempID = (ItemCode - 1) * 4 + ItemID;
		if (AF.User.Temp [TempID] == null) {
			return false;
		} else {
			// A slot counts as filled only when its index-10 value is 1 or more. A magic entry
			// stored with element id 0 therefore reads as empty.
			if (Int32.Parse (AF.User.Temp [TempID] [10]) >= 1) {
				return true;
			} else {
				return false;
			}
		}
	}


	//clean the data in temp
	public void deleteGearInTemp(Int32 tempID) {
		AF.User.Temp [tempID] = null;
	}

	public void NewSpaceMadeInStorage() {
		// Each tagged craft item is asked to retry placing its output now that storage has room.
		GameObject[] CraftItems = GameObject.FindGameObjectsWithTag ("CraftItem");
		foreach (GameObject Item in CraftItems) {
			Item.GetComponent<CraftControl> ().TryFindSpaceInstorage ();
		}
	}

	//used when initialize
	//record all the stuff with gears
	public void PutOnuseToGear(Int32 ID, ref GearClass gear) {
		// Uses the same ten-position layout as PutGearInStorage, read from an equipment slot.
		List<String> v = AF.User.Onuse [ID];
		gear.gearID = Int32.Parse (v [0]);
		gear.ATKname = Int32.Parse (v [1]);
		gear.MATKname = Int32.Parse (v [2]);
		gear.ATKmin = Int32.Parse (v [3]);
		gear.ATKmax = Int32.Parse (v [4]);
		gear.magic = Int32.Parse (v [5]);
		gear.mATK_min = Int32.Parse (v [6]);
		gear.mATK_max = Int32.Parse (v [7]);
		gear.crafter = Int32.Parse (v [8]);
		gear.price = Int32.Parse (v [9]);
	}

	public void PutStorageToGear(Int32 ID, ref GearClass gear) {
		List<String> v = AF.User.Storage [ID];
		gear.gearID = Int32.Parse (v [0]);
		gear.ATKname = Int32.Parse (v [1]);
		gear.MATKname = Int32.Parse (v [2]);
		gear.ATKmin = Int32.Parse (v [3]);
		gear.ATKmax = Int32.Parse (v [4]);
		gear.magic = Int32.Parse (v [5]);
		gear.mATK_min = Int32.Parse (v [6]);
		gear.mATK_max = Int32.Parse (v [7]);
		gear.crafter = Int32.Parse (v [8]);
		gear.price = Int32.Parse (v [9]);
	}


	/// <summary>
	/// Swaps storage entry storageID into slot position of stuff stuffID. Any gear already in that
	/// slot goes back to storage first. For slots 0 and 1 it then checks the paired slot: when the
	/// slot-0 gear's system row has 2 in column 16, slot 1 is also filled, and the stuff's skills
	/// at indexes 13 to 17 (999 entries skipped) lack 202, the gear in the other slot of the pair
	/// returns to storage. This applies only to gear codes below AF.GearCode[7]. The method ends by
	/// advancing tutorial step 7 and running CheckSkills.
	/// </summary>
	public void EquipGear(Int32 stuffID, Int32 storageID, Int32 position) {
		//player will choose equip a gear on  some position on a stuff
		if (position == 0) {	
			//if already has gear on that position, return gear in storage						
			if (AF.User.Onuse [stuffID * 5 + position] != null) {
				// The displaced gear is appended to the end, so storageID still names the chosen
				// entry when it is read next.
				AF.User.Storage.Add (AF.User.Onuse [stuffID * 5 + position]);
				AF.User.Onuse [stuffID * 5 + position] = null;
			}
			//put gear on the wanted position					
			AF.User.Onuse [stuffID * 5 + position] = AF.User.Storage [storageID];

			DeleteGearInStorage (storageID);
			Int32 gearCode = Int32.Parse (AF.User.Onuse [stuffID * 5 + position] [0]);
			// Gear codes from AF.GearCode[7] upward skip the column-16 check entirely.
			if (gearCode < AF.GearCode [7]) {
				Int32 Equip = Int32.Parse(AF.Sys.Gear [gearCode] [16]);

				if (Equip == 2 && AF.User.Onuse [stuffID * 5 + 1] != null) {
					List<Int32> AllSkill = new List<Int32> ();
					// Collects the stuff's five skill slots at indexes 13 to 17; 999 marks an
					// empty slot.
					for (int i = 0; i < 5; i++) {
						if (AF.User.Stuff [stuffID] [13 + i] != 999.ToString ()) {
							AllSkill.Add (Int32.Parse (AF.User.Stuff [stuffID] [13 + i]));
						}
					}
					if (!AllSkill.Contains (202)) {
						AF.User.Storage.Add (AF.User.Onuse [stuffID * 5 + 1]);
						AF.User.Onuse [stuffID * 5 + 1] = null;
					}
				}
			}
		} else if (position == 1) {									
			if (AF.User.Onuse [stuffID * 5 + position] != null) {
				AF.User.Storage.Add (AF.User.Onuse [stuffID * 5 + position]);
				AF.User.Onuse [stuffID * 5 + position] = null;
			}
			AF.User.Onuse [stuffID * 5 + position] = AF.User.Storage [storageID];

			DeleteGearInStorage (storageID);

			// After slot 1 changes, the slot-0 gear decides whether the pair can stay. A slot-0
			// gear with 2 in column 16 and no skill 202 on the stuff pushes itself back to
			// storage.
			if (AF.User.Onuse [stuffID * 5] != null) {
				Int32 gearCode = Int32.Parse (AF.User.Onuse [stuffID * 5] [0]);
				if (gearCode < AF.GearCode [7]) {
					Int32 Equip = Int32.Parse (AF.Sys.Gear [gearCode] [16]);
					if (Equip == 2) {
						List<Int32> AllSkill = new List<Int32> ();
						for (int i = 0; i < 5; i++) {
							if (AF.User.Stuff [stuffID] [13 + i] != 999.ToString ()) {
								AllSkill.Add (Int32.Parse (AF.User.Stuff [stuffID] [13 + i]));
							}
						}
						if (!AllSkill.Contains (202)) {
							AF.User.Storage.Add (AF.User.Onuse [stuffID * 5]);
							AF.User.Onuse [stuffID * 5] = null;
						}
					}
				}
			}
		} else {	//other positions
			if (AF.User.Onuse [stuffID * 5 + position] != null) {
				AF.User.Storage.Add (AF.User.Onuse [stuffID * 5 + position]);
				AF.User.Onuse [stuffID * 5 + position] = null;
			}

			AF.User.Onuse [stuffID * 5 + position] = AF.User.Storage [storageID];

			DeleteGearInStorage (storageID);
		}

		// Equipping during tutorial step 7 moves the tutorial on to step 8.
		if (AF.User.tutorial == 7) {
			AF.User.tutorial = 8;
		}
		CheckSkills (stuffID);
	}

	//Used to update the skills in the stuff data
	//updates not include the sub-list information of the characteristic information of a gear
	//the first character is the ID
	//format: [gearid, ATK-Modifier-ID(?), Magic-ATK-Modifier-ID(?), normal ATK-min, ATK-max, Magic ATK-min, Magic ATK-max,
	//crater-ItemCode, price ,{Equip Slot1, Equip Slot2, Equip Skill, Craft Grade 1, Craft Grade 2,
	//Craft Grade 3, Craft Grade 4, Craft Grade 5, CraftTimeGrade, CraftTimeRealTime}]
	public void CheckSkills(Int32 stuffID) {
		// For each of the five skills the stuff database lists for this stuff (999 means none),
		// the skill is checked only when its AF.User.StuffSkill row is missing or does not hold
		// 999 for this stuff.
		List<Int32> SkillList = AF.StuffDB.StuffSkills (stuffID);
		for (int i = 0; i < 5; i++) {
			if (SkillList [i] != 999) {
				if (AF.User.StuffSkill [SkillList [i]] == null || Int32.Parse (AF.User.StuffSkill [SkillList [i]] [stuffID]) != 999) {
					Boolean itemequip = false;
					// A skill is still backed when any filled slot holds gear whose system row has
					// that skill id in column 13.
					for (int j = 0; j < 5; j++) {
						if (AF.User.Onuse [stuffID * 5 + j] != null) {
							if (Int32.Parse (AF.Sys.Gear [Int32.Parse (AF.User.Onuse [stuffID * 5 + j] [0])] [13]) == SkillList [i]) {
								itemequip = true;
							}
						}
					}
					// UnEquipSkill can unequip more gear, which runs CheckSkills again for the
					// same stuff.
					if (!itemequip) {
						UnEquipSkill (i, stuffID);
					}
				}
			}
		}
	}

	public Boolean UnEquipGear(Int32 stuffID, Int32 position) {
		if (AF.User.Onuse [stuffID * 5 + position] != null) {
			// When storage is at capacity, the gear stays on and a message is shown; for example,
			// with a capacity of 20 and 20 entries the call returns false and nothing moves.
			if (AF.User.Storage.Count >= AF.User.storage) {
				AF.MC.ShowOverallUI (AF.MC.GetString (47), AF.MC.GetString (102), AF.MC.GetString (18));
				return false;
			}

			List<String> s = AF.User.Onuse [stuffID * 5 + position];

			AF.User.Storage.Add (s);
			AF.User.Onuse [stuffID * 5 + position] = null;
		}
		// This runs even for an empty slot, so calling with an empty position still rechecks
		// skills and returns true.
		CheckSkills (stuffID);
		return true;
	}

	//generated a list recording the equip skills of the gears on a stuff
	public List<Int32> StuffEquipmentSkill(Int32 stuffID) {
		// Returns the column-13 skill id of each equipped gear in slot order. Empty slots are
		// skipped and duplicate ids are kept.
		List<Int32> SkillList = new List<Int32> ();
		for (int i = 0; i < 5; i++) {
			if (AF.User.Onuse [stuffID * 5 + i] != null) {
				//just add the Equip Skill information at the 13th position
				SkillList.Add(Int32.Parse (AF.Sys.Gear [Int32.Parse (AF.User.Onuse [stuffID * 5 + i] [0])] [13]));
			}
		}
		return SkillList;
	}

	/// <summary>
	/// Clears skill slot SkillPosition of the stuff and first unequips any gear that depends on
	/// that skill. It returns false, leaving the skill in place, when a needed unequip fails
	/// because storage is full. Each UnEquipGear call runs CheckSkills, which can re-enter this
	/// method for other skills before this one is cleared.
	/// </summary>
	public Boolean UnEquipSkill(Int32 SkillPosition, Int32 stuffID) {
		//check whether there is some data in the skill
		if (AF.User.Stuff [stuffID] [13 + SkillPosition] == 999.ToString ()) {
			return true;
		}

		Int32 code = Int32.Parse (AF.User.Stuff [stuffID] [13 + SkillPosition]);
		// Skill 201 requires removing slot-1 gear whose code is below AF.GearCode[7]. Because of
		// short-circuiting, UnEquipGear is called only when that code test passes.
		if (code == 201) {
			if (AF.User.Onuse [stuffID * 5 + 1] != null) {//unequip gear[1] position if existed
				Int32 gearCode = Int32.Parse (AF.User.Onuse [stuffID * 5 + 1] [0]);
				if (gearCode < AF.GearCode [7] && !UnEquipGear (stuffID, 1)) {
					return false;
				}
			}

		} else if (code == 202) {
			// For skill 202, slot-0 gear is removed only if its column 16 is 2 while slot 1 is
			// also filled.
			if (AF.User.Onuse [stuffID * 5] != null) {//unequip gear[0] position if existed
				Int32 gearCode = Int32.Parse (AF.User.Onuse [stuffID * 5] [0]);
				if (String.IsNullOrEmpty(AF.Sys.Gear [gearCode] [16])) {
					// Gear with no hands entry stays; the other hand is checked next.
				} else if (Int32.Parse (AF.Sys.Gear [gearCode] [16]) == 2 && AF.User.Onuse [stuffID * 5 + 1] != null && !UnEquipGear (stuffID, 0)) {
					return false;
				}
			}

			if (AF.User.Onuse [stuffID * 5 + 1] != null) {//unequip gear[1] position if existed
				Int32 gearCode = Int32.Parse (AF.User.Onuse [stuffID * 5 + 1] [0]);
				// A slot-1 gear with an empty column 16 ends the method early with the skill
				// cleared and the craft tables reset.
				if (String.IsNullOrEmpty (AF.Sys.Gear [gearCode] [16])) {
					AF.User.Stuff [stuffID] [13 + SkillPosition] = 999.ToString ();
					AF.MC.ResetCraftTables ();
					return true;
				} else if (Int32.Parse (AF.Sys.Gear [gearCode] [16]) == 2 && !UnEquipGear (stuffID, 1)) {
					return false;
				}
			}

		} else if (code == 204) {
			// Skill 204 removes slot-0 gear only when its code is AF.GearCode[7] or above.
			if (AF.User.Onuse [stuffID * 5] != null && Int32.Parse (AF.User.Onuse [stuffID * 5] [0]) >= AF.GearCode [7] && !UnEquipGear (stuffID, 0)) {
				return false;
			}
		}

		// The skill slot is marked empty with 999, and the craft tables are rebuilt to match.
		AF.User.Stuff [stuffID] [13 + SkillPosition] = 999.ToString ();
		AF.MC.ResetCraftTables ();
		return true;
	}

	/// <summary>
	/// Toggles AF.Dragable. Leaving drag mode restores the shop item buttons and menu objects, and
	/// entering it hides them and switches the move icon.
	/// </summary>
	public void DragModeStart() {
		if (AF.Dragable) {
			if (AF.User.tutorial == 6) {
				// At tutorial step 6, drag mode cannot be left while the first shop item's
				// index-10 value is "0", unless the tutor panel was closed by hand. Otherwise
				// leaving advances to step 7 and unlocks the stuff button.
				if (AF.User.ShopItem [0] [10] == 0.ToString () && !Tutor_UI.GetComponent<TutorUI> ().ManualClose) {
					return;
				}
				AF.User.tutorial = 7;
				AF.MC.SetTutorUI (15);
				tutorial (1);
			}

			AF.Dragable = false;
			moveSprite.sprite = movesIcon [0];
			foreach (Button button in ShopItemButtons) {
				button.gameObject.SetActive (true);
			}
			foreach (GameObject game in MyGameobjects) {
				game.SetActive (true);
			}
		} else {
			// Entering drag mode at tutorial step 6 shows tutor page 14.
			if (AF.User.tutorial == 6) {
				AF.MC.SetTutorUI (14);
			}
			AF.Dragable = true;
			moveSprite.sprite = movesIcon [1];
			foreach (Button button in ShopItemButtons) {
				button.gameObject.SetActive (false);
			}
			foreach (GameObject game in MyGameobjects) {
				game.SetActive (false);
			}
		}
	}

	public void GotoAdvanture() {
		if (AF.OnAdvanturePage) {
			return;
		}
		// The adventure page is shown by moving it to the origin; GotoShop hides it again by
		// moving it one screen height up.
		Advanture.transform.position = Vector3.zero;
		AF.OnAdvanturePage = true;
		//clear previous result
		foreach (AdvantureControl ac in Adv_UI.GetComponent<UI_advanture>().ACs) {
			if (ac != null) {
				// Fresh lists are assigned here without destroying anything, since GotoShop
				// destroys the listed objects when leaving the page.
				ac.Prefabs = new List<GameObject> ();
			}
		}
		AF.AC.ResetAudio ();
	}

	public void GotoShop() {
		if (!AF.OnAdvanturePage) {
			return;
		}
		Advanture.transform.position = new Vector3 (0, Screen.height, 0);
		AF.OnAdvanturePage = false;
		//clear everything in previous result
		foreach (AdvantureControl ac in Adv_UI.GetComponent<UI_advanture>().ACs) {
			if (ac != null) {
				foreach (GameObject g in ac.Prefabs) {
					Destroy (g);
				}
			}
		}
		AF.AC.ResetAudio ();
	}

	public void ResetShopBackground() {
		// Each background image takes the sprite chosen by the matching decoration index, with
		// slots 4 to 6 all drawn from the Rug set.
		Shop_Background [0].sprite = AF.item.Walls [AF.User.decoration [0]];	
		Shop_Background [1].sprite = AF.item.Floor0 [AF.User.decoration [1]];	
		Shop_Background [2].sprite = AF.item.Floor1 [AF.User.decoration [2]];	
		Shop_Background [3].sprite = AF.item.Floor2 [AF.User.decoration [3]];	
		Shop_Background [4].sprite = AF.item.Rug [AF.User.decoration [4]];		
		Shop_Background [5].sprite = AF.item.Rug [AF.User.decoration [5]];
		Shop_Background [6].sprite = AF.item.Rug [AF.User.decoration [6]];
		// Both fence images read decoration[7], so one choice sets the matching pair.
		Shop_Background [7].sprite = AF.item.fence0 [AF.User.decoration [7]];
		Shop_Background [8].sprite = AF.item.fence1 [AF.User.decoration [7]];
	}

	public void ShowBossClicked() {
		if (AF.EC.Onevent) {
			return;
		}
		CharacterSpeak cs = AF.MC.Boss.GetComponent<CharacterSpeak> ();
		cs.DestroySpeek ();
		// The int overload of Random.Range excludes its upper bound, so one of strings 226 to 231
		// is spoken.
		cs.Speak (AF.MC.GetString (UnityEngine.Random.Range (226, 232)), 1.0F, true);
	}

	public void PetOnClick() {
		if (AF.EC.Onevent) {
			return;
		}
		// luck is 0 to 99, so values below 30 give about a 30 percent chance of a coin.
		var luck = UnityEngine.Random.Range (0, 100);

		if (luck < 30) {
			GameObject coin = Instantiate (PetCoin, AF.MC.Pet.transform.position - new Vector3 (0F, 5F, 0F), Quaternion.identity);
			AF.MC.PlayAudio (coin.GetComponent<AudioSource> ());

			if (petID < 4) {
				AF.MC.PlayAudio(AF.item.AudioShop[4].GetComponent<AudioSource>());
			} else {
				AF.MC.PlayAudio(AF.item.AudioShop[6].GetComponent<AudioSource>());
			}
			int modified_money = 0;
			// With AF.User.Stuff[40] present the reward is 2 to 4, otherwise 1 to 2, since the
			// upper bound is excluded.
			if (AF.User.Stuff [40] != null) {
				modified_money = UnityEngine.Random.Range (2, 5);
			} else {
				modified_money = UnityEngine.Random.Range (1, 3);
			}
			// The amount is recorded for the achievement before it is added to the money.
			CheckPetAchievement(modified_money);
			AF.MC.setmoney (AF.MC.getmoney () + modified_money);
		} else {
			if (petID < 4) {
				AF.MC.Pet.GetComponent<CharacterSpeak> ().Speak (AF.MC.GetString (279), 1.0F, true);
				AF.MC.PlayAudio(AF.item.AudioShop[3].GetComponent<AudioSource>());
			} else {
				AF.MC.Pet.GetComponent<CharacterSpeak> ().Speak (AF.MC.GetString (280), 1.0F, true);
				AF.MC.PlayAudio(AF.item.AudioShop[5].GetComponent<AudioSource>());
			}
			
		}
	}

	public void ShowClock() {
		if (AF.EC.Onevent) {
			return;
		}
		SpeedSet.SetActive (true);
	}

	/// <summary>
	/// Right-click closes only the first active window in list order. Window 8 closes through its
	/// AdvantureResult, and window 2 through the CraftResult under Gear_result.
	/// </summary>
	public void CloseCurrentWindow() {
		for (Int32 i = 0; i < Windows.Count; i++) {
			if (Windows [i].activeSelf) {
				if (i == 8) {
					Windows [i].GetComponent<AdvantureResult> ().close ();
				} else if (i == 2) {
					Gear_result.GetComponentInChildren<CraftResult> ().Close ();
				} else {
					Windows [i].SetActive (false);
				}
				return;
			}
		}
	}

	public void CloseCurrentWindowEsc() {
		for (Int32 i = 0; i < Windows.Count; i++) {
			if (Windows [i].activeSelf) {
				if (i == 8) {
					Windows [i].GetComponent<AdvantureResult> ().close ();
				} else if (i == 2) {
					Gear_result.GetComponentInChildren<CraftResult> ().Close ();
				} else {
					Windows [i].SetActive (false);
				}
				return;
			}
		}

		// With no window open, Esc opens the purse panel. If the purse is already open and the
		// settings panel is not, Esc calls Resume on it.
		if (Purse_UI.activeSelf) {
			if (!UI_setting.activeSelf) {
				Purse_UI.GetComponent<Purse> ().Resume ();
			}
		} else {
			Purse_UI.SetActive (true);
		}
	}

	/// <summary>
	/// Returns true only when no entry in Windows is active.
	/// </summary>
	public Boolean CheckCurrentWindow() {
		for (Int32 i = 0; i < Windows.Count; i++) {
			if (Windows [i].activeSelf) {
				return false;
			}
		}
		return true;
	}

	void CheckPetAchievement(int money) {
		AF.ach.SetStatPetMoney (money);
	}
}
