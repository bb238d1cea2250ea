/*
 * Runs one round of a turn-based fight between the player's unit (Mystuff, shown by Stuff) and the
 * current enemy (Myenemy, shown by GOs[position]) as chained Unity coroutines. FightNewTurn rolls
 * a skill for each side and decides who acts first. It then runs FightAct for each side in that
 * order, checking after every action for a knocked-out side, and finally starts the next turn by
 * calling itself. FightAct applies status effects and the single held assistItem, then either
 * makes a plain attack through MeleeAttack or hands the rolled skill to the melee, magic or other
 * skill coroutines. Every turn and every action first checks the shared pullout flag; when it is
 * set, all coroutines on this behaviour stop and PullOut runs instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class AdvantureControl : MonoBehaviour {
/// <summary>
/// Each turn is started from inside the previous one with yield return StartCoroutine, so turns
/// nest. The chain ends only through a yield break after a side reaches 0 HP, or through
/// StopAllCoroutines when pulling out.
/// </summary>
IEnumerator FightNewTurn ()
{
		// Positions are saved as offsets from the base object so that at the end of the turn both
		// units can be put back relative to wherever the base is then.
		Vector3 enemyPosition = GOs[position].transform.position - UA.AdvantureBase[itemID].transform.position ;
		Vector3 StuffPosition = Stuff.transform.position - UA.AdvantureBase[itemID].transform.position ;
		if(pullout)
		{
			// StopAllCoroutines also stops the nested turn chain that is waiting on this
			// coroutine, so PullOut must be started after it, not before.
			StopAllCoroutines ();
			StartCoroutine(PullOut());
			yield break ;
		}
		// One roll per side drives both the turn order below and the action FightAct performs.
		// FightAct treats -1 as a plain attack.
		int skillStuff = rollSkills (Mystuff);
		int skillEnemy = rollSkills (Myenemy);
		// new bool() is false, so the enemy goes first unless a branch below sets it.
		bool AttackOrder = new bool();
		//speeder
		if(skillStuff == 415 || skillStuff == 416 || skillEnemy == 415 || skillEnemy== 416 || skillStuff == 419 || skillStuff == 420 || skillStuff == 421 || skillEnemy == 419 || skillEnemy== 420 || skillEnemy == 421 || skillEnemy == 427
			|| skillStuff == 427 || skillEnemy == 428 || skillStuff == 428 || skillStuff == 436 || skillEnemy == 436)
		{
			//かわして！
			if(skillStuff == 415 || skillStuff == 416 || skillStuff == 419 || skillStuff == 420 || skillStuff == 421 || skillStuff == 427 || skillStuff == 428 || skillStuff == 436)
			{
				// If either side rolled a speed skill, the side that holds one acts first. If both
				// did, the player wins because its roll is tested first. For example, player 427
				// against enemy 415 gives true. This branch is tested before skills 16/17, so a
				// speed skill overrides them.
				AttackOrder = true ;
			}else{
				AttackOrder = false ;
			}
		}
		//Meteoritefacer
		else if(skillStuff == 16 || skillStuff == 17 || skillEnemy == 16 || skillEnemy== 17)
		{
			//new class
			StuffClass Mystuff_new = new StuffClass ();
			// Skills 16 and 17 change only Attribute[2] on these two new objects, which PutSCinSC
			// fills from the fighters. Only the new objects are passed to AttackFirst.
			StuffClass Myenemy_new = new StuffClass ();
			//repopulation
			AF.StuffDB.PutSCinSC(ref Mystuff_new , Mystuff);
			AF.StuffDB.PutSCinSC(ref Myenemy_new , Myenemy);
			//new speed
			//stuff
			if(skillStuff == 16)
			{
				// Halves the value and rounds: 7 becomes (int)(3.5+0.5) = 4, and 1 becomes 1.
				Mystuff_new.Attribute[2] = (int)(Mystuff_new.Attribute[2]*0.5f +0.5);
			}else if(skillStuff == 17)
			{
				Mystuff_new.Attribute[2] = 0 ;
			}
			//enemy
			if(skillEnemy == 16)
			{
				Myenemy_new.Attribute[2] = (int)(Myenemy_new.Attribute[2]*0.5f +0.5);
			}else if(skillEnemy == 17)
			{
				Myenemy_new.Attribute[2] = 0 ;
			}
			// Runs when either side rolled 16 or 17. A side that rolled neither keeps its
			// Attribute[2] unchanged in the new object.
			AttackOrder = AF.fomula.AttackFirst(Mystuff_new , Myenemy_new ) ;
		}
		//etc
		else{
			//usual
			AttackOrder = AF.fomula.AttackFirst(Mystuff , Myenemy ) ;
		}
		//取消先行攻击的意外技能
		if(Mystuff.skills.Contains(206)){
			// Skill 206 on the player overrides every ordering rule above, including an enemy
			// speed skill.
			AttackOrder = true ;
		}
		if(AttackOrder){
			// Each action is followed by the same checks in a fixed order: skill 269 on the
			// player, the player's defeat, skill 269 on the enemy, then the enemy's defeat. The
			// player is checked first, so if both end at 0 HP the fight counts as failed.
			yield return StartCoroutine(FightAct(true , skillStuff , false));//法师先攻
			if(Mystuff.HP <=0 && Mystuff.skills.Contains(269))//迷雾斗篷
			{
				// CheckSkill269 runs before the HP test, so whatever it does to HP decides whether
				// Failed follows.
				yield return StartCoroutine(CheckSkill269 (Mystuff , Stuff));
			}
			if(Mystuff.HP <=0)
			{
				Failed();
				yield break ;
			}
			if(Myenemy.HP <= 0 && Myenemy.skills.Contains(269)){
				yield return StartCoroutine(CheckSkill269 (Myenemy, GOs [position]));
			}
			if(Myenemy.HP <= 0 )
			{
				// After the enemy dies, the player's status is recalculated and redrawn and skill
				// 270 is checked for the player only. The turn chain then ends without starting a
				// new turn.
				yield return StartCoroutine(DestroyEnemy());
				AF.RS.RenewStatusInStuffClass(ref Mystuff);
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				yield return StartCoroutine(CheckSkill270 (Mystuff, Stuff));
				yield break ;
			}
			// The enemy's second action still passes conter=false, so it goes through blindness
			// and poison like a normal action.
			yield return StartCoroutine(FightAct(false ,skillEnemy , false));//敌方反击
			if(Mystuff.HP <=0 && Mystuff.skills.Contains(269))//迷雾斗篷
			{
				yield return StartCoroutine(CheckSkill269 (Mystuff , Stuff));
			}
			if(Mystuff.HP <=0)
			{
				Failed();
				yield break ;
			}
			if(Myenemy.HP <= 0 && Myenemy.skills.Contains(269)){
				yield return StartCoroutine(CheckSkill269 (Myenemy, GOs [position]));
			}
			if(Myenemy.HP <= 0 )
			{
				yield return StartCoroutine(DestroyEnemy());
				AF.RS.RenewStatusInStuffClass(ref Mystuff);
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				yield return StartCoroutine(CheckSkill270 (Mystuff, Stuff));
				yield break ;
			}
		}else{
			// Mirror of the branch above, with the enemy acting before the player. The same four
			// checks follow each action.
			yield return StartCoroutine(FightAct(false ,skillEnemy , false));//敌方反击
			if(Mystuff.HP <=0 && Mystuff.skills.Contains(269))//迷雾斗篷
			{
				yield return StartCoroutine(CheckSkill269 (Mystuff , Stuff));
			}
			if(Mystuff.HP <=0)
			{
				Failed();
				yield break ;
			}
			if(Myenemy.HP <= 0 && Myenemy.skills.Contains(269)){
				yield return StartCoroutine(CheckSkill269 (Myenemy, GOs [position]));
			}
			if(Myenemy.HP <= 0 )
			{
				yield return StartCoroutine(DestroyEnemy());
				AF.RS.RenewStatusInStuffClass(ref Mystuff);
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				yield return StartCoroutine(CheckSkill270 (Mystuff, Stuff));
				yield break ;
			}
			yield return StartCoroutine(FightAct(true , skillStuff , false));//法师先攻
			if(Mystuff.HP <=0 && Mystuff.skills.Contains(269))//迷雾斗篷
			{
				yield return StartCoroutine(CheckSkill269 (Mystuff , Stuff));
			}
			if(Mystuff.HP <=0)
			{
				Failed();
				yield break ;
			}
			if(Myenemy.HP <= 0 && Myenemy.skills.Contains(269)){
				yield return StartCoroutine(CheckSkill269 (Myenemy, GOs [position]));
			}
			if(Myenemy.HP <= 0 )
			{
				yield return StartCoroutine(DestroyEnemy());
				AF.RS.RenewStatusInStuffClass(ref Mystuff);
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				yield return StartCoroutine(CheckSkill270 (Mystuff, Stuff));
				yield break ;
			}
		}
		// Reached only when both sides survived both actions. Skill 270 is checked for each side
		// and both statuses are recalculated before the units return to their saved offsets.
		yield return StartCoroutine(CheckSkill270 (Mystuff, Stuff));
		yield return StartCoroutine(CheckSkill270 (Myenemy, GOs [position]));
		AF.RS.RenewStatusInStuffClass(ref Mystuff);
		AF.RS.RenewStatusInStuffClass(ref Myenemy);
		MyStuffStatus.GetComponent<Self_showstatus>().Renew();
		GOs[position].transform.position = enemyPosition + UA.AdvantureBase[itemID].transform.position;
		Stuff.transform.position = StuffPosition + UA.AdvantureBase[itemID].transform.position;
		// Starts the next turn, which rolls new skills and decides the order again.
		yield return StartCoroutine(FightNewTurn());
}
/// <summary>
/// IsStuff picks the acting side. conter skips the blindness and poison checks and is passed on to
/// the attack coroutines.
/// </summary>
IEnumerator FightAct(bool IsStuff , int skill , bool conter)
	{
		if(pullout)
		{
			StopAllCoroutines ();
			StartCoroutine(PullOut());
			yield break ;
		}
		// Any effect that costs the turn clears act. It stays false for the rest of the method,
		// which blocks item use, the confusion, silence and rage checks, and the final attack.
		bool act = true ;
		//★Stuffはどっちの行動か伝える
		StaffAct = IsStuff ;
		bool hitSelf = false;
		// thisSC and thisGO point to the acting side, and critical is rolled against the other
		// side.
		StuffClass thisSC = new StuffClass ();
		bool critical = false;
		GameObject thisGO;
		if(IsStuff) 
		{
			thisSC = Mystuff;
			thisGO = Stuff;
			critical = AF.fomula.CriticalCauculate(thisSC , Myenemy);
		}
		else
		{
			thisSC = Myenemy ;
			thisGO = GOs [position];
			critical = AF.fomula.CriticalCauculate(thisSC , Mystuff);
		}
		if(thisSC.Statu[23] > 0)
		{
			// Statu[23] forces a plain attack that is always critical and is cleared after one
			// use. Statu[29], [30] and [31] only force a plain attack.
			skill = -1 ;
			critical = true ;
			thisSC.Statu[23] = 0 ;
		}else if(thisSC.Statu[29] > 0 || thisSC.Statu[30] > 0 || thisSC.Statu[31] > 0){
			skill = -1 ;
		}
		//***アイテム効果
		//アスリコン
		if(assistItem == 735 && IsStuff)
		{
			// Item 735 is tried before every status check and clears Statu[0] through Statu[6] at
			// once. Each item block plays the grab animation, text and particle, applies its
			// effect, and sets assistItem to -1 so the item works only once, then calls
			// RenewStuffWeapon.
			if(Mystuff.Statu[0] > 0 || Mystuff.Statu[1] > 0 || Mystuff.Statu[2] > 0 || Mystuff.Statu[3] > 0 || Mystuff.Statu[4] > 0 || Mystuff.Statu[5] > 0|| Mystuff.Statu[6] > 0)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				for(int a=0; a<=6; a++)
				{
					Mystuff.Statu[a] = 0 ;
				}
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}
		}
		// Counter actions skip the blindness and poison checks.
		if(!conter){
			//***暗闇状態
			if(thisSC.Statu[7] == 1)
			{
				//テキスト
				//delay
				yield return new WaitForSeconds (0.5f);
				yield return StartCoroutine(ShowText( AF.MC.GetString(122)+ thisSC.Name + "!")) ;
				//damage
				int damage = thisSC.HP ;
				// When Statu[7] equals 1, the actor takes damage equal to its current HP through
				// InstantKill and the action ends. The turn checks in FightNewTurn then handle the
				// death.
				yield return StartCoroutine(InstantKill(thisGO , thisSC, thisSC, false, damage));
				//terminate
				act = false ;
				yield break ;
			}else if(thisSC.Statu[7] > 1 ){
				// A higher Statu[7] only shows a countdown of Statu[7]-1; for example, 3 shows 2.
				// The value is not lowered in this method.
				yield return StartCoroutine(ShowText( thisSC.Name + AF.MC.GetString(123)+  (thisSC.Statu[7]-1).ToString() + AF.MC.GetString(124))) ;
			}
			//***毒
			if(thisSC.Statu[0] > 0 )
			{
				//***アイテム効果
				//アンチドート
				if(assistItem == 729 && IsStuff)
				{
					//どうぐ
					CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
					//Text
					yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
					//Partical
					InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
					//とる
					CA.Animate_start(1f , "right_still") ;
					//回復
					Mystuff.Statu[0] = 0 ;
					//Renew
					MyStuffStatus.GetComponent<Self_showstatus>().Renew();
					//アイテム使用済み
					assistItem = -1 ;
					RenewStuffWeapon();
				}
				else{
					//テキスト
					//delay
					yield return new WaitForSeconds (0.5f);
					yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(108))) ;
					//ダメージ
					if(thisSC.skills.Contains(292))
					{
						yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(125))) ;
						// With skill 292, poison heals by the same 10% of Attribute[0] that it
						// would otherwise deal as damage.
						yield return StartCoroutine(ShowGetHeal(thisGO , thisSC, (int)(thisSC.Attribute[0] *0.1f + 0.5f) ,false)) ;
					}else{
						// Poison takes 10% of Attribute[0], rounded, with a minimum of 1, but it
						// can never kill. Attribute[0]=120 at HP 5 gives 12, capped to 4, leaving
						// HP 1. At HP 1 the damage becomes 0.
						int damage = (int)(thisSC.Attribute[0] *0.1f + 0.5f) ;
						if(damage == 0) damage = 1 ;
						if(damage >= thisSC.HP){damage = thisSC.HP - 1 ;}
						if(thisSC.HP == 1 ){damage = 0 ;}
						yield return StartCoroutine(ShowGetHurt(thisGO , thisSC, thisSC, false , damage ,false));
						if(thisSC.HP <= 0)
						{
							act = false ;
							yield break ;
						}
					}
				}
			}
		}
		// Statu[3] and Statu[1] are tested with else-if, so only one of them is handled per
		// action, with Statu[3] first. These checks also apply to counter actions. The matching
		// item (734 or 731) cures the status and keeps act true; without it the turn is lost.
		if(thisSC.Statu[3] > 0 )
		{
			//***アイテム効果
			if(assistItem == 734 && IsStuff)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				Mystuff.Statu[3] = 0 ;
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}
			else{
				//テキスト
				//delay
				yield return new WaitForSeconds (0.5f);
				act = false ;
				yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(111))) ;
			}
		}else if(thisSC.Statu[1] > 0 )
		{
			//***アイテム効果
			//リブート
			if(assistItem == 731 && IsStuff)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				Mystuff.Statu[1] = 0 ;
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			 }
			 else{
				//テキスト
				//delay
				yield return new WaitForSeconds (0.5f);
				act = false ;
				yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(109))) ;
			}
		}
		//☆アイテム使用☆
		if(IsStuff && act && assistItem >= 726 && assistItem <= 736)
		{
			if(assistItem == 726 && Mystuff.HP <= (int)(Mystuff.Attribute[0] * 0.5f))
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				yield return StartCoroutine(ShowGetHeal(Stuff, Mystuff, (int)(Mystuff.Attribute[0] *0.3f),false)) ;
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}else if(assistItem == 727 && Mystuff.HP <= (int)(Mystuff.Attribute[0] * 0.5f))
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				yield return StartCoroutine(ShowGetHeal(Stuff, Mystuff, (int)(Mystuff.Attribute[0] *0.5f),false)) ;
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}else if(assistItem == 728 && Mystuff.HP <= (int)(Mystuff.Attribute[0] * 0.3f))
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				yield return StartCoroutine(ShowGetHeal(Stuff, Mystuff, Mystuff.Attribute[0],false)) ;
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}else if(assistItem == 730 && Mystuff.Statu[2] > 0)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				Mystuff.Statu[2] = 0 ;
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}else if(assistItem == 732 && Mystuff.Statu[4] > 0)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				Mystuff.Statu[4] = 0 ;
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}else if(assistItem == 733 && Mystuff.Statu[6] > 0)
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				Mystuff.Statu[6] = 0 ;
				//Renew
				MyStuffStatus.GetComponent<Self_showstatus>().Renew();
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			} else if(assistItem == 736 && Mystuff.HP <= (int)(Mystuff.Attribute[0] * 0.5f))
			{
				//どうぐ
				CA.ItemGrabWave(1f, true,false,false,AF.item.GearList[assistItem]);
				//Text
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(126) + AF.Sys.Gear[assistItem][1 + AF.LanguageSetting]));
				//Partical
				InstanPartical(AF.item.Partical_Advanture[0] , Stuff.transform.position + new Vector3(0 ,15f , 0));
				//とる
				CA.Animate_start(1f , "right_still") ;
				//回復
				yield return StartCoroutine(ShowGetHeal(Stuff, Mystuff, (int)(Mystuff.Attribute[0] * 0.3f),false)) ;
				yield return StartCoroutine(PutStatusIntoSC(Mystuff , 12 , 3)) ;
				//アイテム使用済み
				assistItem = -1 ;
				RenewStuffWeapon();
			}
		}
		//skill should be concern
		//vanish skill field
		if(skill == -1){
			//vanishスキル関係
			if(thisSC.skills.Contains(243))
			{
				yield return StartCoroutine(ShowSkill(243 , thisSC , thisGO));
				skill = 104 ;
			}
			if(thisSC.skills.Contains(244))
			{
				yield return StartCoroutine(ShowSkill(244 , thisSC , thisGO));
				skill = 105 ;
			}
			if(thisSC.skills.Contains(245))
			{
				yield return StartCoroutine(ShowSkill(245 , thisSC , thisGO));
				skill = 106 ;
			}
		}
		//***混乱状態
		if(thisSC.Statu[2] > 0 && skill != 405 && act)
		{
			//テキスト
			//delay
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(110))) ;
			int num = Random.Range(0 , 100);
			// Random.Range(0,100) gives 0 to 99, so values 0 to 49 give a 50% chance of losing the
			// turn.
			if(num < 50)
			{
				act = false ;
				yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(112))) ;
			}
		}
		//***沈黙状態
		else if(thisSC.Statu[6] > 0 && skill >= AF.SkillCode[1] &&  skill < AF.SkillCode[2] && act) 
		{
			//テキスト
			//delay
			yield return new WaitForSeconds (0.5f);
			act = false ;
			yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(114))) ;
		}
		//***粗暴状態
		if(thisSC.Statu[5] > 0 && act)
		{
			//テキスト
			//delay
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(ShowText(thisSC.Name + AF.MC.GetString(113))) ;
			int num = Random.Range(0 , 100);
			// Values 41 to 99 pass, so a raging actor hits itself 59% of the time. The check still
			// runs after confusion or silence when the actor can still act.
			if(num > 40)
			{
				hitSelf = true ;
			}
		}
		if(act)
		{
			if (skill == -1) 
			{
				//通常攻撃
				yield return StartCoroutine (ShowText (thisSC.Name +AF.MC.GetString( Random.Range(265, 269))));
				yield return StartCoroutine (MeleeAttack (IsStuff , critical , hitSelf , conter));
			}
			else {
				//スキル
				//キャラ、スキル、カットイン
				yield return StartCoroutine (ShowSkill (skill , thisSC , thisGO));
				//近接術攻撃
				if (skill < AF.SkillCode [1]) {
					yield return StartCoroutine (MeleeSkills (IsStuff , critical , hitSelf , skill , conter));
				}
				//魔法攻撃
				else if (skill < AF.SkillCode [2]) {
					//専門家用スキル
					if(skill == 123){
						//最低一つの専門家スキルを覚えていないか？
						bool exist = false ;
						// Skill 123 needs the actor to know at least one other skill in the magic
						// range. Otherwise message 154 is shown and the action ends.
						foreach(int skillID in thisSC.skills){
							if(skillID < AF.SkillCode [2] && skillID >= AF.SkillCode [1] && skillID != 123)
							{
								exist = true ;
							}
						}
						if(!exist){
							yield return StartCoroutine(ShowText(AF.MC.GetString(154)));
							yield return new WaitForSeconds (0.5f);
							yield break ;
						}
						int skill0 = rollSkills(thisSC) ;
						// Rolls again until the result is not 123. The result is then cast twice
						// through MagicSkills.
						while(skill0 == 123){skill0 = rollSkills(thisSC);}
						//魔法発動
						InstanPartical (AF.item.Partical_Advanture [56],thisGO.transform.position + new Vector3(0,15f,0));
						yield return new WaitForSeconds (0.5f);
						//２回攻撃
						for(int i=0;i<2;i++)
						{
							MagicSkillsAnimatorStart(IsStuff , 1f , skill0);
							yield return StartCoroutine (MagicSkills (IsStuff , hitSelf , 2, skill0, conter));							
						}						
					}
					else{
						MagicSkillsAnimatorStart(IsStuff , 1f , skill);
						yield return StartCoroutine (MagicSkills (IsStuff , hitSelf , 2, skill, conter));
					}
				}
				//その他
				else 
				{
					OtherSkillsAnimatorStart (IsStuff, 1f);
					yield return StartCoroutine (OtherSkills (IsStuff , hitSelf , skill));
				}
			}
		}
}
/// <summary>
/// hitself makes the attacker its own target. Damage, hit checks and result handling all use
/// Provider and Receiver, so a self-hit goes through the normal path.
/// </summary>
IEnumerator MeleeAttack (bool IsStuff , bool critical , bool hitself , bool conter)
	{
		StuffClass Provider = new StuffClass();
		StuffClass Receiver = new StuffClass();
		GameObject ProvGO ;
		GameObject ReceGO ;
		if(IsStuff) 
		{
			Provider = Mystuff ;
			ProvGO = Stuff ;
			if(hitself)
			{
				Receiver = Provider ;
				ReceGO = ProvGO ;
			}else{
				Receiver = Myenemy ;
				ReceGO = GOs[position] ;
			}
		}
		else{
			Provider = Myenemy ;
			ProvGO = GOs [position] ;
			if(hitself)
			{
				Receiver = Provider ;
				ReceGO = ProvGO ;
			}else{
				Receiver = Mystuff ;
				ReceGO = Stuff ;
			}
		}
		//武器の有無
		bool leftweapon = false ;
		bool rightweapon = false ;
		if(IsStuff)
		{
			// The player's gear slots start at stuffID*5. Offsets 0 and 1 hold the left and right
			// hands, and an item whose first field parses below GearCode[7] counts as a weapon.
			if(AF.User.Onuse[(stuffID)*5] != null)
			{
				if(int.Parse(AF.User.Onuse[(stuffID)*5][0]) < AF.GearCode[7])
				{
					leftweapon = true ;
				}
			}
			if(AF.User.Onuse[(stuffID)*5+1] != null)
			{
				if(int.Parse(AF.User.Onuse[(stuffID)*5+1][0]) < AF.GearCode[7])
				{
					rightweapon = true ;
				}
			}
			//trick weapon
			if(Provider.skills.Contains(255) && Provider.Stuff){
				if(Provider.LeftShield){
					leftweapon = true ;
				}
				if(Provider.RightShield){
					rightweapon = true ;
				}
			}
			if(!leftweapon && !rightweapon)
			{
				// With no weapon in either hand, the player shows two messages and makes no
				// strike.
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(68))) ;
				yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(69) + Myenemy.Name )) ;
				yield return new WaitForSeconds (0.5f);
				yield break ;
			}

		}
		else{
			//敵はいつも攻撃できる（今後変更はあるかもしれない）
			//なので左武器、右武器、争盾理的な武器の状態管理必要ではない
			leftweapon = true ;
		}
		// The loop bounds pick the hands: left only runs 0..0, right only runs 1..1, and both run
		// 0..1. An index of 0 passes true to DamageCalculate for the left-hand strike.
		int i0 = 0 ;
		int i1 = 0 ;
		if(rightweapon){i1 = 1;}
		if(!leftweapon){i0 = 1 ;}
		for(int i = i0 ; i <= i1 ; i++)
		{
			//Animation
			//contineue to state
			MeleeSkillsAnimator(IsStuff , i , 1f);
			//命中判定
			if(!Hit(Provider , Receiver , -1) )
			{
				yield return StartCoroutine(ShowMiss(ReceGO , Provider.Name));
			}
			else{
				int damage = 0 ;
				if(i == 0){
					damage += AF.fomula.DamageCalculate(Provider ,Receiver ,critical , true) ;
				}else{
					damage += AF.fomula.DamageCalculate(Provider ,Receiver ,critical , false) ;
				}
				yield return new WaitForSeconds (0.5f);
				yield return StartCoroutine(ShowHits(ReceGO , critical));
				yield return StartCoroutine(MeleeAttackHitResult (IsStuff ,hitself , damage ,critical , conter));
				// Runs only between the two strikes of a two-handed attack. The second strike is
				// skipped if either side is down after skill 269. FightNewTurn then decides the
				// outcome.
				if(i0 == 0 && i1 == 1 && i == i0)
				{
					//迷雾斗篷
					if(Mystuff.HP <=0 && Mystuff.skills.Contains(269))
					{
						yield return StartCoroutine(CheckSkill269 (Mystuff , Stuff));
					}
					if(Mystuff.HP <=0)
					{
						yield break ;
					}
					if(Myenemy.HP <= 0 && Myenemy.skills.Contains(269))
					{
						yield return StartCoroutine(CheckSkill269 (Myenemy, GOs [position]));
					}
					if(Myenemy.HP <= 0)
					{
						yield break ;
					}
				}
			}
		}
}
/// <summary>
/// The player's shields act as the hands here. A right shield counts only when a left shield
/// exists, so the loop runs 0..0 or 0..1. With no left shield, i0=1 and i1=0, so no strike is made.
/// </summary>
IEnumerator ShieldAttack (bool IsStuff)
	{
		StuffClass Provider = new StuffClass();
		StuffClass Receiver = new StuffClass();
		GameObject ReceGO ;
		if(IsStuff) 
		{
			Provider = Mystuff ;
			Receiver = Myenemy ;
			ReceGO = GOs [position];
		}
		else{
			Provider = Myenemy ;
			Receiver = Mystuff ;
			ReceGO = Stuff;
		}
		//武器の有無
		bool leftweapon = false ;
		bool rightweapon = false ;
		if(IsStuff)
		{
			leftweapon = Provider.LeftShield ;
			if(Provider.LeftShield)
			{
				rightweapon = Provider.RightShield;
			}
		}
		else{
			//敵はいつも攻撃できる（今後変更はあるかもしれない）
			//なので左武器、右武器、争盾理的な武器の状態管理必要ではない
			leftweapon = true ;
		}
		// Rolls its own critical once, and the roll applies to both strikes.
		bool critical = AF.fomula.CriticalCauculate(Provider , Receiver);
		int i0 = 0 ;
		int i1 = 0 ;
		if(rightweapon){i1 = 1;}
		if(!leftweapon){i0 = 1 ;}
		for(int i = i0 ; i <= i1 ; i++)
		{
			//Animation
			//contineue to state
			MeleeSkillsAnimator(IsStuff , i , 1f);
			//命中判定
			if(!Hit(Provider , Receiver , -1) )
			{
				yield return StartCoroutine(ShowMiss(ReceGO , Provider.Name));
			}
			else{
				int damage = 0 ;
				if(i == 0){
					damage += AF.fomula.DamageCalculate(Provider ,Receiver ,critical , true) ;
				}else{
					damage += AF.fomula.DamageCalculate(Provider ,Receiver ,critical , false) ;
				}
				yield return new WaitForSeconds (0.5f);
				yield return StartCoroutine(ShowHits(ReceGO , critical));
				yield return new WaitForSeconds (0.8f);
				// Always passes hitself=false and conter=true, and waits an extra 0.8 seconds
				// before the result.
				yield return StartCoroutine(MeleeAttackHitResult (IsStuff ,false , damage ,critical , true));
			}
		}
}
}
