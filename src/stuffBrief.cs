/*
 * Shows a brief card for one stuff from its StuffBriefClass data and toggles whether the stuff
 * works. Reset copies the name and stats into the text fields and, when the stuff is working,
 * names its item and colors stats by item code. workButton either withdraws the stuff through
 * AF.MC.RedrawStuffFromWork or places it through PutStuffIntoGame, keeping the card and its SBC
 * fields in step. It then resets the craft tables and the overview's display.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class StuffBrief : MonoBehaviour {

	public int StuffID;
	public Image stuffSprite;
	public List<Text> StuffDetail;
	
	public StuffBriefClass SBC;
	
	public Button B_detail;
	
	public bool working;
	public int itemCode;
	
	
	public void Reset(){
		StuffID=SBC.StuffID;
		stuffSprite.sprite=AF.item.Character[StuffID];
		StuffDetail[0].text=AF.User.Stuff[StuffID][0];
		if (AF.LanguageSetting == 0) {
				StuffDetail [0].fontSize = 12;
			} else {
				StuffDetail [0].fontSize = 14;
			}
		B_detail.GetComponentInChildren<Text>(true).text=AF.MC.GetString(22);
		StuffDetail[1].text=SBC.STR.ToString();
		StuffDetail[2].text=SBC.DEX.ToString();
		StuffDetail[3].text=SBC.INT.ToString();
		StuffDetail[4].text=SBC.VIT.ToString();
		
		StuffDetail[1].color = Color.white;
		StuffDetail[2].color = Color.white;
		StuffDetail[3].color = Color.white;
		StuffDetail[4].color = Color.white;
		
		StuffDetail[5].text=AF.MC.GetString(92);		
		StuffDetail[6].text=AF.MC.GetString(189);		
		
		if(SBC.Work){
			working=true;
			itemCode=SBC.ItemCode;
			// The gear row is 1101 + itemCode*4 + level−1, where level is the slot's stored text,
			// and column 1+LanguageSetting picks the language. Example: itemCode 2 with stored "1"
			// gives row 1109.
			StuffDetail[5].text= AF.Sys.Gear[1101+itemCode*4+ (int.Parse(AF.User.ShopItem[SBC.ItemID][itemCode])-1) ][1+AF.LanguageSetting];
			if (AF.LanguageSetting == 0) {
				StuffDetail [5].fontSize = 12;
			} else {
				StuffDetail [5].fontSize = 14;
			}
			StuffDetail[6].text=AF.MC.GetString(188);			
			// Code 0 colors text 4 green, code 4 colors texts 1–4 yellow, and any other code
			// colors the text with the same index green.
			switch(itemCode){
				case 0:StuffDetail[4].color = Color.green;break;
				case 4:for(int i=1;i<=4;i++){
						StuffDetail[i].color = Color.yellow;
				}break;
				default:StuffDetail[itemCode].color = Color.green;break;
			}
			
			
		}
		
	}
	
	public void ShowStuffDetail(){

		AF.UI_s.Stuff_detail.SetActive(true);
		AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID=StuffID;
		AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();
	}
	
	public void workButton(){
		int tutorial=AF.User.tutorial;
		// In tutorial steps 7–9 the button only acts once the tutor panel's ManualClose is set.
		if(tutorial==7 || tutorial==8 || tutorial==9){
			if(!AF.UI_s.Tutor_UI.GetComponent<TutorUI>().ManualClose){
				return;
			}
		}
		
		
		if (working){
		//drop
			
			
			if (itemCode == 4) {
				GameObject[] hay = GameObject.FindGameObjectsWithTag("hay");
				foreach (GameObject item in hay) {
					if (item.GetComponent<CraftControl>().crafting && item.GetComponent<CraftControl>().StuffID==StuffID){
						return;
					}
				}
			}
			
			AF.MC.RedrawStuffFromWork(StuffID);
			SBC. Work=false;
			SBC.ItemCode=-1;
			SBC.ItemID=0;
			working=false;
			
		}else{
		//put in to system
			int code=-1; //Code
			int id=0;  //id

			// PutStuffIntoGame fills code and id by reference. If code is still -1, the stuff was
			// not placed and the card stays idle.
			AF.MC.PutStuffIntoGame(StuffID, ref code, ref id);

			if(code!=-1){
				SBC.Work=true;
				SBC.ItemCode=code;
				SBC.ItemID=id;
				working=true;
			}
		}
		
		AF.MC.ResetCraftTables();
		AF.UI_s.Stuff_Overview.GetComponent<StuffOverview>().DS.ResetExist();
	}
	
}
/// <summary>
/// Plain data for one card. Work false with ItemCode -1 means the stuff is not placed, and ItemID
/// is the ShopItem slot used to look up the item level.
/// </summary>
public class StuffBriefClass{
	public int StuffID;
	public string Name;
	public int STR;
	public int DEX;
	public int INT;
	public int VIT;
	public bool Work;
	public int ItemID;
	public int ItemCode=-1;
	

}
