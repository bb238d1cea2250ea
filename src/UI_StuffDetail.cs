using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 員工詳細面板. stuffID is set before Reset, which redraws the photo, the name, the six attributes
/// (HP, STR, DEX, INT, VIT, LUK), the five gear slots (Onuse stuffID*5+i) and the five skill slots
/// (Stuff columns 13 to 17). Only the first Stuff[18] skill slots are open; the SwitchSkillButton
/// children of a locked slot do not work.
/// </summary>
public class UI_StuffDetail : MonoBehaviour {
	public int stuffID;
	public Image StuffPhoto;
	public Text StuffName;
	public List<Text> Attribute;
	public List<Image> Gears;
	public List<Text> GearNames;
	public List<Image> Skills;
	public List<Text> SkillNames;

	public void Reset(){
		List<string> s=AF.User.Stuff[stuffID];
		StuffPhoto.sprite=AF.item.Character[stuffID];
		StuffName.text=s[0];
		for(int i=0;i<6;i++){
			Attribute[i].text=AF.MC.GetString(314+i)+" "+int.Parse(s[1+i*2]);
		}
		for(int i=0;i<5;i++){
			if(AF.User.Onuse[stuffID*5+i]==null){
				Gears[i].enabled=false;
				GearNames[i].text=" ";
			}else{
				GearClass g=new GearClass();
				AF.UI_s.PutOnuseToGear(stuffID*5+i,ref g);
				Gears[i].enabled=true;
				Gears[i].sprite=AF.item.GearList[g.gearID];
				GearNames[i].text=AF.fomula.GearNameGenerater(g);
			}
			if(s[13+i]==999.ToString()){
				Skills[i].enabled=false;
				SkillNames[i].text=" ";
			}else{
				int sk=int.Parse(s[13+i]);
				Skills[i].enabled=true;
				Skills[i].sprite=AF.item.Skills[sk];
				SkillNames[i].text=AF.Sys.ReadString("Skill","name"+AF.Lang[AF.LanguageSetting],sk);
			}
		}
		int unlock=int.Parse(s[18]);
		foreach(SwitchSkillButton b in GetComponentsInChildren<SwitchSkillButton>(true)){
			b.GetComponent<Button>().interactable=b.SkillPosition<unlock;
		}
	}
}
