/*
 * Resolves what happens once an attack lands in a turn-based encounter, and holds helpers for
 * choosing actions and playing their animations. MeleeAttackHitResult works out which side deals
 * the hit and which side takes it. It then raises damage through the attacker's skills and lets
 * the defender dodge, block or reduce it. After that it applies the damage through ShowGetHurt and
 * follows with lifesteal, debuffs and counterattacks. MagicAttackHitResult does the same for
 * spells, taking both sides as arguments. Both read the shared fields Mystuff/Stuff for the player
 * and Myenemy/GOs[position] for the current enemy. Most steps are awaited coroutines, so effects
 * and texts play one after another; the few started without yield overlap with later steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using Mono.Data.Sqlite;
using System.Data;

public  partial class AdvantureControl : MonoBehaviour
{

    //普通攻击的命中处理
    IEnumerator MeleeAttackHitResult(bool IsStuff, bool hitself, int damage, bool critical, bool conter)
    {
        StuffClass Provider = new StuffClass();
        StuffClass Receiver = new StuffClass();
        GameObject ProvGO;
        GameObject ReceGO;
        // IsStuff picks the attacker: true means the player data Mystuff on object Stuff, false
        // means Myenemy on GOs[position]. hitself makes the receiver the attacker itself instead
        // of the opposing side.
        if(IsStuff)
        {
            Provider = Mystuff;
            ProvGO = Stuff;
            if(hitself)
            {
                Receiver = Provider;
                ReceGO = ProvGO;
            }
            else
            {
                Receiver = Myenemy;
                ReceGO = GOs[position];
            }
        }
        else
        {
            Provider = Myenemy;
            ProvGO = GOs[position];
            if(hitself)
            {
                Receiver = Provider;
                ReceGO = ProvGO;
            }
            else
            {
                Receiver = Mystuff;
                ReceGO = Stuff;
            }
        }
        //===============处理增伤技等能增伤的技能===============
        if(Mystuff.StuffID == 3 && IsStuff && Myenemy.BOSS)
        {
            //凸肌肉团——struggle
            damage = (int)(damage * 1.1f + 0.5f);
        }
        //==========杀机=============
        if(Provider.skills.Contains(224))
        {
            // Counts how many of the receiver's status slots 0 to 11 are positive, so the damage
            // bonus grows with each active one.
            int num = 0;
            for (int i = 0; i <= 11; i++)
            {
                if (Receiver.Statu[i] > 0)
                {
                    num += 1;
                }
            }
            if (num > 0)
            {
                // Each counted status adds 50%. For example, two active statuses and damage 40
                // give (int)(40*2+0.5) = 80; the +0.5 before the cast rounds positive values to
                // the nearest integer.
                damage = (int)(damage * (1 + num * 0.5f) + 0.5f);
                // ShowSkill is started without yield, so the skill popup runs alongside the
                // awaited text instead of before it.
                StartCoroutine(ShowSkill(224, Provider, ProvGO));
                yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(150)));
            }
        }
        //==========孤注一掷==========
        if(Provider.skills.Contains(235) && Provider.HP == Provider.Attribute[0])
        {
            // Triggers only when HP equals Attribute[0], which is the amount CheckSkill269
            // restores as a full heal.
            InstanPartical(AF.item.Partical_Advanture[52], ProvGO.transform.position + new Vector3(0, 15, 0));
            // For example, 33 becomes (int)(49.5+0.5) = 50.
            damage = (int)(damage * 1.5f + 0.5f);
            StartCoroutine(ShowSkill(235, Provider, ProvGO));
            yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(150)));
        }
        //==========复仇之矢==========
        if(Provider.skills.Contains(238))
        {
            // Unlike skill 224, any single positive status among the provider's own slots 0 to 11
            // is enough, and the count does not matter.
            bool Run = false;
            for (int i = 0; i <= 11; i++)
            {
                if (Provider.Statu[i] > 0)
                {
                    Run = true;
                }
            }
            if(Run)
            {
                // Integer doubling, so no rounding step is needed here.
                damage = damage * 2;
                StartCoroutine(ShowSkill(238, Provider, ProvGO));
                yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(150)));
            }
        }
        //==========燃血==========
        if (Provider.skills.Contains(239))
        {
            int num = 0;
            // Scans the provider's slots 12 to 22, eleven slots in all, and adds 50% per positive
            // one, as skill 224 does for the receiver's slots.
            for (int i = 12; i <= 22; i++)
            {
                if (Provider.Statu[i] > 0)
                {
                    num += 1;
                }
            }
            if (num > 0)
            {
                damage = (int)(damage * (1 + num * 0.5f) + 0.5f);
                StartCoroutine(ShowSkill(239, Provider, ProvGO));
                yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(150)));
            }
        }

        //===============处理闪避技能===============
        if (Receiver.Statu[32] > 0)
        {
            // A positive Statu[32] on the receiver cancels the hit entirely. The yield break below
            // also skips damage, lifesteal, debuffs and counterattacks.
            InstanPartical(AF.item.Partical_Advanture[23], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(151)));
            yield break;
        }

        //===============处理格挡、瞬闪、立地闪等大部分规避技===============
        //=====格挡=====
        if (Receiver.skills.Contains(256) && conter == false && hitself == false && Receiver.Statu[1] <= 0 && Receiver.Statu[3] <= 0 && Receiver.Stuff == true)
        {
            // Besides the skill, blocking needs a shield in at least one hand. The enclosing
            // condition already excludes counterattacks, self hits, receivers with Statu[1] or
            // Statu[3] set, and receivers whose Stuff flag is false.
            if (Receiver.LeftShield == true || Receiver.RightShield == true)          //注意！！！这里只有一个规避，没有加入一个根据格挡而变化的实时的伤害
            {
                // Random.Range with int arguments excludes the upper bound, so num is 0 to 99 and
                // num < 20 is a 20% chance.
                int num = UnityEngine.Random.Range(0, 100);
                if (num < 20)
                {
                    yield return StartCoroutine(ShowSkill(256, Receiver, ReceGO));
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(153)));
                    //触发盾击
                    yield return StartCoroutine(ShieldAttack(true));
                    // Ending here means the shield attack replaces the rest of the hit; the
                    // receiver takes no damage from it.
                    yield break;
                }
            }
        }
        //=====高跳=====除盾击及反击外均可触发
        if (Receiver.skills.Contains(248) && Receiver.Statu[1] <= 0 && Receiver.Statu[3] <= 0)
        {
            // 30% chance. This check does not look at conter or hitself, so it can also dodge
            // counterattacks and self hits.
            int num = UnityEngine.Random.Range(0, 100);
            if (num < 30)
            {
                yield return StartCoroutine(ShowSkill(248, Receiver, ReceGO));
                yield return new WaitForSeconds(0.5f);
                InstanPartical(AF.item.Partical_Advanture[55], ReceGO.transform.position + new Vector3(0, 15, 0));
                yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(151)));
                yield break;
            }
        }

        //===============处理减伤技能===============
        //=====抵挡=====
        if (Receiver.skills.Contains(249) || Receiver.skills.Contains(250) || Receiver.skills.Contains(251))
        {
            // The three skill rates add up. 249 and 250 together give 60%, and all three give 120,
            // which always beats a roll of at most 99.
            if (Receiver.Stuff == true)
            {
                int rate = 0;
                if (Receiver.skills.Contains(249)) { rate += 20; };
                if (Receiver.skills.Contains(250)) { rate += 40; };
                if (Receiver.skills.Contains(251)) { rate += 60; };
                // Each shield hand rolls on its own. If both succeed, damage is halved twice: 100
                // becomes 50, then 25.
                if (Receiver.RightShield == true)
                {
                    int num = UnityEngine.Random.Range(0, 100);
                    if (num < rate)
                    {
                        // Only the highest tier the receiver owns is shown, even though all owned
                        // tiers counted toward the rate.
                        if (Receiver.skills.Contains(251))
                        {
                            yield return StartCoroutine(ShowSkill(251, Receiver, ReceGO));
                        }
                        else if (Receiver.skills.Contains(250))
                        {
                            yield return StartCoroutine(ShowSkill(250, Receiver, ReceGO));
                        }
                        else
                        {
                            yield return StartCoroutine(ShowSkill(249, Receiver, ReceGO));
                        }
                        // The right-hand branch passes false as the second argument and the
                        // left-hand branch passes true, which selects which held item is animated.
                        CA.ItemGrabWave(0.5f, false, false, true);
                        // Spawns the sound prefab at the receiver and hands its AudioSource to the
                        // central audio player.
                        GameObject Audio = Instantiate(AF.item.AudioAdvanture[0], ReceGO.transform.position, Quaternion.identity) as GameObject;
                        AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                        // Rounded halving; for example, 51 becomes (int)(25.5+0.5) = 26.
                        damage = (int)(damage * 0.5f + 0.5f);
                        yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(152)));
                        // The 257 and 258 follow-ups are only checked after a successful
                        // right-hand block, not after a left-hand one.
                        if (Receiver.skills.Contains(257))
                        {
                            yield return StartCoroutine(ShowSkill(257, Receiver, ReceGO));
                            yield return new WaitForSeconds(0.5f);
                            InstanPartical(AF.item.Partical_Advanture[52], ReceGO.transform.position + new Vector3(0, 15, 0));
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, 15, 2));          //进入无敌状态15层
                        }
                        if (Receiver.skills.Contains(258))
                        {
                            yield return StartCoroutine(ShowSkill(258, Receiver, ReceGO));
                            yield return new WaitForSeconds(0.5f);
                            InstanPartical(AF.item.Partical_Advanture[52], ReceGO.transform.position + new Vector3(0, 15, 0));
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, 12, 2));          //获得必中状态12层
                        }
                    }
                }
                // The left hand rolls even if the right hand already succeeded, using the same
                // combined rate.
                if (Receiver.LeftShield == true)
                {
                    int num = UnityEngine.Random.Range(0, 100);
                    if (num < rate)
                    {
                        if (Receiver.skills.Contains(251))
                        {
                            yield return StartCoroutine(ShowSkill(251, Receiver, ReceGO));
                        }
                        else if (Receiver.skills.Contains(250))
                        {
                            yield return StartCoroutine(ShowSkill(250, Receiver, ReceGO));
                        }
                        else
                        {
                            yield return StartCoroutine(ShowSkill(249, Receiver, ReceGO));
                        }
                        CA.ItemGrabWave(0.5f, true, false, true);
                        GameObject Audio = Instantiate(AF.item.AudioAdvanture[0], ReceGO.transform.position, Quaternion.identity) as GameObject;
                        AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                        damage = (int)(damage * 0.5f + 0.5f);
                        yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(152)));
                    }
                }
            }
        }
        //=====格挡状态=====
        if (Receiver.Statu[27] > 0)
        {
            // Statu[27] takes 25% off and Statu[28] takes 50% off. Because of the else-if,
            // Statu[27] wins if both are set. The same statuses also enable counterattacks further
            // down.
            damage = (int)((float)damage * 0.75 + 0.5);
            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(160)));
        }
        else if (Receiver.Statu[28] > 0)
        {
            damage = (int)((float)damage * 0.5 + 0.5);
            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(160)));
        }
        //========================================
        //伤害处理
        yield return StartCoroutine(ShowGetHurt(ReceGO, Provider, Receiver, critical, damage, false));
        //监听者
        if (Receiver.Statu[3] > 0)
        {
            // Statu[3] is cleared once the receiver has taken this damage. While it was set, it
            // also stopped the block and high-jump checks above.
            Receiver.Statu[3] = 0;
            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(143)));
        }


        //===============双方卡波扣血示CG===============
        //吸血等血量回复,生物通条件
        if (Provider.HP > 0)
        {
            //吸血等
            if (Provider.skills.Contains(217) || Provider.skills.Contains(218) || Provider.skills.Contains(219) || Provider.skills.Contains(220) || (IsStuff && Provider.StuffID == 34))
            {
                // The lifesteal particle is drawn on the receiver, while the heal itself goes to
                // the provider through ProvGO.
                InstanPartical(AF.item.Partical_Advanture[50], ReceGO.transform.position + new Vector3(0, 15, 0));
                int heal = 0;
                // Damage over 999 is capped unless the provider has skill 205. This happens after
                // ShowGetHurt, so it changes only the heal base and the damage later returned by
                // status counters, not what the receiver already took.
                if (damage >= 999 && !(Provider.skills.Contains(205)))
                { damage = 999; }
                // Heal shares add up. With damage 100 plus skills 217 and 219, heal is 10 + 30 =
                // 40; all four skills together return 110%.
                if (Provider.skills.Contains(217)) { heal += (int)(damage * 0.1f + 0.5f); }
                if (Provider.skills.Contains(218)) { heal += (int)(damage * 0.2f + 0.5f); }
                if (Provider.skills.Contains(219)) { heal += (int)(damage * 0.3f + 0.5f); }
                if (Provider.skills.Contains(220)) { heal += (int)(damage * 0.5f + 0.5f); }
                if (IsStuff && Provider.StuffID == 34) { heal += (int)(damage * 0.1f + 0.5f); }    //日薄西山
                yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
            }
            //嗜血回复
            if (Provider.skills.Contains(221) && critical == true)
            {
                int heal = 0;
                // Crit healing ignores the damage dealt and restores half of Attribute[0],
                // rounded; for example, 75 gives (int)(37.5+0.5) = 38.
                heal = (int)(Provider.Attribute[0] * 0.5f + 0.5f);
                yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
            }
        }

        //==========击残概率==========，生物通条件
        if (Provider.skills.Contains(222))
        {
            // 30% chance. This runs whether or not the provider is still alive, unlike the healing
            // block above.
            int randomnum = UnityEngine.Random.Range(0, 100);
            if (randomnum < 30)
            {
                InstanPartical(AF.item.Partical_Advanture[9], ReceGO.transform.position + new Vector3(0, 15, 0));
                // Both defence bounds lose 10%, rounded. DEFmin 15 loses (int)(1.5+0.5) = 2 and
                // becomes 13, while a value of 4 loses (int)(0.4+0.5) = 0 and stays unchanged.
                Receiver.DEFmin -= (int)(Receiver.DEFmin * 0.1f + 0.5f);
                Receiver.DEFmax -= (int)(Receiver.DEFmax * 0.1f + 0.5f);
                yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(148)));
            }
        }
        //==========击空概率==========，生物通条件
        if (Provider.skills.Contains(223))
        {
            int randomnum = UnityEngine.Random.Range(0, 100);
            if (randomnum < 30)
            {
                InstanPartical(AF.item.Partical_Advanture[9], ReceGO.transform.position + new Vector3(0, 15, 0));
                // Same rounded 10% cut applied to Attribute[3].
                Receiver.Attribute[3] -= (int)(Receiver.Attribute[3] * 0.1f + 0.5f);
                yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(149)));
            }
        }
        //==========爆炸使==========，生物通条件，触发时不能判断后续效果
        if (Provider.skills.Contains(227))
        {
            int randomnum = UnityEngine.Random.Range(0, 100);
            if (randomnum < 40)
            {
                InstanPartical(AF.item.Partical_Advanture[14], ReceGO.transform.position + new Vector3(0, 15, 0));
                // Not awaited, so applying the status overlaps with the remaining steps. Range(3,
                // 6) with ints yields 3, 4 or 5 layers of status 0.
                StartCoroutine(PutStatusIntoSC(Receiver, 0, UnityEngine.Random.Range(3, 6)));
            }
        }
        //==========冰冻使==========，生物通条件
        if (Provider.skills.Contains(228))
        {
            int randomnum = UnityEngine.Random.Range(0, 100);
            if (randomnum < 30)
            {
                InstanPartical(AF.item.Partical_Advanture[47], ReceGO.transform.position + new Vector3(0, 15, 0));
                // Applies status 3 with 2 to 4 layers, again started without waiting.
                StartCoroutine(PutStatusIntoSC(Receiver, 3, UnityEngine.Random.Range(2, 5)));
            }
        }
        //==========叠毒使==========，生物通条件
        if (Provider.skills.Contains(229))
        {
            int randomnum = UnityEngine.Random.Range(0, 100);
            if (randomnum < 30)
            {
                InstanPartical(AF.item.Partical_Advanture[51], ReceGO.transform.position + new Vector3(0, 15, 0));
                // Applies status 0 with 2 to 4 layers. If skill 227 also fired, two applications
                // of slot 0 run at the same time.
                StartCoroutine(PutStatusIntoSC(Receiver, 0, UnityEngine.Random.Range(2, 5)));
            }
        }

        //===============反击或致命反击===============
        if (conter == false && hitself == false && Receiver.HP > 0)
        {
            // Counters apply only to a first, non-self hit that the receiver survived. The else-if
            // chain gives priority to 240, then 242, then Statu[26], [27] and [28], so at most one
            // counter happens.
            if (Receiver.skills.Contains(240) || Receiver.skills.Contains(242) || Receiver.Statu[26] > 0 || Receiver.Statu[27] > 0 || Receiver.Statu[28] > 0)
            {

                if (Receiver.skills.Contains(240))
                {
                    yield return StartCoroutine(ShowSkill(240, Receiver, ReceGO));
                    // The receiver's side acts with skill id -1, the same value rollSkills returns
                    // for a plain attack, and passes true as the third argument.
                    yield return StartCoroutine(FightAct(!IsStuff, -1, true));
                }
                else if (Receiver.skills.Contains(242))
                {
                    yield return StartCoroutine(ShowSkill(242, Receiver, ReceGO));
                    yield return StartCoroutine(FightAct(!IsStuff, -1, true));

                }
                else if (Receiver.Statu[26] > 0)
                {
                    yield return StartCoroutine(ShowSkill(419, Receiver, ReceGO));
                    // Status counters skip a full action and hit the provider directly with the
                    // current damage value. For Statu[26] that is the amount after all reductions
                    // and the 999 cap.
                    yield return StartCoroutine(ShowGetHurt(ProvGO, Receiver, Provider, false, damage ,false));
                }
                else if (Receiver.Statu[27] > 0)
                {
                    yield return StartCoroutine(ShowSkill(420, Receiver, ReceGO));
                    // Returns 1.5 times the already-reduced damage. For example, 100 incoming
                    // becomes 75 under Statu[27], and the counter deals (int)(112.5+0.5) = 113.
                    yield return StartCoroutine(ShowGetHurt(ProvGO, Receiver, Provider, false, (int)(damage * 1.5f + 0.5f), false));
                }
                else if (Receiver.Statu[28] > 0)
                {
                    yield return StartCoroutine(ShowSkill(421, Receiver, ReceGO));
                    // Returns double the damage left after the 50% cut from Statu[28]. For
                    // example, 100 incoming means the receiver takes 50 and the counter deals 100.
                    yield return StartCoroutine(ShowGetHurt(ProvGO, Receiver, Provider, false, (damage * 2), false));
                }
            }
        }
    }

    //魔法攻击的命中处理
    IEnumerator MagicAttackHitResult(GameObject ReceGO, GameObject ProvGO, StuffClass Provider, StuffClass Receiver, int damage, int skillID, int reflectNum)
    {
       //恶魔之力
        if (Provider.skills.Contains(247))
        {
            // Costs the provider 25% of current HP, truncated without rounding, dealt as
            // self-damage. The spell is then multiplied by 1.5, also truncated.
            yield return StartCoroutine(ShowSkill(247, Provider, ProvGO));
            int thisDamage = (int)(Provider.HP * 0.25f);
            yield return StartCoroutine(ShowGetHurt(ProvGO, Provider, Provider, false, thisDamage, false));
            damage = (int)(damage * 1.5f);
        }
        //恶魔之环
        if (Provider.skills.Contains(347))
        {
            yield return StartCoroutine(ShowSkill(347, Provider, ProvGO));
            // Can stack with 247. The HP cost is taken from whatever HP remains, and damage 100
            // becomes 150 and then 300.
            int thisDamage = (int)(Provider.HP * 0.5f);
            yield return StartCoroutine(ShowGetHurt(ProvGO, Provider, Provider, false, thisDamage, false));
            damage = (int)(damage * 2f);
        }
        //幻影盾
        if (skillID >= 108 && skillID <= 112)
        {
            // Skill ids 108 to 112 turn the amount into a heal shown on ReceGO, passing Provider
            // as the unit data. Every reduction, damage and reflection step below is skipped for
            // them.
            yield return StartCoroutine(ShowGetHeal(ReceGO, Provider, damage, false));
        }
        else
        {
            //力量盾，注意对象
            if (Receiver.skills.Contains(346) && Provider.magic0 != 0 && skillID >= 104 && skillID <= 106 && Receiver.Stuff == true)
            {
                // Absorbs spells 104 to 106 when a shield hand's element matches the caster's
                // magic0: the left hand compares Receiver.magic0 and the right hand compares
                // magic1. The receiver is healed by the damage instead of hurt.
                if ((Receiver.LeftShield && Receiver.magic0 == Provider.magic0) || (Receiver.RightShield && Receiver.magic1 == Provider.magic0))
                {
                    yield return StartCoroutine(ShowSkill(346, Receiver, ReceGO));
                    yield return StartCoroutine(ShowGetHeal(ReceGO, Receiver, damage, false));
                    yield break;
                }
            }

            //===============处理减伤技能===============
            //=====抵挡=====
            if (Receiver.skills.Contains(249) || Receiver.skills.Contains(250) || Receiver.skills.Contains(251))
            {
                if (Receiver.Stuff == true)
                {
                    // Spell block rates are 20, 30 and 40, lower than the melee values of 20, 40
                    // and 60. All three together give 90%, so a spell block is never certain.
                    int rate = 0;
                    if (Receiver.skills.Contains(249)) { rate += 20; };
                    if (Receiver.skills.Contains(250)) { rate += 30; };
                    if (Receiver.skills.Contains(251)) { rate += 40; };
                    if (Receiver.RightShield == true)
                    {
                        int num = UnityEngine.Random.Range(0, 100);
                        if (num < rate)
                        {
                            if (Receiver.skills.Contains(251))
                            {
                                yield return StartCoroutine(ShowSkill(251, Receiver, ReceGO));
                            }
                            else if (Receiver.skills.Contains(250))
                            {
                                yield return StartCoroutine(ShowSkill(250, Receiver, ReceGO));
                            }
                            else
                            {
                                yield return StartCoroutine(ShowSkill(249, Receiver, ReceGO));
                            }
                            CA.ItemGrabWave(0.5f, false, false, true);
                            GameObject Audio = Instantiate(AF.item.AudioAdvanture[0], ReceGO.transform.position, Quaternion.identity) as GameObject;
                            AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                            damage = (int)(damage * 0.5f + 0.5f);
                            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(152)));
                            if (Receiver.skills.Contains(257))
                            {
                                yield return StartCoroutine(ShowSkill(257, Receiver, ReceGO));
                                yield return new WaitForSeconds(0.5f);
                                InstanPartical(AF.item.Partical_Advanture[52], ReceGO.transform.position + new Vector3(0, 15, 0));
                                yield return StartCoroutine(PutStatusIntoSC(Receiver, 15, 2));          //进入无敌状态15层
                            }
                            if (Receiver.skills.Contains(258))
                            {
                                yield return StartCoroutine(ShowSkill(258, Receiver, ReceGO));
                                yield return new WaitForSeconds(0.5f);
                                InstanPartical(AF.item.Partical_Advanture[52], ReceGO.transform.position + new Vector3(0, 15, 0));
                                yield return StartCoroutine(PutStatusIntoSC(Receiver, 12, 2));          //获得必中状态12层
                            }
                        }
                    }
                    if (Receiver.LeftShield == true)
                    {
                        int num = UnityEngine.Random.Range(0, 100);
                        if (num < rate)
                        {
                            if (Receiver.skills.Contains(251))
                            {
                                yield return StartCoroutine(ShowSkill(251, Receiver, ReceGO));
                            }
                            else if (Receiver.skills.Contains(250))
                            {
                                yield return StartCoroutine(ShowSkill(250, Receiver, ReceGO));
                            }
                            else
                            {
                                yield return StartCoroutine(ShowSkill(249, Receiver, ReceGO));
                            }
                            CA.ItemGrabWave(0.5f, true, false, true);
                            GameObject Audio = Instantiate(AF.item.AudioAdvanture[0], ReceGO.transform.position, Quaternion.identity) as GameObject;
                            AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                            damage = (int)(damage * 0.5f + 0.5f);
                            yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(152)));
                        }
                    }
                }
            }
            //=====处理转化魔法伤害的技能=====
            if (((StaffAct == true && Mystuff.skills.Contains(350)) || (StaffAct == false && Myenemy.skills.Contains(350))) && reflectNum < 2)
            {
                damage = damage * 2 * (2 - reflectNum);//反射技能生物要执行某种技能时触发，如果已经进入某个ShowGetHurt则不能执行
            }
            //=====真正的伤害,被反射生物伤害====
            yield return StartCoroutine(ShowGetHurt(ReceGO, Provider, Receiver, false, damage, false));
            //======法反技能======
            if (Receiver.HP > 0 && Receiver.skills.Contains(259))
            {
                // Each shield hand returns 20% of the final damage, truncated, to the provider, so
                // two shields mean two hits. For example, damage 47 sends back 9 per hand. The
                // left hand goes first.
                if (Receiver.LeftShield || Receiver.RightShield)
                {
                    if (Receiver.Stuff == true)
                    {
                        if (Receiver.LeftShield)        //取得优先级
                        {
                            yield return StartCoroutine(ShowSkill(259, Receiver, ReceGO));
                            yield return new WaitForSeconds(0.5f);
                            CA.ItemGrabWave(0.5f, true, false, true);
                            InstanPartical(AF.item.Partical_Advanture[21], ReceGO.transform.position + new Vector3(0, 15, 0));
                            int thisDamage = (int)(damage * 0.2f);
                            yield return StartCoroutine(ShowGetHurt(ProvGO, Receiver, Provider, false, thisDamage, false));
                        }
                        if (Receiver.RightShield)
                        {
                            yield return StartCoroutine(ShowSkill(259, Receiver, ReceGO));
                            yield return new WaitForSeconds(0.5f);
                            CA.ItemGrabWave(0.5f, false, false, true);
                            InstanPartical(AF.item.Partical_Advanture[21], ReceGO.transform.position + new Vector3(0, 15, 0));
                            int thisDamage = (int)(damage * 0.2f);
                            yield return StartCoroutine(ShowGetHurt(ProvGO, Receiver, Provider, false, thisDamage, false));
                        }
                    }
                }
            }
        }
    }

    //***************************************************************
    //*************************辅助处理函数***************************
    //***************************************************************
    private int rollSkills(StuffClass stuffC)
    {
        int SkillID = 0;
        //获得所有战斗技
        List<int> fightskill = new List<int>();
        // Collects the combat skills: ids inside [SkillCode[2], SkillCode[3]) and ids above 500,
        // which include 999, are skipped. List order decides which bucket each skill gets.
        for (int i = 0; i < stuffC.skills.Count; i++)
        {
            if ((stuffC.skills[i] >= AF.SkillCode[2] && stuffC.skills[i] < AF.SkillCode[3]) || stuffC.skills[i] > 500 || stuffC.skills[i] == 999)
            {
                continue;
            }
            fightskill.Add(stuffC.skills[i]);
        }

        //处理多种比率
        float totalRate = stuffC.AttackRate;
        // Builds a weighted roll. With AttackRate 50, SkillRate 10 and three combat skills, the
        // total is 80: a roll up to 50 is a plain attack (-1), up to 60 the first skill, up to 70
        // the second, and the rest the third.
        totalRate = totalRate + stuffC.SkillRate * fightskill.Count;
        // The float Range returns a value between 0 and totalRate, so the buckets compare with <=
        // against running sums.
        float roll = UnityEngine.Random.Range(0f, totalRate);        //这里如果值不对的话需要检查类的初始化
        if (roll <= stuffC.AttackRate)
        {
            SkillID = -1;
        }
        else if (roll <= stuffC.AttackRate + stuffC.SkillRate * 1)
        {
            SkillID = fightskill[0];
        }
        else if (roll <= (stuffC.AttackRate + stuffC.SkillRate * 2))
        {
            SkillID = fightskill[1];
        }
        else if (roll <= (stuffC.AttackRate + stuffC.SkillRate * 3))
        {
            SkillID = fightskill[2];
        }
        else if (roll <= (stuffC.AttackRate + stuffC.SkillRate * 4))
        {
            SkillID = fightskill[3];
        }
        else
        {
            // The buckets stop at five; any roll past four skill widths picks the fifth combat
            // skill.
            SkillID = fightskill[4];
        }

        //特殊架势特殊处理
        if(stuffC.skills.Contains(404) && stuffC.Statu[0] > 0)
        {
            SkillID = 404;
        }
        if (stuffC.skills.Contains(405) && stuffC.Statu[2] > 0)
        {
            SkillID = 405;
        }

        // The choice is stored on the unit as well as returned, so later steps can read
        // CurrentSkill.
        stuffC.CurrentSkill = SkillID;
        return SkillID;
    }

    private void RenewStuff()
    {
        // Moves the player object under the base for the current itemID and updates its sprite
        // layer. It then reloads weapon sprites, re-applies passive skills to Mystuff through ref,
        // and rebuilds the status display.
        Stuff.transform.parent = UA.AdvantureBase[itemID].transform;        //新STUFF的父物体也要随着游戏下一关变化,被召唤物不用随着场景的改变
        Stuff.GetComponent<CharacterAnimator>().RenewSpritesLayer("advanture", 3);
        RenewStuffWeapon();
        //将被动技能加进SC
        AF.RS.RenewPassiveSkills(ref Mystuff);

        //显示BUFF盒子
        CreateStuffStatusPrefab();

    }

    private void RenewStuffWeapon()
    {
        // Onuse keeps five slots per character starting at stuffID*5: the first is the left hand
        // and the next the right hand. In each entry, index 0 is the gear id and index 5, when
        // positive, selects MagicColor[value-1].
        if (AF.User.Onuse[stuffID * 5] != null)
        {
            // The outline is switched off first, so gear without a positive colour value does not
            // keep the previous item's outline.
            Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
            int id = int.Parse(AF.User.Onuse[stuffID * 5][0]);
            Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponentInChildren<SpriteRenderer>().sprite = AF.item.GearList[id];
            if (int.Parse(AF.User.Onuse[stuffID * 5][5]) > 0)
            {
                Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                // Dividing by 255 converts a 0 to 255 colour into the 0 to 1 range used by Unity's
                // Color.
                Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[int.Parse(AF.User.Onuse[stuffID * 5][5]) - 1] / 255;        //颜色只取第一个特性的颜色
            }
            // Gear ids at or above GearCode[7] mark the hand's Weaponwave as a shield.
            if (id < AF.GearCode[7])
            { Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponent<Weaponwave>().shield = false; }
            else { Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponent<Weaponwave>().shield = true; }
        }
        else
        {
            // An empty slot only clears the sprite; the outline and the shield flag keep their
            // earlier state.
            Stuff.GetComponent<CharacterAnimator>().LeftHandWeapon.GetComponentInChildren<SpriteRenderer>().sprite = null;
        }
        if (AF.User.Onuse[stuffID * 5 + 1] != null)
        {
            Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
            int id = int.Parse(AF.User.Onuse[stuffID * 5 + 1][0]);
            Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponentInChildren<SpriteRenderer>().sprite = AF.item.GearList[id];
            if (int.Parse(AF.User.Onuse[stuffID * 5 + 1][5]) > 0)
            {
                Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[int.Parse(AF.User.Onuse[stuffID * 5 + 1][5]) - 1] / 255;
            }
            if (id < AF.GearCode[7])
            { Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponent<Weaponwave>().shield = false; }
            else { Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponent<Weaponwave>().shield = true; }
        }
        else
        {
            Stuff.GetComponent<CharacterAnimator>().RightHandWeapon.GetComponentInChildren<SpriteRenderer>().sprite = null;
        }
    }



    //普通/群体攻击开始时的动画效果播放
    private void MeleeSkillsAnimator(bool IsStuff, int i, float speed)
    {
        // For the player, i == 0 animates the left-hand item and any other value the right.
        // Enemies play their "attack" animation instead.
        if (IsStuff == true)
        {
            if (i == 0)
            {
                CA.ItemGrabWave(speed, true, false, true);
            }
            else
            {
                CA.ItemGrabWave(speed, false, false, true);
            }
        }
        else
        {
            GOs[position].GetComponent<EnemyAnimator>().Animate_start(speed, "attack");
        }
        // The attack sound is spawned at the player's position whichever side attacks.
        GameObject Audio = Instantiate(AF.item.AudioAdvanture[2], Stuff.transform.position, Quaternion.identity) as GameObject;
        AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
    }

    //技能攻击开始时的动画效果播放
    private void MagicSkillsAnimatorStart(bool IsStuff, float speed, int skillID)
    {
        if (IsStuff == true)
        {
            // Chooses the cast outline. Ids 101 to 103 and 107 use white. Ids 104 to 106 use the
            // colour of magic0, or white when magic0 is 0. Ids 108 to 112 and 120 use green, and
            // all others a fixed purple.
            Color outlineColor = new Color();
            if (skillID == 101 || skillID == 102 || skillID == 103 || skillID == 107)
            {
                outlineColor = Color.white;
            }
            else if (skillID == 104 || skillID == 105 || skillID == 106)
            {
                if (Mystuff.magic0 == 0)
                {
                    outlineColor = Color.white;
                }
                else
                {
                    outlineColor = AF.MagicColor[Mystuff.magic0 - 1] / 255;
                }
            }
            else if ((skillID >= 108 && skillID <= 112) || skillID == 120) { outlineColor = Color.green; }
            else
            {
                outlineColor = new Color(136f / 255, 102f / 255, 170f / 255, 1f);
            }
            CA.Animate_start(speed, "magic_start");
            // The outline turned on here stays until MagicSkillsAnimatorEnd disables it.
            Stuff.GetComponent<SpriteOutline>().enabled = true;
            Stuff.GetComponent<SpriteOutline>().color = outlineColor;
        }
        else
        {
            GOs[position].GetComponent<EnemyAnimator>().Animate_start(speed, "skill_start");
        }
        // Uses a different sound prefab than melee, also placed at the player's position.
        GameObject Audio = Instantiate(AF.item.AudioAdvanture[1], Stuff.transform.position, Quaternion.identity) as GameObject;
        AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
    }

    //其他技能效果播放
    private void OtherSkillsAnimatorStart(bool IsStuff, float speed)
    {
        if (IsStuff == true)
        {
            // The player plays the "pose" animation for non-attack skills, while enemies reuse
            // their "skill_start" animation.
            CA.Animate_start(speed, "pose");
        }
        else
        {
            GOs[position].GetComponent<EnemyAnimator>().Animate_start(speed, "skill_start");
        }
        GameObject Audio = Instantiate(AF.item.AudioAdvanture[2], Stuff.transform.position, Quaternion.identity) as GameObject;
        AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
    }

    /// <summary>
    /// Returns the player to "RightIdle", or plays the enemy's "skill_end" animation, after
    /// OtherSkillsAnimatorStart.
    /// </summary>
    private void OtherSkillsAnimatorEnd(bool IsStuff, float speed)
    {        if (IsStuff == true)
        {
            CA.Animate_start(speed, "RightIdle");
        }
        else
        {
            GOs[position].GetComponent<EnemyAnimator>().Animate_start(speed, "skill_end");
        }
    }

    //技能攻击回归原状处理
    private void MagicSkillsAnimatorEnd(bool IsStuff, float speed)
    {
        if (IsStuff == true)
        {
            // Plays "magic_end" and removes the outline set by MagicSkillsAnimatorStart.
            CA.Animate_start(speed, "magic_end");
            Stuff.GetComponent<SpriteOutline>().enabled = false;
        }
        else
        {
            GOs[position].GetComponent<EnemyAnimator>().Animate_start(speed, "skill_end");
        }
    }

    //命中处理
    private bool Hit(StuffClass Provider, StuffClass Receiver, int skillID)
    {
        // Base hit chance comes from the provider's skills. Skill ids 0, 1 and 2 scale it by 0.7,
        // 0.6 and 0.5; for example, 90 with id 1 becomes (int)(54+0.5) = 54.
        int hit = AF.RS.HitRate(Provider.skills);

        //技能1,2,3的命中减成
        if (skillID == 0) { hit = (int)(hit * 0.7f + 0.5f); }
        else if (skillID == 1) { hit = (int)(hit * 0.6f + 0.5f); }
        else if (skillID == 2) { hit = (int)(hit * 0.5f + 0.5f); }
        // The value returned is the miss result, so true means the attack missed despite the
        // method's name.
        bool missed = AF.fomula.MissCalculate(Provider, Receiver, hit);
        //胆怯判定，必中判定
        if (Provider.Statu[4] > 0) { missed = false; }
        if (Receiver.Statu[24] > 0) { missed = false; }
        return missed;
    }

    /// <summary>
    /// skill269 works as a one-shot flag. The first call sets it and heals Attribute[0], the
    /// full-heal amount; later calls do nothing until something outside this method clears the
    /// flag.
    /// </summary>
    IEnumerator CheckSkill269(StuffClass SC, GameObject SCGO)
    {
        //法力卡波：物理闪避成功后回复所有HP
        if (SC.skill269 == false)
        {
            SC.skill269 = true;
            yield return StartCoroutine(ShowSkill(269, SC, SCGO));
            yield return new WaitForSeconds(0.5f);
            InstanPartical(AF.item.Partical_Advanture[54], SCGO.transform.position + new Vector3(0, 15, 0));
            yield return StartCoroutine(ShowGetHeal(SCGO, SC, SC.Attribute[0], false));
        }
    }
}
