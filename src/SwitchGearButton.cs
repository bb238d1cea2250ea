/*
 * Drives the buttons of one gear slot on the stuff detail panel, with code as the slot index.
 * button picks a storage filter from the slot and the stuff's skills and opens the storage list.
 * unequip removes the slot's gear and redraws the detail panel. displayGearDetail fills the shared
 * CraftResult panel with the equipped gear's stats. All three take the current stuff from
 * UI_StuffDetail.stuffID.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SwitchGearButton : MonoBehaviour {
	/// <summary>
	/// Slot index of this button. Gear for slot code of a stuff sits in AF.User.Onuse at
	/// stuffID*5+code, so slot 1 of stuff 3 is index 16.
	/// </summary>
	public int code;
	public void button(){//判斷對應部位可以裝哪些裝備 並開啟背包
		// Filter mode handed to DisplayStorage. Slots above 1 map straight to code+3, so slot 2
		// gives 5. Slots 0 and 1 depend on which of skills 201 to 204 the stuff has.
		int gearTable=0;
		int stuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		if(code>1){
			gearTable=code+3;
		}else{
			List<int> skills=new List<int>();
			// Columns 13 to 17 of the stuff row hold its five skill slots; entries equal to "999"
			// are skipped as empty.
			for(int i=0;i<5;i++){
				if(AF.User.Stuff[stuffID][13+i]!=999.ToString()){
					skills.Add(int.Parse(AF.User.Stuff[stuffID][13+i]));
				}
			}//找覺醒什麼裝備
			// Slot 0 checks 203 before 204, so a stuff with both skills gets 9.
			if(code==0){
				if(skills.Contains(203)){
					gearTable=9;
				}
				else if(skills.Contains(204)){
					gearTable=4;
				}
				else{
					gearTable=1;
				}
			}else if(code==1){
				// Slot 1 tests 201 and 202 first, then 203 overrides that result, so a stuff with
				// 201, 202 and 203 gets 10, not 4.
				if(skills.Contains(201)){
					if(skills.Contains(202)){
						gearTable=4;
					}else{
						gearTable=3;
					}
				}else{
					gearTable=2;
				}
				if(skills.Contains(203)){
					gearTable=10;
				}
			}else{
				gearTable=code+3;
			}
		}
		// Storage is activated before its DisplayStorage is looked up, because
		// GetComponentInChildren skips inactive objects by default and would return null. Mode and
		// GearPosition are assigned before Display(0) is called.
		AF.UI_s.Gear_result.SetActive(true);
		AF.UI_s.Storage.SetActive(true);
		AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Mode=gearTable;
		AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().GearPosition=code;
		AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Display(0);
	}
	public void unequip(){//卸下裝備
		int stuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		// The detail panel is reset after UnEquipGear so it redraws from the changed slot data.
		AF.UI_s.UnEquipGear(stuffID,code);
		AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();
	}
	public void displayGearDetail(){
		int stuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		// An empty slot does nothing, which also keeps the int.Parse calls below from reading a
		// null row.
		if(AF.User.Onuse[stuffID*5+code]==null){
			return;
		}
		AF.UI_s.Gear_result.SetActive(true);
		// The shared CraftResult panel is laid out for viewing equipped gear: stats, growth,
		// skill, detail and crafter are shown, the second button is hidden and the first is
		// resized.
		AF.UI_s.Gear_result.transform.FindChild("Background").GetComponent<Image>().color=new Color(1,1,1,0.5f);
		AF.UI_s.Storage.SetActive(false);
		CraftResult c=AF.UI_s.Gear_result.GetComponentInChildren<CraftResult>();
		c.GearMATK.gameObject.SetActive(true);
		c.Grow.transform.parent.gameObject.SetActive(true);
		c.Skill.transform.parent.gameObject.SetActive(true);
		c.Detail.gameObject.SetActive(true);
		c.Crafter.gameObject.SetActive(true);
		c.Button.transform.parent.GetComponent<RectTransform>().sizeDelta=new Vector2(135,30);
		c.Button1.transform.parent.gameObject.SetActive(false);
		c.gameObject.transform.position=new Vector3(0,-11,0);
		c.titleText.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta=new Vector2(150,34);
		c.titleText.transform.parent.gameObject.GetComponent<RectTransform>().localPosition=new Vector2(76,160);
		c.titleText.text=AF.MC.GetString(55);
		int gearID=int.Parse(AF.User.Onuse[stuffID*5+code][0]);
		AF.UI_s.Gear_result.GetComponentInChildren<CraftResult>().gearID=gearID;
		c.Display.sprite=AF.item.GearList[gearID];
		// IDs from GearCode[7] up take the accessory path here and in the attack and magic text
		// below. For other gear, column 16 of the gear table picks the hand label, and values
		// other than 1 and 2 leave the old text in place.
		if(gearID>=AF.GearCode[7]){
			c.hand.text=" ";//裝飾品不用雙手
		}else{
			switch(int.Parse(AF.Sys.Gear[gearID][16])){
			case 1:
				c.hand.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],3);
				break;
			case 2:
				c.hand.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],4);
				break;
			}
		}
		GearClass _g=new GearClass();
		// _g is passed by ref, and its fields are read afterwards for the name, attack, magic and
		// crafter.
		AF.UI_s.PutOnuseToGear(stuffID*5+code,ref _g);
		c.GearName.text=AF.fomula.GearNameGenerater(_g);
		// && binds tighter than ||, so this tests (GearCode[10] <= gearID < GearCode[11]) or (801
		// <= gearID < 850). For those IDs, ATKmin is an offset into the string IDs: ATKmin 2 and
		// ATKmax 5 show string 316 followed by " + 5".
		if(gearID>=AF.GearCode[10]&&gearID<AF.GearCode[11]||gearID>=801&&gearID<850){
			c.GearATK.text=AF.MC.GetString(314+_g.ATKmin)+" + "+_g.ATKmax;
		}else if(gearID>=AF.GearCode[7]){
			c.GearATK.text=AF.MC.GetString(323)+" "+_g.ATKmin+"-"+_g.ATKmax;
		}else{
			c.GearATK.text=AF.MC.GetString(324)+" "+_g.ATKmin+"-"+_g.ATKmax;
		}
		// Magic 0 hides the magic line and the sprite outline. Otherwise magic-1 indexes
		// AF.MagicColor, so magic 1 uses the first colour.
		if(_g.magic==0){
			c.GearMATK.text=" ";
			c.Display.GetComponent<SpriteOutline>().enabled=false;
		}else{
			if(gearID>=AF.GearCode[10]&&gearID<AF.GearCode[11]||gearID>=801&&gearID<850){
				// mATK_min selects one of four formats here; a value outside 0 to 3 leaves the
				// text unchanged.
				switch(_g.mATK_min){
				case 0:
					c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(324)+" "+_g.mATK_max;//魔攻類別 0加魔攻點數 1加魔攻% 2加魔防點數 3加魔防%
					break;
				case 1:
					c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(324)+" "+_g.mATK_max+"%";
					break;
				case 2:
					c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(323)+" "+_g.mATK_max;
					break;
				case 3:
					c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(323)+" "+_g.mATK_max+"%";
					break;
				}
			}else if(gearID>=AF.GearCode[7]){
				c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(323)+" "+_g.mATK_min+"-"+_g.mATK_max;//裝飾品魔防範圍開關
			}else{
				c.GearMATK.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],_g.magic + 4)+" "+AF.MC.GetString(324)+" "+_g.mATK_min+"-"+_g.mATK_max;
			}
			// Dividing by 255 scales the stored colour components into Unity's 0 to 1 range, so
			// 255 becomes 1.
			c.GearMATK.color=AF.MagicColor[_g.magic-1]/255;
			c.Display.GetComponent<SpriteOutline>().enabled=true;
			c.Display.GetComponent<SpriteOutline>().color=AF.MagicColor[_g.magic-1]/255;
		}
		// Gear column 12 is an offset from string 314 for the growth label, and column 11 gives
		// the level.
		c.Grow.text=AF.MC.GetString(314+(int.Parse(AF.Sys.Gear[gearID][12])))+" "+AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],11)+" lv"+AF.Sys.Gear[gearID][11];
		int sk=int.Parse(AF.Sys.Gear[gearID][13]);
		c.SkillSprite.sprite=AF.item.Skills[sk];
		int labelRow=0;
		// Finds which SkillCode band the skill ID falls in; labelRow stays 0 when sk lies outside bands 0
		// to 3.
		for(int i=0;i<4;i++){
			if(sk>=AF.SkillCode[i]&&sk<AF.SkillCode[i+1]){
				labelRow=12+i;
			}
		}
		// Skill IDs from 500 up always use Language string 346 as their label instead of the band
		// label.
		if(sk<500){
			c.Skill.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],labelRow) + "\n" +AF.Sys.ReadString("Skill","name"+AF.Lang[AF.LanguageSetting],sk);
		}else{
			c.Skill.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],346) + "\n" +AF.Sys.ReadString("Skill","name"+AF.Lang[AF.LanguageSetting],sk);
		}
		c.Detail.text=AF.Sys.Gear[gearID][5+AF.LanguageSetting];
		// Column 9 of the equipped row gives the price, and column 0 of the crafter's stuff row
		// gives the crafter name.
		c.Price.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],16) + int.Parse(AF.User.Onuse[stuffID*5+code][9]);
		c.Crafter.text=AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],17)+" "+AF.User.Stuff[_g.crafter][0];
		c.Button.text=AF.MC.GetString(18);
		c.SkillExp.gameObject.SetActive(true);
		// Experience is read from StuffSkill[sk][stuffID], and a missing row counts as 0. The
		// value 999 shows string 28 in yellow instead of a count; 40 shows "EXP 40 / " followed by
		// the skill's exp.
		int exp=0;
		if(AF.User.StuffSkill[sk]!=null){
			exp=int.Parse(AF.User.StuffSkill[sk][stuffID]);
		}else{
			exp=0;
		}
		if(exp==999){
			c.SkillExp.text=AF.MC.GetString(28);
			c.SkillExp.color=Color.yellow;
		}else{
			c.SkillExp.text="EXP "+exp+" / "+AF.Sys.ReadInt("Skill","exp",sk);
			c.SkillExp.color=Color.white;
		}
	}
}
