/*
 * Fills seven shop rows of boss skills from the AF.Sys tables and sells them. Rows 0–4 show
 * leveled skills, row 5 shows a one-time skill stored in AF.User.bossskills[5], and row 6 shows a
 * one-time unlock kept as the string flag AF.User.CraftList[10][12]. Purchase checks the price
 * against AF.MC money, writes the new level or flag, and calls Reset to redraw every row; Reset
 * also runs on each OnEnable. Table rows are addressed as skill*4+level, with four entries per
 * skill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop_Boss_skills : MonoBehaviour {

	public List<Text> Skill_name; 
	public List<Text> Skill_detail; 
	public List<Text> Price; 
	
	public GameObject Scrollbar;
	
	void OnEnable(){
		Reset();
	}
	
	
	private void Reset(){
		// Display row i shows skill rowSkill[i], so row 0 is skill 4, row 1 is skill 0, and so on.
		int[] rowSkill = new int[]{4,0,1,2,3};
		for(int i=0;i<5;i++){
			// A negative stored level means the skill is not bought, so the next level is 0.
			// Otherwise the next level is the stored level plus 1, and reaching 4 means levels 0–3
			// are all owned. Example: a stored 2 gives nextLevel 3 and table row skill*4+3.
			bool maxed=true;
			int nextLevel=0;
			if(AF.User.bossskills[rowSkill[i]]<0){
				maxed=false;
			}else{
				nextLevel = AF.User.bossskills[rowSkill[i]]+1;
				if(nextLevel==4){
					
					maxed=true;
					
				}else{
					maxed=false;
				}
			}
			
			
			// A maxed row shows the level-3 text, the shared sold-out label from
			// Shop_item_purchase row 7, and a disabled button.
			if(maxed){
				Skill_name[i].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting], (rowSkill[i]*4)+3);
				Skill_detail[i].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting], (rowSkill[i]*4)+3);
				
				Price[i].text = AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7);
				Price[i].transform.parent.GetComponent<Button>().interactable=false;
			}else{
				Skill_name[i].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting], (rowSkill[i]*4)+nextLevel);
				Skill_detail[i].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting], (rowSkill[i]*4)+nextLevel);
				
				Price[i].text = AF.Sys.ReadInt("Skill_boss", "price", (rowSkill[i]*4)+nextLevel).ToString();
				Price[i].transform.parent.GetComponent<Button>().interactable=true;
			}
			
			
			// Below tutorial step 50 this overrides the choice above and disables the button.
			if(AF.User.tutorial<50){
				Price[i].transform.parent.GetComponent<Button>().interactable=false;
			}
		}
		
		bool bought=true;
		if(AF.User.bossskills[5]<0){
				bought=false;
			}else{
				bought=true;
			}
		if(bought){
				Skill_name[5].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting],(5*4)+0);
				Skill_detail[5].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting],(5*4)+0);
				
				Price[5].text = AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7);
				Price[5].transform.parent.GetComponent<Button>().interactable=false;
			}else{
				Skill_name[5].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting],(5*4)+0);
				Skill_detail[5].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting],(5*4)+0);
				
				Price[5].text = AF.Sys.ReadInt("Skill_boss", "price", (5*4)+0).ToString();
				Price[5].transform.parent.GetComponent<Button>().interactable=true;
			}
		
		bought=true;
		if(AF.User.CraftList[10][12]==0.ToString()){
				bought=false;
			}else{
				bought=true;
			}
		if(bought){
				int row=6;
				Skill_name[row].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting], 21);
				Skill_detail[row].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting], 21);
				
				Price[row].text = AF.Sys.ReadString("Shop_item_purchase", "name"+AF.Lang[AF.LanguageSetting], 7);
				Price[row].transform.parent.GetComponent<Button>().interactable=false;
			}else{
				int row=6;
				Skill_name[row].text = AF.Sys.ReadString("Skill_boss", "name"+AF.Lang[AF.LanguageSetting], 21);
				Skill_detail[row].text = AF.Sys.ReadString("Skill_boss", "detail"+AF.Lang[AF.LanguageSetting], 21);
				
				Price[row].text = AF.Sys.ReadInt("Skill_boss", "price", 21).ToString();
				Price[row].transform.parent.GetComponent<Button>().interactable=true;
			}
			
			
			if(AF.User.tutorial<50){
				Price[6].transform.parent.GetComponent<Button>().interactable=false;
			}
		
		
		// Scrolls back to the top each time the rows are rebuilt.
		Scrollbar.GetComponent<Scrollbar>().value=1.0f;			
	}
	
	public void Purchase(int itemID){
		// Items 5 and 6 are one-time buys priced at table row 15+itemID. That gives rows 20 and
		// 21, the same rows Reset shows for them.
		if(itemID==5){
			// Any stored value of 0 or above means the skill is already bought, so the call does
			// nothing.
			if(AF.User.bossskills[itemID]>=0){
				return;
			}
			
			int price=AF.Sys.ReadInt("Skill_boss", "price", 15+itemID);
			
			if(AF.MC.getmoney()<price){
				return;
			}
			AF.MC.setmoney(AF.MC.getmoney() - price);
			AF.User.bossskills[itemID]=0;
			Reset();
			return;
		}else if(itemID==6){
			if(AF.User.CraftList[10][12]!=0.ToString()){
				return;
			}
			
			int price=AF.Sys.ReadInt("Skill_boss", "price", 15+itemID);
			
			if(AF.MC.getmoney()<price){
				return;
			}
			AF.MC.setmoney(AF.MC.getmoney() - price);
			AF.User.CraftList[10][12]=1.ToString();
			Reset();
			return;
		}
		// For leveled skills, lv is the next level to buy, worked out as in Reset, and the price
		// row is itemID*4+lv. Example: itemID 2 stored at 0 buys lv 1 at row 9.
		int lv=0;
		if(AF.User.bossskills[itemID]<0){
				lv=0;
			}else{
				lv = AF.User.bossskills[itemID]+1;
			}
		
		int lvPrice=AF.Sys.ReadInt("Skill_boss", "price", (itemID*4)+lv);
		if(AF.MC.getmoney()<lvPrice){
			return;
		}
		AF.MC.setmoney(AF.MC.getmoney() - lvPrice);
		AF.User.bossskills[itemID]=lv;
		// Buying a level of skill 4 sets craftnumber to twice the new level plus two, so level 1
		// gives 4.
		if(itemID==4){
			AF.User.craftnumber = (lv+1)*2;
		}
		Reset();
	}
}
