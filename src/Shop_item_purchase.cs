/*
 * Sells shop items and storage upgrades, reading and writing AF.User.ShopItem, a list of per-slot
 * string lists in which "0" means not owned. Rows 0–4 are items that can be bought once in each of
 * four slots, each copy costing more than the last. Rows from 5 on upgrade the storage of slot
 * row−5 and keep its level in entry 5. Purchase pays through AF.MC, writes the slot, creates the
 * item through ShopItemGenerator and advances tutorial steps 0, 1 and 5. It then rebuilds the rows
 * with Reset, which also runs on each OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop_item_purchase : MonoBehaviour {

	public List<Text> Descriptions; 
	public List<Text> Prices; 
	public List<Button> Buttons; 
	public List<Image> Displays; 
	
	public GameObject Scrollbar;
	
	void OnEnable(){
		Reset();
	}
	
	//0~4 쇼핑템 5~9 인벤크기 
	
	private void Reset(){
		// Rows 0 to 8 are rebuilt, so Descriptions, Prices and Buttons need nine entries and
		// Displays needs four.
		for(int i=0;i<9;i++){
			bool soldOut=true;
			if(i<5){
				Buttons[i].interactable=true;
				int owned=0;
				// owned counts the slots that already own this item. soldOut stays true only if all four
				// slots own it.
				for(int j=0;j<4;j++){
					// A missing slot list counts as not owned, so the item stays for sale.
					if(AF.User.ShopItem[j]==null){
						soldOut=false;
					}else if(AF.User.ShopItem[j][i]==0.ToString()){
						soldOut=false;
					}else{
						owned++;
					}
				}
				if(soldOut){
					Descriptions [i].text = "<size=20>"+AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7)+"</size>\n"+AF.Sys.ReadString("Shop_item_purchase", "detail"+AF.Lang[AF.LanguageSetting], 7);
					Prices[i].text = AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7);
					Prices[i].transform.parent.GetComponent<Button>().interactable=false;
					Buttons[i].interactable=false;
				}else{
					Descriptions [i].text = "<size=20>"+AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], i)+"</size>\n"+AF.Sys.ReadString("Shop_item_purchase", "detail"+AF.Lang[AF.LanguageSetting], i);
					// The price grows with the copies owned: base price times owned+1. Example: a
					// base of 100 with two slots owning the item shows 300.
					Prices[i].text = (AF.Sys.ReadInt("Shop_item_purchase", "price", i)*(owned+1)).ToString();
				}
			}else{
				// Entry 5 of a slot holds the storage level plus one as text, so "0" is none and
				// "1" is the first level. lv is that value minus one, or -1 when nothing is
				// bought, and 4 or more counts as sold out.
				int lv=-1;

				Buttons[i].interactable=true;
				if(AF.User.ShopItem[i-5]!=null){
					if(AF.User.ShopItem[i-5][5]==0.ToString()){
						soldOut=false;
					}else{
						lv = int.Parse(AF.User.ShopItem[i-5][5])-1;
						if(lv>=4){
							soldOut=true;
						}else{
							soldOut=false;
						}
					}
				}else{
					soldOut=false;
				}
				
				
				if(soldOut){
					Displays[i-5].sprite = AF.item.GearList[1125];
					Descriptions [i].text = "<size=20>"+AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7)+"</size>\n"+AF.Sys.ReadString("Shop_item_purchase", "detail"+AF.Lang[AF.LanguageSetting], 7);
					Prices[i].text = AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7);
					Prices[i].transform.parent.GetComponent<Button>().interactable=false;
					Buttons[i].interactable=false;
				}else if(lv==-1){
					Displays[i-5].sprite = AF.item.GearList[1121];
					Descriptions [i].text = "<size=20>"+AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 5)+"</size>\n"+AF.Sys.ReadString("Shop_item_purchase", "detail"+AF.Lang[AF.LanguageSetting], 5);
					Prices[i].text = AF.Sys.ReadInt("Shop_item_purchase", "price", 5).ToString();
					Prices[i].transform.parent.GetComponent<Button>().interactable=true;
				}else{
					// The sprite index moves with lv, so lv 0 shows GearList[1122] and nothing
					// bought shows 1121.
					Displays[i-5].sprite = AF.item.GearList[1121+lv+1];
					Descriptions [i].text = "<size=20>"+AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 6)+"</size>\n"+AF.Sys.ReadString("Shop_item_purchase", "detail"+AF.Lang[AF.LanguageSetting], 6);
					// The upgrade price is table row 6 times lv+1, so lv 2 costs three times the
					// base.
					Prices[i].text = (AF.Sys.ReadInt("Shop_item_purchase", "price", 6)*(lv+1)).ToString();
					Prices[i].transform.parent.GetComponent<Button>().interactable=true;
				}
				
				
				
			}
		}
		
		// During tutorial steps 0, 1 and 5, only the button that step needs is enabled, and it
		// turns off once slot 0 owns that item.
		if(AF.User.tutorial==0){
			foreach(Button b in Buttons){
				b.interactable=false;
			}
			Buttons[2].interactable=true;
			if(AF.User.ShopItem[0]!=null){
				if(AF.User.ShopItem[0][2]!=0.ToString()){
				Buttons[2].interactable=false;
				}
			}
		}else if(AF.User.tutorial==1){
			foreach(Button b in Buttons){
				b.interactable=false;
			}
			Buttons[5].interactable=true;
			if(AF.User.ShopItem[0][5]!=0.ToString()){
				Buttons[5].interactable=false;
			}
		}else if(AF.User.tutorial==5){
			foreach(Button b in Buttons){
				b.interactable=false;
			}
			Buttons[4].interactable=true;
			if(AF.User.ShopItem[0][4]!=0.ToString()){
				Buttons[4].interactable=false;
			}
		}

		Scrollbar.GetComponent<Scrollbar>().value=1.0f;			
	}
	
	public void Purchase(int itemID){
		if(itemID<5){
			int slot=0;
			// The loop stops at the first slot that does not own the item, so slot is the next free
			// slot (0 to 3).
			for(int i=0;i<4;i++){
				if(AF.User.ShopItem[slot]!=null){
					if(AF.User.ShopItem[slot][itemID]!=0.ToString()){
						slot++;
					}	
				}
			}
			
			// All four slots already own the item, so nothing is sold.
			if(slot>=4){
				return;
			}
			
			// This follows the same price rule as Reset, base times slot+1, so the copy in slot 2
			// costs three times the base.
			int price=AF.Sys.ReadInt("Shop_item_purchase", "price", itemID)*(slot+1);
			
			if(AF.MC.getmoney()<price){
				return;
			}
			AF.MC.setmoney(AF.MC.getmoney() - price);
			
			// A slot list is created on first use with 13 entries of "0", so any item index and
			// storage entry 5 can be written.
			if(AF.User.ShopItem[slot]==null){
				List<string> newSlot = new List<string>();
				for (int j=0;j<13;j++){
					newSlot.Add(0.ToString());
				}
				AF.User.ShopItem[slot]=newSlot;
			}
			
			AF.User.ShopItem[slot][itemID]=1.ToString();
			AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateItem(itemID,slot,false);
			
			
		}else{
			if(AF.User.ShopItem[itemID-5]!=null){
				if(AF.User.ShopItem[itemID-5][5]!=0.ToString()){
					// A stored "n" means level n−1, and buying writes lv+2, one level higher, and
					// adds 10 storage. Example: stored "2" gives lv 1 and a price of row 6 times
					// 2, and the stored value becomes "3".
					int lv = int.Parse(AF.User.ShopItem[itemID-5][5]) - 1;
					
					if(lv>=4){
						return;
					}
					
					int price=AF.Sys.ReadInt("Shop_item_purchase", "price", 6)*(lv+1);
					
					if(AF.MC.getmoney()<price){
						return;
					}
					AF.MC.setmoney(AF.MC.getmoney() - price);
					
					AF.User.ShopItem[itemID-5][5]=(lv+2).ToString();
					AF.User.storage+=10;
					
					AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateItem(5,itemID-5,false);
			
				}else{
					// This is the slot's first storage purchase: the price is table row 5 and
					// entry 5 becomes "1".
					int price=AF.Sys.ReadInt("Shop_item_purchase", "price", 5);
					if(AF.MC.getmoney()<price){
						return;
					}
					AF.MC.setmoney(AF.MC.getmoney() - price);
					if(AF.User.ShopItem[itemID-5]==null){
						List<string> newSlot = new List<string>();
						for (int j=0;j<13;j++){
							newSlot.Add(0.ToString());
						}
						AF.User.ShopItem[itemID-5]=newSlot;
					}
					AF.User.ShopItem[itemID-5][5]=1.ToString();
					AF.User.storage+=10;
					
					AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateItem(5,itemID-5,false);
					
				}
			}else{
				int price=AF.Sys.ReadInt("Shop_item_purchase", "price", 5);
				if(AF.MC.getmoney()<price){
					return;
				}
				AF.MC.setmoney(AF.MC.getmoney() - price);
				if(AF.User.ShopItem[itemID-5]==null){
					List<string> newSlot = new List<string>();
					for (int j=0;j<13;j++){
						newSlot.Add(0.ToString());
					}
					AF.User.ShopItem[itemID-5]=newSlot;
				}
				AF.User.ShopItem[itemID-5][5]=1.ToString();
				AF.User.storage+=10;
				
				AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateItem(5,itemID-5,false);
				
			}
			
			
			
			// This is reached only after a storage purchase succeeds, because every failing check
			// returns earlier.
			AF.UI_s.NewSpaceMadeInStorage();			
			
		}
		
		// A tutorial purchase advances the step. Step 0 to 1 redraws the shop for the next step,
		// while steps 1 to 2 and 5 to 6 close the upgrade shop.
		if(AF.User.tutorial==0){
			AF.User.tutorial=1;
			AF.UI_s.tutorial(0);
			AF.MC.SetTutorUI(2);
			Reset();
		}
		else if(AF.User.tutorial==1){
			AF.User.tutorial=2;
			AF.UI_s.tutorial(1);
			AF.MC.SetTutorUI(3);
			AF.UI_s.ShopUpgradeUI.SetActive(false);
		}
		else if(AF.User.tutorial==5){
			AF.User.tutorial=6;
			AF.UI_s.tutorial(4);
			AF.MC.SetTutorUI(13);
			AF.UI_s.ShopUpgradeUI.SetActive(false);
		}
		
		// Craft tables are reset after each successful purchase, and then the rows are redrawn.
		AF.MC.ResetCraftTables();
		Reset();
	}
}
