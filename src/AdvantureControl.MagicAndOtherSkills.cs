/*
 * Resolves non-physical skills between two combatants as coroutines: MagicSkills handles skill IDs
 * 101–122 and OtherSkills handles IDs in the 400s. Each method first maps IsStuff and hitself onto
 * a caster (Provider) and a target (Receiver), taken from the shared Mystuff/Stuff and
 * Myenemy/GOs[position] pairs. It then waits, spawns effect prefabs and passes numbers to other
 * coroutines such as MagicAttackHitResult, PutStatusIntoSC, ShowGetHeal, ShowGetHurt and
 * InstantKill, yielding on each so the steps run strictly in order. MagicSkills can call itself
 * again with the sides swapped while ReflectNum stays above zero, and after resolving it may start
 * FightAct so the target answers with the same skill. Both methods end with their animator-end
 * hook, except when skill 410 in OtherSkills exits early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Text;
using System.Linq;

using UnityEngine.EventSystems;

public partial class AdvantureControl : MonoBehaviour
{
    /// <summary>
    /// Coroutine for skill IDs 101–122. ReflectNum caps how many times the status-22 branch can
    /// send the spell back, and each send-back lowers it by one. conter marks a call that is itself
    /// an answer; such a call skips both the send-back check and the closing counter step, so an
    /// answer cannot set off another answer.
    /// </summary>
    IEnumerator MagicSkills(bool IsStuff, bool hitself, int ReflectNum, int skillID, bool conter)
    {
        // Multiplier for the damage of 101–107. It stays 1 unless the target holds status slot 22
        // and the caster has skill 349. Heals and statuses never use it.
        float rate = 1;
        StuffClass Provider = new StuffClass();
        StuffClass Receiver = new StuffClass();
        GameObject ProvGO;
        GameObject ReceGO;
        // IsStuff picks the caster's side, and hitself makes the target the caster itself;
        // otherwise the target is the opposite side. Every branch replaces the StuffClass
        // instances created above.
        if (IsStuff == true)
        {
            Provider = Mystuff;
            ProvGO = Stuff;
            if (hitself == true)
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
            if (hitself == true)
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
        yield return new WaitForSeconds(0.5f);
        // Status slot 22 on the target, which skill 117 grants, reacts only to the magic in
        // 101–107 and 118–120, and never during an answering cast.
        if (Receiver.Statu[22] > 0)
        {
            if ((skillID >= 101 && skillID <= 107) || (skillID >= 118 && skillID <= 120))
            {
                if (conter == false)
                {
                    // A caster with skill 349 is not sent back; the damage is doubled instead, so
                    // 102 deals 100 × 2 = 200. This test comes first, so skill 349 wins even while
                    // ReflectNum is still positive.
                    if (Provider.skills.Contains(349) == true)
                    {
                        InstanPartical(AF.item.Partical_Advanture[21], ReceGO.transform.position + new Vector3(0, 15, 0));
                        yield return StartCoroutine(ShowSkill(349, Provider, ProvGO));
                        rate = 2;
                    }
                    else if (ReflectNum > 0)
                    {
                        string skillName = "<color=#ffa500ff>" + AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], skillID) + "</color>";
                        InstanPartical(AF.item.Partical_Advanture[21], ReceGO.transform.position + new Vector3(0, 15, 0));
                        yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(140) + skillName));
                        // The spell is run again from the target's side with one fewer send-back.
                        // If the new target also holds slot 22 it bounces again: starting from 2
                        // the count goes 2 → 1 → 0, and the third resolution lands regardless. The
                        // recursive call performs the effect, the end hook and the HP checks, so
                        // this call stops right after it returns.
                        ReflectNum--;
                        yield return StartCoroutine(MagicSkills(!IsStuff, hitself, ReflectNum, skillID, false));
                        yield break;
                    }
                }
            }
        }
        // 101–103 use fixed damage rather than the formula: 20, 100 and 500, shown with 1, 3 and 5
        // particle bursts.
        if (skillID == 101 || skillID == 102 || skillID == 103)
        {
            if (skillID == 101)
            {
                InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0));
            }
            else if (skillID == 102)
            {
                for (int j = 0; j < 3; j++)
                {
                    // The int overload of Random.Range excludes its upper bound, so each burst is
                    // shifted by -10 to 9 units on x and on y.
                    InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0) + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0));
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else
            {
                for (int j = 0; j < 5; j++)
                {
                    InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0) + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0));
                    yield return new WaitForSeconds(0.2f);
                }
            }
            int damage = 0;
            if (skillID == 101)
            {
                damage = 20;
            }
            else if (skillID==102)
            {
                damage = 100;
            }
            else
            {
                damage = 500;
            }
            yield return new WaitForSeconds(0.5f);
            // The damage is cast to int after multiplying by rate. ReflectNum is passed on to
            // MagicAttackHitResult.
            yield return StartCoroutine(MagicAttackHitResult(ReceGO, ProvGO, Provider, Receiver, (int)(damage * rate), skillID, ReflectNum));
        }
        else if (skillID >= 104 && skillID <= 106)
        {
            // A caster whose magic0 is 0 gets the same generic particles as 101–103; any other
            // magic0 value selects a dedicated prefab.
            if (Provider.magic0 == 0)
            {
                if (skillID == 104)
                {
                    InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0));
                }
                else if (skillID == 105)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0) + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0));
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                else
                {
                    for (int j = 0; j < 5; j++)
                    {
                        InstanPartical(AF.item.Partical_Advanture[20], ReceGO.transform.position + new Vector3(0, 15, 0) + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0));
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            }
            else
            {
                // The prefab index is 21 + magic0 × 3, plus 0, 1 or 2 for skills 104, 105 and 106,
                // so each magic0 value owns three consecutive entries; magic0 = 2 with skill 105
                // picks entry 28. These instances are parented under UA and tracked in Prefabs.
                GameObject PromptText;
                if (skillID == 104)
                {
                    if (IsStuff == true)
                    {
                        PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[21 + Provider.magic0 * 3], ProvGO.transform.position + new Vector3(15, 15, 0), Quaternion.identity) as GameObject;
                        PromptText.transform.parent = UA.transform;
                        Prefabs.Add(PromptText);
                    }
                    else
                    {
                        // On the Myenemy side the effect starts to the left of the caster and its
                        // z scale is set to -1, mirroring the placement on the Mystuff side.
                        PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[21 + Provider.magic0 * 3], ProvGO.transform.position + new Vector3(-15, 15, 0), Quaternion.identity) as GameObject;
                        PromptText.transform.parent = UA.transform;
                        Prefabs.Add(PromptText);
                        PromptText.transform.localScale = new Vector3(1, 1, -1);
                    }
                }
                else if (skillID == 105)
                {
                    if (IsStuff == true)
                    {
                        PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[21 + Provider.magic0 * 3 + 1], ProvGO.transform.position + new Vector3(15, 15, 0), Quaternion.identity) as GameObject;
                        PromptText.transform.parent = UA.transform;
                        Prefabs.Add(PromptText);
                    }
                    else
                    {
                        PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[21 + Provider.magic0 * 3 + 1], ProvGO.transform.position + new Vector3(-15, 15, 0), Quaternion.identity) as GameObject;
                        PromptText.transform.parent = UA.transform;
                        Prefabs.Add(PromptText);
                        PromptText.transform.localScale = new Vector3(1, 1, -1);
                    }
                }
                else
                {
					// The third-tier effect spawns at the target rather than beside the caster, so
					// it uses no side-specific offset or flip.
					PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[21 + Provider.magic0 * 3 + 2], ReceGO.transform.position, Quaternion.identity) as GameObject;
					PromptText.transform.parent = UA.transform;
					Prefabs.Add(PromptText);
                }
            }
            int damage = 0;
            if (skillID == 104)
            {
                // Base power is 40, 100 or 200 plus a roll in [MATKmin0, MATKmax0), with the
                // maximum excluded by the int Random.Range. MagicDamageCalculat also receives the
                // caster's magic0.
                damage = AF.fomula.MagicDamageCalculat(Provider, Receiver, Provider.magic0, 40 + UnityEngine.Random.Range(Provider.MATKmin0, Provider.MATKmax0));
            }
            else if (skillID == 105)
            {
                damage = AF.fomula.MagicDamageCalculat(Provider, Receiver, Provider.magic0, 100 + UnityEngine.Random.Range(Provider.MATKmin0, Provider.MATKmax0));
            }
            else
            {
                damage = AF.fomula.MagicDamageCalculat(Provider, Receiver, Provider.magic0, 200 + UnityEngine.Random.Range(Provider.MATKmin0, Provider.MATKmax0));
            }
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(MagicAttackHitResult(ReceGO, ProvGO, Provider, Receiver, (int)(damage * rate), skillID, ReflectNum));
        }
        else if (skillID == 107)
        {
            InstanPartical(AF.item.Partical_Advanture[42], ReceGO.transform.position);
            yield return new WaitForSeconds(0.5f);
            for (int n = 0; n < 5; n++)
            {
                InstanPartical(AF.item.Partical_Advanture[43], ReceGO.transform.position + new Vector3(0, 15, 0) + new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0));
                yield return new WaitForSeconds(0.4f);
            }
            int damage = 0;
            // 107 passes 0 in place of magic0 with base 500, so unlike 104–106 its result does not
            // depend on the caster's magic0.
            damage = AF.fomula.MagicDamageCalculat(Provider, Receiver, 0, 500 + UnityEngine.Random.Range(Provider.MATKmin0, Provider.MATKmax0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(MagicAttackHitResult(ReceGO, ProvGO, Provider, Receiver, (int)(damage * rate), skillID, ReflectNum));
        }
        else if (skillID == 108 || skillID == 109 || skillID == 110 || skillID == 111 || skillID == 112)
        {
            if (skillID == 108 || skillID == 109 || skillID == 110)
            {
                InstanPartical(AF.item.Partical_Advanture[44], ProvGO.transform.position + new Vector3(0, 15, 0));
            }
            else
            {
                InstanPartical(AF.item.Partical_Advanture[45], ProvGO.transform.position + new Vector3(0, 15, 0));
            }
            // Healing always targets the caster: the GameObject and StuffClass arguments below are
            // both the Provider pair, whatever hitself says.
            int heal = 0;
            if (skillID == 108)
            {
                heal = 50;
            }
            else if (skillID == 109)
            {
                heal = 200;
            }
            else if (skillID == 110)
            {
                heal = 600;
            }
            else if (skillID == 111)
            {
                // 111 heals half of Attribute[0], rounded half-up, so 301 gives 150.5 + 0.5 → 151.
                // 112 heals the full Attribute[0].
                heal = (int)(Provider.Attribute[0] * 0.5f + 0.5f);
            }
            else if (skillID == 112)
            {
                heal = Provider.Attribute[0];
            }
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(MagicAttackHitResult(ProvGO, ProvGO, Provider, Provider, heal, skillID, ReflectNum));
        }
        else if (skillID == 113 || skillID == 114 || skillID == 115 || skillID == 116 || skillID == 117)
        {
            if (skillID == 113 || skillID == 115)
            {
                InstanPartical(AF.item.Partical_Advanture[23], ProvGO.transform.position + new Vector3(0, 15, 0));
            }
            else if (skillID == 117)
            {
                InstanPartical(AF.item.Partical_Advanture[21], ProvGO.transform.position + new Vector3(0, 15, 0));
            }
            else
            {
                InstanPartical(AF.item.Partical_Advanture[22], ProvGO.transform.position + new Vector3(0, 15, 0));
            }
            yield return new WaitForSeconds(0.5f);
            // Self-statuses map 113→18, 114→19, 115→20, 116→21 and 117→22, each with value 3. Slot
            // 22 is the one tested at the top of this method, so 117 enables the send-back.
            if (skillID == 113)
            {
                yield return StartCoroutine(PutStatusIntoSC(Provider, 18, 3));
            }
            else if (skillID == 115)
            {
                yield return StartCoroutine(PutStatusIntoSC(Provider, 20, 3));
            }
            else if (skillID == 114)
            {
                yield return StartCoroutine(PutStatusIntoSC(Provider, 19, 3));
            }
            else if (skillID == 116)
            {
                yield return StartCoroutine(PutStatusIntoSC(Provider, 21, 3));
            }
            else
            {
                yield return StartCoroutine(PutStatusIntoSC(Provider, 22, 3));
            }
        }
        else if (skillID == 118 || skillID == 119 || skillID == 120)
        {
            if (skillID == 118)
            {
                InstanPartical(AF.item.Partical_Advanture[47], ReceGO.transform.position + new Vector3(0, 15, 0));
            }
            else if (skillID == 119)
            {
                InstanPartical(AF.item.Partical_Advanture[46], ReceGO.transform.position + new Vector3(0, 15, 0));
            }
            else
            {
                GameObject PromptText = GameObject.Instantiate(AF.item.Partical_Advanture[48], ProvGO.transform.position + new Vector3(0, 15, 0), Quaternion.identity) as GameObject;
                PromptText.transform.parent = UA.transform;
                Prefabs.Add(PromptText);
                // The Myenemy-side caster gets its effect mirrored through a z scale of -1, as in
                // 104 and 105.
                if (IsStuff == false)
                {
                    PromptText.transform.localScale = new Vector3(1, 1, -1);
                }
            }
            yield return new WaitForSeconds(0.5f);
            if (skillID == 118)
            {
                // 118 puts slot 3 with a value of 2–4 (upper bound excluded), and 119 puts slot 7
                // with 10.
                yield return StartCoroutine(PutStatusIntoSC(Receiver, 3, UnityEngine.Random.Range(2, 5)));
            }
            else if (skillID == 119)
            {
                yield return StartCoroutine(PutStatusIntoSC(Receiver, 7, 10));
            }
            else
            {
                // 120 rolls each index from 0 to 13 on its own with a 15% chance, averaging about
                // 2.1 statuses and possibly none. Index 7 gets 10, index 1 gets 1–2, the other
                // indices up to 11 get 2–3, and indices 12 and 13 are shifted by 4 to slots 16 and
                // 17.
                for (int i = 0; i <= 13; i++)
                {
                    int rand = UnityEngine.Random.Range(0, 100);
                    if (rand < 15)
                    {
                        if (i == 7)
                        {
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, i, 10));
                        }
                        else if (i == 1)
                        {
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, i, UnityEngine.Random.Range(1, 3)));
                        }
                        else if (i <= 11)
                        {
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, i, UnityEngine.Random.Range(2, 4)));
                        }
                        else
                        {
                            yield return StartCoroutine(PutStatusIntoSC(Receiver, i + 4, UnityEngine.Random.Range(2, 4)));
                        }
                    }
                }
            }
        }
        else if (skillID == 121 || skillID == 122)
        {
            InstanPartical(AF.item.Partical_Advanture[49], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // Pairs the target's magic0 with a partner value: even values step down and odd values
            // step up, so 1↔2, 3↔4 and 5↔6. When magic0 is 0 the computed -1 is never used,
            // because the next check stops there.
            int EnemyMagic = Receiver.magic0;
            int NegEnemyMagic = 0;
            if (Receiver.magic0 % 2 == 0)
            {
                NegEnemyMagic = EnemyMagic - 1;
            }
            else
            {
                NegEnemyMagic = EnemyMagic + 1;
            }
            if (EnemyMagic == 0)
            {
                yield return StartCoroutine(ShowText(AF.MC.GetString(146)));
            }
            else if (skillID == 121)
            {
                // The loop body runs exactly once. Only non-zero magic0/magic1 fields are
                // overwritten, so a caster with both at 0 gains nothing and is shown string 144.
                for (int i = 0; i < 1; i++)
                {
                    if (Provider.magic0 != 0)
                    {
                        Provider.magic0 = NegEnemyMagic;
                    }
                    if (Provider.magic1 != 0)
                    {
                        Provider.magic1 = NegEnemyMagic;
                    }
                    if (Provider.magic0 == 0 && Provider.magic1 == 0)
                    {
                        yield return StartCoroutine(ShowText(AF.MC.GetString(144)));
                    }
                    else
                    {
                        // The message appends string 4 + NegEnemyMagic, so a new value of 2 reads
                        // string 6.
                        yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(145) + AF.MC.GetString(4 + NegEnemyMagic)));
                    }
                }
            }
            else if (skillID == 122)
            {
                // Adds every other MDEFmin/MDEFmax entry of the caster into the entry at index
                // EnemyMagic − 1 and leaves the source entries unchanged. With min values 1..6 and
                // EnemyMagic 3, index 2 becomes 3+1+2+4+5+6 = 21. EnemyMagic must be 1–6 for the
                // index to fall within the six entries read.
                for (int g = 0; g < 6; g++)
                {
                    if (g != (EnemyMagic - 1))
                    {
                        Provider.MDEFmin[(EnemyMagic - 1)] += Provider.MDEFmin[g];
                        Provider.MDEFmax[(EnemyMagic - 1)] += Provider.MDEFmax[g];
                    }
                }
                yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(147) + AF.MC.GetString(4 + EnemyMagic)));

            }

        }
        // The hook receives this call's IsStuff, so after a send-back it is given the swapped
        // side.
        MagicSkillsAnimatorEnd(IsStuff, 1);
        // Each side whose HP is at or below zero gets one pass through CheckSkill269 if it has
        // skill 269. If HP is still not above zero afterwards, the coroutine ends, so no counter
        // follows a defeat. Mystuff is checked before Myenemy.
        if (Mystuff.HP <= 0)
        {
            if (Mystuff.skills.Contains(269) == true)
            {
                yield return StartCoroutine(CheckSkill269(Mystuff, Stuff));

            }
        }
        if (Mystuff.HP <= 0)
        {
            yield break;
        }
        if (Myenemy.HP <= 0)
        {

            if (Myenemy.skills.Contains(269) == true)
            {
                yield return StartCoroutine(CheckSkill269(Myenemy, GOs[position]));
            }
        }
        if (Myenemy.HP <= 0)
        {
            yield break;
        }

        // Only a cast that is not an answer, not aimed at the caster, and still has ReflectNum at
        // 2 qualifies, so a spell sent back from 2 (now 1) is not answered. A target with 241 or
        // 242 (241 is shown if it has both) casts the same skill back through FightAct with conter
        // true, which blocks any further answer.
        if (conter == false)
        {
            if (hitself == false)
            {
                if (ReflectNum == 2)
                {
                    if ((skillID >= 101 && skillID <= 107) || (skillID >= 118 && skillID <= 120))
                    {
                        if (Receiver.skills.Contains(241) == true || Receiver.skills.Contains(242) == true)
                        {
                            if (Receiver.skills.Contains(241) == true)
                            {
                                yield return StartCoroutine(ShowSkill(241, Receiver, ReceGO));

                            }
                            else
                            {
                                yield return StartCoroutine(ShowSkill(242, Receiver, ReceGO));

                            }
                            yield return StartCoroutine(FightAct(!IsStuff, skillID, true));
                        }
                    }
                }
            }
        }


    }
    /// <summary>
    /// Coroutine for skill IDs in the 400s. It resolves sides the same way as MagicSkills but has
    /// no ReflectNum, send-back or counter logic. IDs with no branch, such as 411 or 417, only wait
    /// and then call the end hook.
    /// </summary>
    IEnumerator OtherSkills(bool IsStuff, bool hitself,int skillID)
    {
        StuffClass Provider = new StuffClass();
        StuffClass Receiver = new StuffClass();
        GameObject ProvGO;
        GameObject ReceGO;
        if (IsStuff == true)
        {
            Provider = Mystuff;
            ProvGO = Stuff;
            if (hitself == true)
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
            if (hitself == true)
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
        yield return new WaitForSeconds(0.5f);
        if (skillID == 401 || skillID == 402 || skillID == 403)
        {
            InstanPartical(AF.item.Partical_Advanture[0], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            int heal = 0;
            // 401–403 heal 10%, 20% or 30% of Attribute[0] through skillID − 400, rounded half-up:
            // Attribute[0] 250 with skill 402 gives 50 + 0.5 → 50.
            heal = (int)(Provider.Attribute[0] * 0.1 * (skillID - 400) + 0.5f);
            yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
        }
        else if (skillID == 404 || skillID == 405)
        {
            InstanPartical(AF.item.Partical_Advanture[57], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 404 clears slot 0 and 405 clears slot 2, the slots that 413 and 414 put on a target.
            // If the caster lacks the status, only the effect plays. A caster with skill 293 keeps
            // slot 0 and is shown string 157 instead.
            if (Provider.Statu[0] > 0 && skillID == 404)
            {
                if (Provider.skills.Contains(293) == true)
                {
                    yield return StartCoroutine(ShowText(AF.MC.GetString(157)));
                }
                else
                {
                    yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(155)));
                    Provider.Statu[0] = 0;
                }
            }
            else if (Provider.Statu[2] > 0 && skillID == 405)
            {
                yield return StartCoroutine(ShowText(Provider.Name + AF.MC.GetString(156)));
                Provider.Statu[2] = 0;
            }

        }
        else if (skillID == 406 || skillID == 407 || skillID == 408 || skillID == 409)
        {
            InstanPartical(AF.item.Partical_Advanture[52], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // Consecutive ID ranges map to status slots by offset: 406–409 → 12–15 with 4, 425–426
            // → 16–17 with 5, and further down 419–421 → 26–28 with 1 and 422–424 → 29–31 with 2.
            yield return StartCoroutine(PutStatusIntoSC(Provider, skillID - 406 + 12, 4));
        }
        else if (skillID == 425 || skillID == 426)
        {
            InstanPartical(AF.item.Partical_Advanture[52], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, skillID - 425 + 16, 5));
        }
        else if (skillID == 436)
        {
            InstanPartical(AF.item.Partical_Advanture[58], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 436 puts slot 34 on the target with value 1.
            yield return StartCoroutine(PutStatusIntoSC(Receiver, 34, 1));
        }
        else if (skillID == 410)
        {
            // 410 works only when the caster's Stuff flag is set and the target's is not; cast
            // from the other side it only reaches the end hook. A target with Stuff set ends the
            // coroutine at once, skipping OtherSkillsAnimatorEnd.
            if (Provider.Stuff == true)
            {
                if (Receiver.Stuff == false)
                {
                    InstanPartical(AF.item.Partical_Advanture[58], ReceGO.transform.position + new Vector3(0, 15, 0));
                    yield return new WaitForSeconds(0.5f);
                    InstanPartical(AF.item.Partical_Advanture[58], ProvGO.transform.position + new Vector3(0, 15, 0));
                    yield return new WaitForSeconds(0.5f);

                    // Receiver.steal limits each target to one successful take; later attempts
                    // show string 159.
                    if (Receiver.steal == false)
                    {
                        List<int> items = new List<int>();
                        // item0 is always taken. If Mystuff.StuffID is 10, one more roll adds
                        // item0, item1 or item2 (Range(0,3) yields 0–2), so item0 can appear
                        // twice.
                        items.Add(AF.Sys.ReadInt("enemy", "item" + 0.ToString(), Receiver.StuffID));
                        if (Mystuff.StuffID == 10)
                        {
                            items.Add(AF.Sys.ReadInt("enemy", "item" + UnityEngine.Random.Range(0, 3).ToString(), Receiver.StuffID));
                        }
                        // EnemyAvailable[StuffID][1 + n] holds "0"/"1" strings; entry 1 is flagged
                        // for the guaranteed item0.
                        if (AF.User.EnemyAvailable[Receiver.StuffID][1] == 0.ToString())
                        {
                            AF.User.EnemyAvailable[Receiver.StuffID][1] = 1.ToString();
                        }
                        for (int n = 1; n < 3; n++)
                        {
                            // Slots 1 and 2 each roll 0–99 against AF.EnemyDropRate[n]; a rate of
                            // 30 succeeds on rolls 0–29 and then flags entry 1 + n.
                            float rate = UnityEngine.Random.Range(0, 100);
                            if (rate < AF.EnemyDropRate[n])
                            {
                                items.Add(AF.Sys.ReadInt("enemy", "item" + n.ToString(), Receiver.StuffID));
                                if (AF.User.EnemyAvailable[Receiver.StuffID][1 + n] == 0.ToString())
                                {
                                    AF.User.EnemyAvailable[Receiver.StuffID][1 + n] = 1.ToString();
                                }
                            }
                        }
                        // All gathered IDs go to AdditemIntoInventory in one call, and steal is
                        // set only after the following wait.
                        AdditemIntoInventory(items);
                        yield return new WaitForSeconds(0.5f);
                        Receiver.steal = true;
                    }
                    else
                    {
                        yield return StartCoroutine(ShowText(AF.MC.GetString(159)));
                    }
                }
                else
                {
                    yield break;
                }
            }
        }
        else if (skillID == 412)
        {
            InstanPartical(AF.item.Partical_Advanture[59], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, 23, 2));
        }
        else if (skillID == 413)
        {
            InstanPartical(AF.item.Partical_Advanture[14], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 413 and 414 put slots 0 and 2 on the target with a value of 4 or 5.
            yield return StartCoroutine(PutStatusIntoSC(Receiver, 0, UnityEngine.Random.Range(4, 6)));
        }
        else if (skillID == 414)
        {
            InstanPartical(AF.item.Partical_Advanture[10], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Receiver, 2, UnityEngine.Random.Range(4, 6)));
        }
        else if (skillID == 415)
        {
            InstanPartical(AF.item.Partical_Advanture[60], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 415 and 416 both put slot 24 with 1 and then heal 20% or 50% of Attribute[0]. Unlike
            // 401–403 they truncate: 249 × 0.2 = 49.8 → 49.
            yield return StartCoroutine(PutStatusIntoSC(Provider, 24, 1));
            int heal = (int)(Provider.Attribute[0] * 0.2f);
            yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
        }
        else if (skillID == 416)
        {
            InstanPartical(AF.item.Partical_Advanture[60], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, 24, 1));
            int heal = (int)(Provider.Attribute[0] * 0.5f);
            yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
        }
        else if (skillID == 418)
        {
            InstanPartical(AF.item.Partical_Advanture[61], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 418 puts slot 25 on the target with a value of 3 or 4.
            yield return StartCoroutine(PutStatusIntoSC(Receiver, 25, UnityEngine.Random.Range(3, 5)));
        }
        else if (skillID == 419 || skillID == 420 || skillID == 421)
        {
            InstanPartical(AF.item.Partical_Advanture[55], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, skillID - 419 + 26, 1));
        }
        else if (skillID == 422 || skillID == 423 || skillID == 424)
        {
            InstanPartical(AF.item.Partical_Advanture[62], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, skillID - 422 + 29, 2));
        }
        else if (skillID == 427)
        {
            InstanPartical(AF.item.Partical_Advanture[23], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 427 and 428 put slots 32 and 33 on the caster with 1.
            yield return StartCoroutine(PutStatusIntoSC(Provider, 32, 1));
        }
        else if (skillID == 428)
        {
            InstanPartical(AF.item.Partical_Advanture[63], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutStatusIntoSC(Provider, 33, 1));
        }
        else if (skillID == 429)
        {
            InstanPartical(AF.item.Partical_Advanture[11], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            // 429 succeeds on rolls 0–69 (70%) and puts slot 1 with 2–3; otherwise it shows string
            // 157.
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < 70)
            {
                yield return StartCoroutine(PutStatusIntoSC(Receiver, 1, UnityEngine.Random.Range(2, 4)));
            }
            else
            {
                yield return StartCoroutine(ShowText(AF.MC.GetString(157)));
            }
        }
        else if (skillID == 430)
        {
            GameObject g = GameObject.Instantiate(AF.item.Partical_Advanture[64], ProvGO.transform.position + new Vector3(0, 15, 0), Quaternion.identity) as GameObject;
            g.transform.parent = UA.transform;
            Prefabs.Add(g);
            // The Myenemy-side caster's effect is mirrored through a z scale of -1.
            if (IsStuff == false)
            {
                g.transform.localScale = new Vector3(1, 1, -1);
            }
            yield return new WaitForSeconds(0.5f);
            // 430, 431 and 432 pass a fixed amount to ShowGetHurt: 99, 999, or the caster's
            // current HP.
            yield return StartCoroutine(ShowGetHurt(ReceGO, Provider, Receiver, false, 99, false));
        }
        else if (skillID == 431)
        {
            InstanPartical(AF.item.Partical_Advanture[65], ReceGO.transform.position);
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(ShowGetHurt(ReceGO, Provider, Receiver, false, 999, false));
        }
        else if (skillID == 432)
        {
            InstanPartical(AF.item.Partical_Advanture[66], ProvGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(ShowGetHurt(ReceGO, Provider, Receiver, false, Provider.HP, false));
        }
        else if (skillID == 433)
        {
            InstanPartical(AF.item.Partical_Advanture[67], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            int rand = UnityEngine.Random.Range(0, 100);
            // When the Mystuff side casts at position 9 and that object's EnemyAnimator has
            // BigBoss set, or AdvID is 32 or more, rand becomes 100 and always fails. 434 and 435
            // repeat this guard.
            if (IsStuff == true && position == 9)
            {
                if (GOs[9].GetComponent<EnemyAnimator>().BigBoss == true || AdvID >= 32)
                {
                    rand = 100;
                }
            }
            // Success on rolls 0–59 (60%) sends 25% of the target's current HP, rounded half-up,
            // to InstantKill: 301 HP gives 75.25 + 0.5 → 75.
            if (rand < 60)
            {
                int damage = (int)(Receiver.HP * 0.25f + 0.5f);
                yield return StartCoroutine(InstantKill(ReceGO, Provider, Receiver, false, damage));
            }
            else
            {
                yield return StartCoroutine(ShowText(AF.MC.GetString(157)));
            }
        }
        else if (skillID == 434)
        {
            InstanPartical(AF.item.Partical_Advanture[67], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            int rand = UnityEngine.Random.Range(0, 100);
            if (IsStuff == true && position == 9)
            {
                if (GOs[9].GetComponent<EnemyAnimator>().BigBoss == true || AdvID >= 32)
                {
                    rand = 100;
                }
            }
            // Success on rolls 0–39 (40%) sends half of the current HP, rounded half-up: 301 →
            // 151.
            if (rand < 40)
            {
                int damage = (int)(Receiver.HP * 0.5f + 0.5f);
                yield return StartCoroutine(InstantKill(ReceGO, Provider, Receiver, false, damage));
            }
            else
            {
                yield return StartCoroutine(ShowText(AF.MC.GetString(157)));
            }
        }
        else if (skillID == 435)
        {
            InstanPartical(AF.item.Partical_Advanture[67], ReceGO.transform.position + new Vector3(0, 15, 0));
            yield return new WaitForSeconds(0.5f);
            int rand = UnityEngine.Random.Range(0, 100);
            if (IsStuff == true && position == 9)
            {
                if (GOs[9].GetComponent<EnemyAnimator>().BigBoss == true || AdvID >= 32)
                {
                    rand = 100;
                }
            }
            // Success on rolls 0–19 (20%) sends the target's whole current HP.
            if (rand < 20)
            {
                int damage = Receiver.HP;
                yield return StartCoroutine(InstantKill(ReceGO, Provider, Receiver, false, damage));
            }
            else
            {
                yield return StartCoroutine(ShowText(AF.MC.GetString(157)));
            }
        }
        // Reached by every branch except the early exit in 410.
        OtherSkillsAnimatorEnd(IsStuff, 1);
    }
}
