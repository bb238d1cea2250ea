/*
 * Runs the skill book and, when enemy is set, the enemy book in one panel. Reset builds up to five
 * tabs from what is unlocked. ChangeTab passes a tab's band index to DisplaySkills, and
 * DisplaySkillDetail fills the detail pane for a chosen ID. ChangeSkill equips the displayed skill
 * into slot SkillPo. Callers set enemy, StuffID and SkillPo before Reset.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_Skill : MonoBehaviour {
//這個是技能一覽的王
//全部都做在裡面
	public int StuffID;
	/// <summary>
	/// Skill slot index; ChangeSkill writes it as column 13+SkillPo of the stuff row.
	/// </summary>
	public int SkillPo;
	public Text title;
	/// <summary>
	/// Tab buttons: indices 0 to 4 serve the skill book and 5 onward serve the enemy book.
	/// </summary>
	public List<GameObject> Buttons;
	public DisplaySkills DS;
	public Text skillName;//現有技能列表
	public Text skillCode;
	public Text skillDetail;
	public Image skillImage;
	/// <summary>
	/// Last ID shown by DisplaySkillDetail; ChangeSkill and ShowEnemyMaterial act on it.
	/// </summary>
	public int DisplayingSkillID;
	public Text skillExp;

	//for enemyskill
	public bool enemy;
	public GameObject enemyDisplay;
	public GameObject skillDisplay;
	public List<Text> enemy_texts;
	public List<Image> enemy_images;
	public bool hard;
	public void Reset(){
		if(enemy){
			title.text=AF.MC.GetString(63);//士兵書
			enemyDisplay.SetActive(true);
			skillDisplay.SetActive(false);
			List<bool> enables=new List<bool>();
			for(int i=0;i<5;i++){
				enables.Add(false);
			}
			foreach(GameObject g in Buttons){
				g.SetActive(false);
			}
			// Enemy tab i covers Advanture entries i, i+4, ..., i+28 for i up to 3, and entries 32
			// to 39 for tab 4. A tab is enabled when any of columns 15 to 21 in one of its entries
			// is above 0.
			for(int i=0;i<5;i++){
				for(int j=0;j<8;j++){
					int id=0;
					if(i==4){
						id=j+32;
					}else{
						id=j*(4)+i;
					}
					if(AF.User.Advanture[id]!=null){
						if(enables[i]==false){
							for(int k=15;k<=21;k++){
								if(int.Parse(AF.User.Advanture[id][k])>0){
									enables[i]=true;
								}
							}
						}
					}
				}
			}
			// Enabled tabs fill buttons from index 5 upward without gaps. The fifth button shown
			// gets string 350, and the others get 35+i.
			int n=0;
			for(int i=0;i<5;i++){
				if(enables[i]){
					if(n==4){
						Buttons[n+5].SetActive(true);
						Buttons[n+5].GetComponentInChildren<Text>().text=AF.MC.GetString(350);
						Buttons[n+5].GetComponent<SkillTabButton>().SkillCode=i;
					}else{
						Buttons[n+5].SetActive(true);
						Buttons[n+5].GetComponentInChildren<Text>().text=AF.MC.GetString(35+i);
						Buttons[n+5].GetComponent<SkillTabButton>().SkillCode=i;
					}
					n++;
				}
			}
			ChangeTab(5);
		}else{
			if(AF.User.tutorial==8){
				AF.MC.SetTutorUI(21);
			}
			title.text=AF.MC.GetString(56);//技能書
			enemyDisplay.SetActive(false);
			skillDisplay.SetActive(true);
			List<bool> enables=new List<bool>();
			for(int i=0;i<5;i++){
				enables.Add(false);
			}
			foreach(GameObject g in Buttons){
				g.SetActive(false);
			}
			// A band is enabled when the stuff has a skill in it with experience 999, or has a
			// skill in it equipped. Band j spans SkillCode[j] to SkillCode[j+1].
			for(int i=0;i<AF.User.StuffSkill.Length;i++){
				if(AF.User.StuffSkill[i]!=null){
					if(int.Parse(AF.User.StuffSkill[i][StuffID])==999){
						for(int j=0;j<5;j++){
							if(enables[j]==false&&i>=AF.SkillCode[j]&&i<AF.SkillCode[j+1]){
								enables[j]=true;
							}
						}
					}
				}
			}
			List<int> current_skill=AF.UI_s.StuffEquipmentSkill(StuffID);
			foreach(int cS in current_skill){
				for(int j=0;j<5;j++){
					if(cS>=AF.SkillCode[j]&&cS<AF.SkillCode[j+1]){
						enables[j]=true;
					}
				}
			}
			// Buttons are packed, and each keeps its band in SkillCode. With bands 1 and 3
			// enabled, band 1 goes on Buttons[0] and band 3 on Buttons[1].
			int n=0;
			for(int i=0;i<5;i++){
				if(enables[i]){
					Buttons[n].SetActive(true);
					if(i==4){
						Buttons[n].GetComponentInChildren<Text>().text=AF.MC.GetString(347);
					}else{
						Buttons[n].GetComponentInChildren<Text>().text=AF.MC.GetString(93+i);
					}
					Buttons[n].GetComponent<SkillTabButton>().SkillCode=i;
					n++;
				}
			}
			// With no band enabled, the panel shows a message and closes before ChangeTab runs.
			if((!enables[0])&&(!enables[1])&&(!enables[2])&&(!enables[3])&&(!enables[4])){
				AF.MC.ShowOverallUI(AF.MC.GetString(47),AF.MC.GetString(27),AF.MC.GetString(18));
				Close();
				return;
			}
			ChangeTab(0);
		}
	}
	public void ChangeTab(int TabID){
		foreach(GameObject g in Buttons){
			g.GetComponent<Button>().interactable=true;
		}
		// The selected tab is made non-interactable to mark it as current, and the rest are
		// re-enabled.
		Buttons[TabID].GetComponent<Button>().interactable=false;
		DS.Display(Buttons[TabID].GetComponent<SkillTabButton>().SkillCode);
	}
	public void DisplaySkillDetail(int skillID){
		if(enemy){
			DisplayingSkillID=skillID;
			// Enemy sprite index: 178 uses 79, IDs from 200 subtract 200 and IDs from 100 subtract
			// 100, so 215 uses Enemys[15].
			if(skillID==178){
				enemy_images[0].sprite=AF.item.Enemys[79];
			}else if(skillID>=200){
				enemy_images[0].sprite=AF.item.Enemys[skillID-200];
			}else if(skillID>=100){
				enemy_images[0].sprite=AF.item.Enemys[skillID-100];
			}else{
				enemy_images[0].sprite=AF.item.Enemys[skillID];
			}
			enemy_texts[0].text=AF.Sys.ReadString("enemy","name"+AF.Lang[AF.LanguageSetting],skillID);
			int m=AF.Sys.ReadInt("enemy","magic",skillID);
			// Magic 0 shows string 44 in white; otherwise string 4+m is shown in
			// AF.MagicColor[m-1].
			if(m==0){
				enemy_texts[1].text=AF.MC.GetString(44);
				enemy_texts[1].color=Color.white;
			}else{
				enemy_texts[1].text=AF.MC.GetString(4+m);
				enemy_texts[1].color=AF.MagicColor[m-1]/255;
			}
			enemy_texts[2].text=AF.Sys.ReadString("enemy","detail"+AF.Lang[AF.LanguageSetting],skillID);
			ShowEnemyMaterial();
			return;
		}
		skillName.text=AF.Sys.ReadString("Skill","name"+AF.Lang[AF.LanguageSetting],skillID);//左上的技能名稱
		
		// Band 4 sets no label, so skillCode keeps the text from the previous skill shown.
		for(int i=0;i<5;i++){//label of skill
			if(skillID>=AF.SkillCode[i]&&skillID<AF.SkillCode[i+1]){
				if(i==4){
					continue;
				}else{
					skillCode.text=AF.MC.GetString(12+i);//技能中的是 攻防技 秘技 共技 補技 木技
				}
			}
		}
		skillImage.sprite=AF.item.Skills[skillID];
		skillDetail.text=AF.Sys.ReadString("Skill","detail"+AF.Lang[AF.LanguageSetting],skillID);
		DisplayingSkillID=skillID;
		int exp=0;
		// A missing StuffSkill row counts as 0 experience.
		if(AF.User.StuffSkill[skillID]!=null){
			exp=int.Parse(AF.User.StuffSkill[skillID][StuffID]);
		}else{
			exp=0;
		}
		if(exp==999){
			skillExp.text=AF.MC.GetString(28);
			skillExp.color=Color.yellow;
		}else{
			skillExp.text="EXP "+exp+" / "+AF.Sys.ReadInt("Skill","exp",skillID);
			skillExp.color=Color.white;
		}
	}
	void ShowEnemyMaterial(){
		for(int i=0;i<3;i++){
			// Drop i is shown only when column 1+i of the enemy's EnemyAvailable row is "1". Any
			// other value, or any exception such as a missing row, shows the unknown sprite and
			// string 91.
			try{
				if(AF.User.EnemyAvailable[DisplayingSkillID][1+i]==1.ToString()){
					int dropID=AF.Sys.ReadInt("enemy","item"+i,DisplayingSkillID);
					enemy_images[i+1].sprite=AF.item.GearList[dropID];
					enemy_texts[3+i].text=AF.Sys.Gear[dropID][1+AF.LanguageSetting];
				}else{
					enemy_images[i+1].sprite=AF.item.sprite_unknow;
					enemy_texts[3+i].text=AF.MC.GetString(91);
				}
			}catch{
				enemy_images[i+1].sprite=AF.item.sprite_unknow;
				enemy_texts[3+i].text=AF.MC.GetString(91);
			}
		}
	}
	public void ChangeSkill(){
		//判斷能不能換，如果不能就return。
		List<int> stuffSkill=AF.StuffDB.StuffSkills(StuffID);
		// A skill the stuff already has is refused with message 50.
		if(stuffSkill.Contains(DisplayingSkillID)){
			AF.MC.ShowOverallUI(AF.MC.GetString(47),AF.MC.GetString(50),AF.MC.GetString(18));
			return;
		}
		// The old skill in slot SkillPo comes off first, and if UnEquipSkill returns false nothing
		// else happens.
		if(!AF.UI_s.UnEquipSkill(SkillPo,StuffID)){
			return;
		}
		// For 203, gear in slot 1 is removed, and so is slot 0 gear that is at or above
		// GearCode[7] or marked 2 in column 16. A failed step returns without putting back the
		// skill already removed.
		if(DisplayingSkillID==203){//劍聖，須evaluate有無雙手劍
			if(AF.User.Onuse[StuffID*5+1]!=null){//如果有上左手道具且不能解除，終止。
				if(!AF.UI_s.UnEquipGear(StuffID,1)){
					return;//檢查我有沒有已裝備的左手，無法解除就return;
				}	
			}

			if(AF.User.Onuse[StuffID*5]!=null){
				int gearID=int.Parse(AF.User.Onuse[StuffID*5][0]);
				if(gearID>=AF.GearCode[7]){//裝飾品
					if(!AF.UI_s.UnEquipGear(StuffID,0)){
						return;
					}
				}else if(int.Parse(AF.Sys.Gear[gearID][16])==2){
					if(!AF.UI_s.UnEquipGear(StuffID,0)){
						return;//檢查我有沒有已裝備的右手，無法解除就return;
					}
				}
			}
		}
		// The new ID is written only after every check passes, and CheckSkills and the detail
		// reset run afterwards so they see it.
		AF.User.Stuff[StuffID][13+SkillPo]=DisplayingSkillID.ToString();
		AF.UI_s.CheckSkills(StuffID);
		AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();
		// Tutorial step 8 advances to 9 here, and the detail and overview panels are hidden.
		if(AF.User.tutorial==8){
			AF.User.tutorial=9;
			AF.MC.SetTutorUI(23);
			AF.UI_s.tutorial(5);
			AF.UI_s.Stuff_detail.SetActive(false);
			AF.UI_s.Stuff_Overview.SetActive(false);
		}
		AF.MC.ResetCraftTables();
		Close();
	}
	public void Close(){
		if(enemy){
			AF.UI_s.Book_new.SetActive(false);
		}
		gameObject.SetActive(false);
	}
	void OnDisable(){
		// Book_new is also hidden here, so deactivating the panel by any path hides it.
		if(enemy){
			AF.UI_s.Book_new.SetActive(false);
		}
	}

}
