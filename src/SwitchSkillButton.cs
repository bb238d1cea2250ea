/*
 * Handles one skill slot of the stuff detail panel, with SkillPosition indexing columns 13 to 17
 * of the stuff row. Click opens UI_Skill in skill mode for that stuff and slot. TakeOffSkill
 * clears the slot and redraws the panel. ShowSkillInfo shows the equipped skill's name, detail and
 * experience in the overall popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchSkillButton : MonoBehaviour {

	public int SkillPosition;

	public void Click(){
		AF.UI_s.Skill_UI.SetActive(true);
		// enemy, StuffID and SkillPo must be set before Reset, because Reset branches on enemy and
		// builds its tabs from StuffID's skills.
		AF.UI_s.Skill_UI.GetComponent<UI_Skill>().enemy=false;
		AF.UI_s.Skill_UI.GetComponent<UI_Skill>().StuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		AF.UI_s.Skill_UI.GetComponent<UI_Skill>().SkillPo=SkillPosition;
		AF.UI_s.Skill_UI.GetComponent<UI_Skill>().Reset();
	}

	public void TakeOffSkill(){
		int stuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		AF.UI_s.GetComponent<UI_shop>().UnEquipSkill(SkillPosition,stuffID);
		AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().Reset();
	}
	public void ShowSkillInfo(){
		int stuffID=AF.UI_s.Stuff_detail.GetComponent<UI_StuffDetail>().stuffID;
		// "999" marks an empty slot, so nothing is shown.
		if(AF.User.Stuff[stuffID][13+SkillPosition]==999.ToString()){
			return ;
		}
		int skillID=int.Parse(AF.User.Stuff[stuffID][13+SkillPosition]);
		int exp=0;
		string expText=null;
		if(AF.User.StuffSkill[skillID]!=null){
			exp=int.Parse(AF.User.StuffSkill[skillID][stuffID]);
		}else{
			exp=0;
		}
		// Experience 999 shows string 28 in yellow rich text instead of a count.
		if(exp==999){
			expText="<color=#ffff00ff>"+AF.MC.GetString(28)+"</color>";
		}else{
			expText="EXP "+exp+" / "+AF.Sys.ReadInt("Skill","exp",skillID);
		}
		AF.MC.ShowOverallUI(AF.Sys.ReadString("Skill","name"+AF.Lang[AF.LanguageSetting],skillID),
			AF.Sys.ReadString("Skill","detail"+AF.Lang[AF.LanguageSetting],skillID)+"\n"+expText,
			AF.Sys.ReadString("Language",AF.Language[AF.LanguageSetting],18));
	}
}
