using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rules of the fight that live outside AdvantureControl: hit rate, statuses put on and ticked
/// down, passive skills, and the encounter weights of an adventure.
/// </summary>
public class RollSkill : MonoBehaviour {

	/// <summary>
	/// Base hit percentage 80; the passives 207/208/209 add 10/20/30 and stack.
	/// </summary>
	public int HitRate(List<int> skills){
		int hit = 80;
		if(skills.Contains(207)){ hit += 10; }
		if(skills.Contains(208)){ hit += 20; }
		if(skills.Contains(209)){ hit += 30; }
		return hit;
	}

	/// <summary>
	/// Sets status statusCode for turns turns, never shortening one already running. The bad
	/// statuses 0-11 do not take hold on a unit in status 15 (无敌): returns false.
	/// </summary>
	public bool PutStatusIntoStuffClass(ref StuffClass sc, int statusCode, int turns){
		if(statusCode < 12 && sc.Statu[15] > 0){
			return false;
		}
		if(sc.Statu[statusCode] < turns){
			sc.Statu[statusCode] = turns;
		}
		return true;
	}

	/// <summary>
	/// End of a turn: every running status loses one turn.
	/// </summary>
	public void RenewStatusInStuffClass(ref StuffClass sc){
		for(int i=0;i<sc.Statu.Length;i++){
			if(sc.Statu[i] > 0){
				sc.Statu[i]--;
			}
		}
	}

	/// <summary>
	/// 将被动技能加进SC: 225 強化 raises STR and 226 迅捷 raises DEX by 20 %, rounded half up.
	/// </summary>
	public void RenewPassiveSkills(ref StuffClass sc){
		if(sc.skills.Contains(225)){
			sc.Attribute[1] = (int)(sc.Attribute[1] * 1.2f + 0.5f);
		}
		if(sc.skills.Contains(226)){
			sc.Attribute[2] = (int)(sc.Attribute[2] * 1.2f + 0.5f);
		}
	}

	/// <summary>
	/// Encounter weights of the run: the assist item's kind (737-739 mine, 740-742 tree, 743-745
	/// chest, 746-748 enemy drops) and the skills 302-307 (enemy, mine, tree, chest, mimic, food)
	/// each add 10 to the weight of that encounter.
	/// </summary>
	public void RenewAdvantureControl(AdvantureControl ac, StuffClass sc){
		if(ac.assistItem >= 737 && ac.assistItem <= 739){
			ac.minerate += 10;
		}else if(ac.assistItem >= 740 && ac.assistItem <= 742){
			ac.treerate += 10;
		}else if(ac.assistItem >= 743 && ac.assistItem <= 745){
			ac.chestrate += 10;
		}else if(ac.assistItem >= 746 && ac.assistItem <= 748){
			ac.enemyrate += 10;
		}
		if(sc.skills.Contains(302)){ ac.enemyrate += 10; }
		if(sc.skills.Contains(303)){ ac.minerate += 10; }
		if(sc.skills.Contains(304)){ ac.treerate += 10; }
		if(sc.skills.Contains(305)){ ac.chestrate += 10; }
		if(sc.skills.Contains(306)){ ac.mimicorate += 10; }
		if(sc.skills.Contains(307)){ ac.foodrate += 10; }
	}
}
