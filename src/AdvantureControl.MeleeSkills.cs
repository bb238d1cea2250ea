/*
 * Runs one melee skill as a coroutine. It first picks the acting and struck sides from IsStuff and
 * hitself, then works out which weapon hands can swing, then branches on skillID. Each branch
 * plays animations, rolls hits, gets damage from AF.fomula.DamageCalculate and passes each result
 * to MeleeAttackHitResult. Every branch loops over hand indices i0..AttackHands, passing true to
 * DamageCalculate for hand 0 and false for hand 1. Shared state read or written includes Mystuff,
 * Myenemy, Stuff, GOs[position], the Prefabs list and, for skill 36, AF.User.EnemyAvailable and
 * the receiver's steal flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine.UI;

public partial class AdvantureControl : MonoBehaviour
{
    /// <summary>
    /// Coroutine body; callers must run it through StartCoroutine or yield on it so the waits and
    /// nested coroutines play in order. The critical parameter is a local copy, so the skill 34/35
    /// branch can raise it to true for later hands without affecting the caller.
    /// </summary>
    IEnumerator MeleeSkills(bool IsStuff, bool critical, bool hitself, int skillID, bool conter)
    {
        StuffClass Provider = new StuffClass();
        StuffClass Receiver = new StuffClass();
        GameObject ProvGO;
        GameObject ReceGO;
        // Every path below assigns both Provider/Receiver and their GameObjects. The player side
        // is always Mystuff with Stuff, and the enemy side is always Myenemy with GOs[position].
        // When hitself is set, Receiver and ReceGO point at the provider itself, so the skill
        // lands on its own user.
        if (IsStuff)
        {
            Provider = Mystuff;
            ProvGO = Stuff;
            if (hitself)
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
            if (hitself)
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
        // A hand counts as armed only when its minimum attack is above zero: ATKmin0 stands for
        // hand 0 and ATKmin1 for hand 1. A weapon whose ATKmin is 0 is treated as an empty hand.
        bool leftweapon = false;
        bool rightweapon = false;
        if (Provider.ATKmin0 > 0)
        {
            leftweapon = true;
        }
        if (Provider.ATKmin1 > 0)
        {
            rightweapon = true;
        }
        // Only the player side aborts here when both hands are empty. It shows two messages and
        // waits 0.5 s, and no skill branch runs. An enemy with no armed hand falls through, and
        // the loop bounds below then skip every branch body.
        if (IsStuff)
        {
            if (leftweapon == false)
            {
                if (rightweapon == false)
                {
                    yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(68)));
                    yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(69) + Myenemy.Name));
                    yield return new WaitForSeconds(0.5f);
                    yield break;
                }
            }
        }
        // These two values set the hand loop range i0..AttackHands. Both hands armed gives 0..1,
        // so there are two passes. Left only gives 0..0 and right only gives 1..1. Neither gives
        // i0 = 1 and AttackHands = 0, so no loop body runs.
        int AttackHands = 0;
        int i0 = 0;
        if (rightweapon)
        {
            AttackHands = 1;
        }
        if (leftweapon == false)
        {
            i0 = 1;
        }

        // Skills 0, 1 and 2 swing skillID + 2 times per armed hand. That is 2, 3 or 4 swings each,
        // so skill 2 with both hands armed makes 8 swings in total.
        if (skillID == 0 || skillID == 1 || skillID == 2)
        {
            for (int i = i0; i <= AttackHands; i++)
            {
                int Attimes = skillID + 2;
                for (int y = 0; y < Attimes; y++)
                {
                    // This branch plays the swing animation with 0.5 as the third argument, where
                    // every other branch passes 1.
                    MeleeSkillsAnimator(IsStuff, i, 0.5f);
                    // A miss spawns a floating miss marker and shakes the receiver. No damage is
                    // dealt, and the next swing starts without the 0.8 s pause that follows a hit.
                    if (Hit(Provider,Receiver, skillID) == false)
                    {
                        yield return new WaitForSeconds(0.5f);
                        // The marker is added to Prefabs and parented under
                        // UA.AdvantureBase[itemID]. Self_moveLerp then moves it from 15 to 25
                        // units above the receiver.
                        GameObject miss = Instantiate(AF.item.Miss, ReceGO.transform.position + new Vector3(0, 15, 0), Quaternion.identity) as GameObject;
                        Prefabs.Add(miss);
                        miss.transform.parent = UA.AdvantureBase[itemID].transform;
                        miss.GetComponent<Self_moveLerp>().act(ReceGO.transform.position + new Vector3(0, 15, 0), ReceGO.transform.position + new Vector3(0, 25, 0), 1);
                        ReceGO.GetComponent<Self_shaking>().act(0.5f, 1);
                    }
                    else
                    {
                        // Hand 0 and hand 1 differ only in the last DamageCalculate argument. Both
                        // then run the same result and death checks.
                        if (i == 0)
                        {
                            yield return StartCoroutine(ShowHits(ReceGO, critical));
                            int damage = AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                            // A result of zero or less skips MeleeAttackHitResult entirely and
                            // only shows message 128, so the receiver's HP is not touched on that
                            // swing.
                            if (damage > 0)
                            {
                                yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                                // These checks look at the fixed Mystuff and Myenemy rather than
                                // Provider and Receiver, so they apply whichever side attacked and
                                // also when hitself is set. CheckSkill269 runs only for a side at
                                // zero HP that owns skill 269. HP is then read again, because only
                                // a side still at zero or below ends the skill. The yield break
                                // stops all remaining swings and hands.
                                if (Mystuff.HP <= 0)
                                {
                                    if (Mystuff.skills.Contains(269))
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
                                    if (Myenemy.skills.Contains(269))
                                    {
                                        yield return StartCoroutine(CheckSkill269(Myenemy, GOs[position]));
                                    }
                                }
                                if (Myenemy.HP <= 0)
                                {
                                    yield break;
                                }
                            }
                            else
                            {
                                // The ShowText enumerator is yielded directly here rather than
                                // wrapped in StartCoroutine, unlike the other ShowText calls in
                                // this method.
                                yield return ShowText(AF.MC.GetString(128));
                            }
                        }
                        else
                        {
                            yield return StartCoroutine(ShowHits(ReceGO, critical));
                            int damage = AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                            if (damage > 0)
                            {
                                yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                                if (Mystuff.HP <= 0)
                                {
                                    if (Mystuff.skills.Contains(269))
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
                                    if (Myenemy.skills.Contains(269))
                                    {
                                        yield return StartCoroutine(CheckSkill269(Myenemy, GOs[position]));
                                    }
                                }
                                if (Myenemy.HP <= 0)
                                {
                                    yield break;
                                }
                            }
                            else
                            {
                                yield return ShowText(AF.MC.GetString(128));
                            }
                        }
                        // This pause follows every landed swing, whether or not it dealt damage,
                        // but is skipped after a miss. Combined with the 0.5 s in the miss path,
                        // landed and missed swings take different amounts of time.
                        yield return new WaitForSeconds(0.8f);
                    }
                }
            }
        }
        else if (skillID == 3 || skillID == 4)
        {
            // Skills 3 and 4 hit once per hand and heal the provider from that hand's damage.
            // Damage and heal restart at zero for each hand, so the second hand does not heal for
            // the first hand's damage.
            for (int i = i0; i <= AttackHands; i++)
            {
                int damage = 0;
                int heal = 0;
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, skillID) == false)
                {
                    // On a miss no damage or heal happens for this hand, and the loop moves on to
                    // the next hand.
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    if (i == 0)
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                    }
                    else
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                    }
                    // The skill 269 check runs on the Provider, before this hand's damage is
                    // applied.
                    if (Provider.HP <= 0)
                    {
                        if (Provider.skills.Contains(269))
                        {
                            yield return StartCoroutine(CheckSkill269(Provider, ProvGO));
                        }
                    }
                    if (Provider.HP <= 0)
                    {
                        yield break;
                    }
                    // Skill 3 heals half the damage, rounded half up, and skill 4 heals the full
                    // amount. For example, damage 9 under skill 3 gives (int)(4.5 + 0.5) = 5, and
                    // damage 8 gives (int)(4.0 + 0.5) = 4.
                    if (skillID == 3)
                    {
                        heal += (int)(damage * 0.5f + 0.5f);
                    }
                    else
                    {
                        heal += damage;
                    }
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    // The hit result is shown before the heal, and the heal particle and
                    // ShowGetHeal target the provider's own object.
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                    InstanPartical(AF.item.Partical_Advanture[0], ProvGO.transform.position + new Vector3(0, 15, 0));
                    yield return StartCoroutine(ShowGetHeal(ProvGO, Provider, heal, false));
                }
            }
        }
        else if (skillID == 8 || skillID == 9 || skillID == 10 || skillID == 11|| skillID == 12 || skillID == 13 || skillID == 14 || skillID == 15|| skillID == 16 || skillID == 17)
        {
            // Skills 8 to 17 act on tempSC, which PutSCinSC fills from Provider. Every stat change
            // below is written to tempSC, never to Provider. tempSC is then used for both the hit
            // roll and the damage roll.
            StuffClass tempSC = new StuffClass();
            AF.StuffDB.PutSCinSC(ref tempSC, Provider);
            // Skills 8 to 13 each set both hands' magic values to one code, fold physical ATK into
            // MATK and zero the physical ATK. The pairs are 8→1, 9→3, 10→4, 11→2, 12→6 and 13→5.
            // On the player side both weapon outlines are switched on and tinted with
            // AF.MagicColor at index magic − 1, divided by 255 to give the colour range the
            // outline takes.
            if (skillID == 8)
            {
                tempSC.magic0 = 1;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 1;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    // GetComponentInChildren needs a SpriteOutline under each CA hand weapon
                    // object, and the outline changes are made only when the player is the
                    // provider.
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[0] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[0] / 255;
                }
            }
            else if (skillID == 9)
            {
                tempSC.magic0 = 3;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 3;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[2] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[2] / 255;
                }
            }
            else if (skillID == 10)
            {
                tempSC.magic0 = 4;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 4;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[3] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[3] / 255;
                }
            }
            else if (skillID == 11)
            {
                tempSC.magic0 = 2;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 2;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[1] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[1] / 255;
                }
            }
            else if (skillID == 12)
            {
                tempSC.magic0 = 6;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 6;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[5] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[5] / 255;
                }
            }
            else if (skillID == 13)
            {
                tempSC.magic0 = 5;
                tempSC.MATKmin0 += tempSC.ATKmin0;
                tempSC.MATKmax0 += tempSC.ATKmax0;
                tempSC.magic1 = 5;
                tempSC.MATKmin1 += tempSC.ATKmin1;
                tempSC.MATKmax1 += tempSC.ATKmax1;
                tempSC.ATKmin0 = 0;
                tempSC.ATKmax0 = 0;
                tempSC.ATKmin1 = 0;
                tempSC.ATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = true;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[4] / 255;
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().color = AF.MagicColor[4] / 255;
                }
            }
            else if (skillID == 14)
            {
                // Skill 14 is the reverse of 8 to 13: MATK is folded into physical ATK and zeroed.
                // The magic codes are left as they are, and the player's weapon outlines are
                // switched off.
                tempSC.ATKmin0 += tempSC.MATKmin0;
                tempSC.ATKmin1 += tempSC.MATKmin1;
                tempSC.ATKmax0 += tempSC.MATKmax0;
                tempSC.ATKmax1 += tempSC.MATKmax1;
                tempSC.MATKmin0 = 0;
                tempSC.MATKmax0 = 0;
                tempSC.MATKmin1 = 0;
                tempSC.MATKmax1 = 0;
                if (IsStuff)
                {
                    CA.RightHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                }
            }
            else if (skillID == 15)
            {
                // Skill 15 converts only the hands whose current magic value is above zero. A hand
                // without magic keeps its physical ATK untouched.
                if (tempSC.magic0 > 0)
                {
                    tempSC.MATKmin0 += tempSC.ATKmin0;
                    tempSC.MATKmax0 += tempSC.ATKmax0;
                    tempSC.ATKmin0 = 0;
                    tempSC.ATKmax0 = 0;
                }
                if (tempSC.magic1 > 0)
                {
                    tempSC.MATKmin1 += tempSC.ATKmin1;
                    tempSC.MATKmax1 += tempSC.ATKmax1;
                    tempSC.ATKmin1 = 0;
                    tempSC.ATKmax1 = 0;
                }
            }
            else if (skillID == 16)
            {
                // Skill 16 adds half of Attribute[2], rounded half up, to every ATK bound and then
                // halves Attribute[2] in tempSC. For example, Attribute[2] = 7 gives (int)(3.5 +
                // 0.5) = 4, which is added to each of the four bounds, and Attribute[2] becomes 4.
                tempSC.ATKmin0 += (int)(tempSC.Attribute[2] * 0.5f + 0.5f);
                tempSC.ATKmax0 += (int)(tempSC.Attribute[2] * 0.5f + 0.5f);
                tempSC.ATKmin1 += (int)(tempSC.Attribute[2] * 0.5f + 0.5f);
                tempSC.ATKmax1 += (int)(tempSC.Attribute[2] * 0.5f + 0.5f);
                tempSC.Attribute[2] = (int)(tempSC.Attribute[2] * 0.5f + 0.5f);
            }
            else if (skillID == 17)
            {
                // Skill 17 moves all of Attribute[2] into every ATK bound and sets it to 0 in
                // tempSC. For example, Attribute[2] = 7 adds 7 to each bound.
                tempSC.ATKmin0 += tempSC.Attribute[2];
                tempSC.ATKmax0 += tempSC.Attribute[2];
                tempSC.ATKmin1 += tempSC.Attribute[2];
                tempSC.ATKmax1 += tempSC.Attribute[2];
                tempSC.Attribute[2] = 0;
            }
            for (int i = i0; i <= AttackHands; i++)
            {
                int damage = 0;
                MeleeSkillsAnimator(IsStuff, i, 1);
                // Both the hit roll and the damage roll use the adjusted tempSC against the real
                // Receiver.
                if (Hit(tempSC,Receiver, skillID) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    int magic = 0;
                    if (i == 0)
                    {
                        magic = tempSC.magic0;
                        damage += AF.fomula.DamageCalculate(tempSC, Receiver, critical, true);
                    }
                    else
                    {
                        magic = tempSC.magic1;
                        damage += AF.fomula.DamageCalculate(tempSC, Receiver, critical, false);
                    }
                    // Skills 8 to 14 use particle skillID − 7, so 8 gives index 1 and 14 gives
                    // index 7. Skill 15 uses the hand's magic code as the index and shows no
                    // particle when that code is 0. Skills 16 and 17 use index 8.
                    if (skillID >= 8 && skillID <= 14)
                    {
                        InstanPartical(AF.item.Partical_Advanture[skillID - 7], ReceGO.transform.position + new Vector3(0, 15, 0));
                    }
                    else if (skillID == 15)
                    {
                        if (magic != 0)
                        {
                            InstanPartical(AF.item.Partical_Advanture[magic], ReceGO.transform.position + new Vector3(0, 15, 0));
                        }
                    }
                    else
                    {
                        InstanPartical(AF.item.Partical_Advanture[8], ReceGO.transform.position + new Vector3(0, 15, 0));
                    }

                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                }
            }
            // On the player side RenewStuffWeapon runs once after every hand has finished. It is
            // called for all skills 8 to 17, including 15 to 17, which change no outline above.
            if (IsStuff)
            {
                RenewStuffWeapon();
            }
        }
        else if (skillID == 18 || skillID == 19 || skillID == 20 || skillID == 24 || skillID == 25 || skillID == 26 || skillID == 27)
        {
            // Skills 18 to 27 deal normal hand damage and may then apply a status. rate is an
            // integer draw from 0 to 99 stored as a float, so "rate < 60" succeeds on 60 of 100
            // values, a 60% chance, and "rate < 50" gives 50%.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, skillID) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    int damage = 0;
                    if (i == 0)
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                    }
                    else
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                    }
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    {
                        float rate = UnityEngine.Random.Range(0, 100);
                        // Skills 18, 19 and 20 always apply their status, with codes 8, 11 and 9
                        // and a second argument of 3. All of them show particle 9.
                        if (skillID == 18)
                        {
                            InstanPartical(AF.item.Partical_Advanture[9], ReceGO.transform.position + new Vector3(0, 15, 0));
                            // The status is written into Receiver before MeleeAttackHitResult
                            // runs, and the damage itself was already computed without it.
                            AF.RS.PutStatusIntoStuffClass(ref Receiver, 8, 3);
                        }
                        else if (skillID == 19)
                        {
                            InstanPartical(AF.item.Partical_Advanture[9], ReceGO.transform.position + new Vector3(0, 15, 0));
                            AF.RS.PutStatusIntoStuffClass(ref Receiver, 11, 3);
                        }
                        else if (skillID == 20)
                        {
                            InstanPartical(AF.item.Partical_Advanture[9], ReceGO.transform.position + new Vector3(0, 15, 0));
                            AF.RS.PutStatusIntoStuffClass(ref Receiver, 9, 3);
                        }
                        else if (skillID == 24)
                        {
                            // Skills 24 to 27 apply their status only when the roll passes. Skill
                            // 24 applies status 2 with argument 4 at 60%, skill 25 applies status
                            // 4 at 50%, skill 26 applies status 6 at 50%, and skill 27 applies
                            // status 6 with argument 1 at 60%.
                            if (rate < 60)
                            {
                                InstanPartical(AF.item.Partical_Advanture[10], ReceGO.transform.position + new Vector3(0, 15, 0));
                                AF.RS.PutStatusIntoStuffClass(ref Receiver, 2, 4);
                            }
                        }
                        else if (skillID == 25)
                        {
                            if (rate < 50)
                            {
                                InstanPartical(AF.item.Partical_Advanture[13], ReceGO.transform.position + new Vector3(0, 15, 0));
                                AF.RS.PutStatusIntoStuffClass(ref Receiver, 4, 3);
                            }
                        }
                        else if (skillID == 26)
                        {
                            if (rate < 50)
                            {
                                InstanPartical(AF.item.Partical_Advanture[12], ReceGO.transform.position + new Vector3(0, 15, 0));
                                AF.RS.PutStatusIntoStuffClass(ref Receiver, 6, 3);
                            }
                        }
                        else if (skillID == 27)
                        {
                            if (rate < 60)
                            {
                                InstanPartical(AF.item.Partical_Advanture[11], ReceGO.transform.position + new Vector3(0, 15, 0));
                                AF.RS.PutStatusIntoStuffClass(ref Receiver, 6, 1);
                            }
                        }
                        // The hit result is shown after the status step whether or not a status
                        // was applied.
                        yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                    }
                }
            }
        }
        else if (skillID == 21 || skillID == 22 || skillID == 23)
        {
            // Skills 21, 22 and 23 roll the hit with skillID −1 instead of the real ID. Damage
            // then comes from the provider's current HP rather than from DamageCalculate.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, -1) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    int damage = 0;
                    // Each value is truncated. With Provider.HP = 37, skill 21 gives (int)9.25 =
                    // 9, skill 22 gives (int)18.5 = 18 and skill 23 gives 36. Skill 23 leaves
                    // exactly 1 HP when that amount is taken from the provider.
                    if (skillID == 21)
                    {
                        damage = (int)(Provider.HP * 0.25f);
                    }
                    else if (skillID == 22)
                    {
                        damage = (int)(Provider.HP * 0.5f);
                    }
                    else if (skillID == 23)
                    {
                        damage = Provider.HP - 1;
                    }
                    InstanPartical(AF.item.Partical_Advanture[15], ProvGO.transform.position + new Vector3(0, 15, 0));
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    // The same damage is passed to ShowGetHurt on the provider's own object, with
                    // the provider as both combatants. Only after that is it passed to
                    // MeleeAttackHitResult.
                    yield return StartCoroutine(ShowGetHurt(ProvGO, Provider, Provider, false, damage, false));
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                }
            }
        }
        else if (skillID == 34 || skillID == 35)
        {
            // Skills 34 and 35 can only raise critical, never clear it. Skill 35 forces it on for
            // a landed hit. Skill 34 sets it with an integer roll below 60, which is a 60% chance.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, -1) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    // Because critical is the method parameter, once it is set on hand 0 it stays
                    // true for hand 1, which then skips its own roll.
                    if (critical == false)
                    {
                        if (skillID == 35)
                        {
                            critical = true;
                        }
                        else
                        {
                            int roll = Random.Range(0, 100);
                            if (roll < 60)
                            {
                                critical = true;
                            }
                        }
                    }
                    if (critical)
                    {
                        // Particle 16 on the provider marks any critical, whether it came from the
                        // caller or from this branch.
                        InstanPartical(AF.item.Partical_Advanture[16], ProvGO.transform.position + new Vector3(0, 15, 0));
                    }
                    int damage = 0;
                    if (i == 0)
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                    }
                    else
                    {
                        damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                    }
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                }
            }
        }
        else if (skillID == 31 || skillID == 32 || skillID == 33)
        {
            // Skills 31, 32 and 33 make a random number of hit attempts per hand. The integer
            // Random.Range excludes its maximum, so skill 31 makes 2–3 attempts, skill 32 makes
            // 2–4 and skill 33 makes 2–5.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                yield return new WaitForSeconds(0.3f);
                int HitTimes = 0;
                if (skillID == 31)
                {
                    HitTimes = UnityEngine.Random.Range(2, 4);
                }
                else if (skillID == 32)
                {
                    HitTimes = UnityEngine.Random.Range(2, 5);
                }
                else
                {
                    HitTimes = UnityEngine.Random.Range(2, 6);
                }

                InstanPartical(AF.item.Partical_Advanture[17], ReceGO.transform.position + new Vector3(0, 15, 0));
                yield return new WaitForSeconds(0.3f);
                int damage = 0;
                int RealHitTimes = 0;
                // Each attempt rolls its own hit with skillID −1. A miss shows the same floating
                // marker and shake as the skill 0–2 branch.
                for (int n = 0; n < HitTimes; n++)
                {
                    if (Hit(Provider,Receiver, -1) == false)
                    {
                        GameObject miss = Instantiate(AF.item.Miss, ReceGO.transform.position + new Vector3(0, 15, 0), Quaternion.identity) as GameObject;
                        Prefabs.Add(miss);
                        miss.transform.parent = UA.AdvantureBase[itemID].transform;
                        miss.GetComponent<Self_moveLerp>().act(ReceGO.transform.position + new Vector3(0, 15, 0), ReceGO.transform.position + new Vector3(0, 25, 0), 1);
                        ReceGO.GetComponent<Self_shaking>().act(0.5f, 1);
                    }
                    else
                    {
                        RealHitTimes++;
                        float randomRate;
                        // Each landed attempt scales a fresh damage roll by a float drawn from
                        // 0.4–0.6, 0.5–0.7 or 0.6–0.8 and rounds it half up. For example, a roll
                        // of 20 at 0.5 gives (int)(10 + 0.5) = 10. The total is then applied once
                        // through MeleeAttackHitResult.
                        if (skillID == 31)
                        {
                            randomRate = UnityEngine.Random.Range(0.4f, 0.6f);
                        }
                        else if (skillID == 32)
                        {
                            randomRate = UnityEngine.Random.Range(0.5f, 0.7f);
                        }
                        else
                        {
                            randomRate = UnityEngine.Random.Range(0.6f, 0.8f);
                        }
                        if (i == 0)
                        {
                            damage += (int)(AF.fomula.DamageCalculate(Provider, Receiver, critical, true) * randomRate + 0.5f);
                        }
                        else
                        {
                            damage += (int)(AF.fomula.DamageCalculate(Provider, Receiver, critical, false) * randomRate + 0.5f);
                        }
                        yield return StartCoroutine(ShowHits(ReceGO, critical));
                    }
                }
                // The message reports how many attempts landed. MeleeAttackHitResult still runs
                // when all attempts miss, in which case RealHitTimes and damage are 0.
                yield return StartCoroutine(ShowText(Receiver.Name + AF.MC.GetString(138) + RealHitTimes.ToString() + AF.MC.GetString(139)));
                yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
            }
        }
        else if (skillID == 28)
        {
            // Skill 28 makes no hit roll, so every armed hand lands. Particle 18 plays on the
            // provider before the swing.
            for (int i = i0; i <= AttackHands; i++)
            {
                InstanPartical(AF.item.Partical_Advanture[18], ProvGO.transform.position + new Vector3(0, 15, 0));
                MeleeSkillsAnimator(IsStuff, i, 1);
                int damage = 0;
                if (i == 0)
                {
                    damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                }
                else
                {
                    damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                }
                yield return new WaitForSeconds(0.5f);
                yield return StartCoroutine(ShowHits(ReceGO, critical));
                yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
            }
        }
        else if (skillID == 30)
        {
            // Skill 30 builds tempSC once from Receiver and sets its DEFmin and DEFmax to 0. The
            // hit roll uses the real Receiver, while both hands' damage is computed against the
            // zero-defence tempSC.
            StuffClass tempSC = new StuffClass();
            AF.StuffDB.PutSCinSC(ref tempSC, Receiver);
            tempSC.DEFmax = 0;
            tempSC.DEFmin = 0;
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, -1) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    int damage = 0;
                    if (i == 0)
                    {
                        damage += AF.fomula.DamageCalculate(Provider, tempSC, critical, true);
                    }
                    else
                    {
                        damage += AF.fomula.DamageCalculate(Provider, tempSC, critical, false);
                    }
                    yield return new WaitForSeconds(0.5f);
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    InstanPartical(AF.item.Partical_Advanture[8], ReceGO.transform.position + new Vector3(0, 15, 0));
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                }
            }
        }
        else if (skillID == 29)
        {
            // Skill 29 scales each hand's damage by (1 − HP / Attribute[0]) × 2 + 0.1, using the
            // receiver's HP as it stands when that hand lands. HP 50 of 100 gives 1.1, full HP
            // gives 0.1, and HP 0 gives 2.1. For example, a roll of 30 at 1.1 becomes (int)(33 +
            // 0.5) = 33.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                if (Hit(Provider,Receiver, -1) == false)
                {
                    yield return StartCoroutine(ShowMiss(ReceGO, Provider.Name));
                }
                else
                {
                    int damage = 0;
                    {
                        float Rate = 0;
                        // Ratio is computed in float, so HP and Attribute[0] are not
                        // integer-divided.
                        float Ratio = (float)Receiver.HP / Receiver.Attribute[0];
                        Rate = (1 - Ratio) * 2 + 0.1f;
                        if (i == 0)
                        {
                            damage += (int)(AF.fomula.DamageCalculate(Provider, Receiver, critical, true) * Rate + 0.5f);
                        }
                        else
                        {
                            damage += (int)(AF.fomula.DamageCalculate(Provider, Receiver, critical, false) * Rate + 0.5f);
                        }
                        yield return new WaitForSeconds(0.5f);
                    }
                    yield return StartCoroutine(ShowHits(ReceGO, critical));
                    InstanPartical(AF.item.Partical_Advanture[19], ReceGO.transform.position + new Vector3(0, 15, 0));
                    yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));
                }
            }
        }
        else if (skillID == 36)
        {
            // Skill 36 makes no hit roll. Each armed hand deals damage and then, unless the
            // receiver has its Stuff flag set, attempts a steal. A receiver with Stuff set ends
            // the whole skill right after the first hand's damage.
            for (int i = i0; i <= AttackHands; i++)
            {
                MeleeSkillsAnimator(IsStuff, i, 1);
                int damage = 0;
                if (i == 0)
                {
                    damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, true);
                }
                else
                {
                    damage += AF.fomula.DamageCalculate(Provider, Receiver, critical, false);
                }
                yield return new WaitForSeconds(0.5f);
                yield return StartCoroutine(ShowHits(ReceGO, critical));
                yield return StartCoroutine(MeleeAttackHitResult(IsStuff, hitself, damage, critical, conter));

                if (Receiver.Stuff)
                {
                    yield break;
                }
                InstanPartical(AF.item.Partical_Advanture[58], ReceGO.transform.position + new Vector3(0, 15, 0));
                yield return new WaitForSeconds(0.5f);
                InstanPartical(AF.item.Partical_Advanture[58], ProvGO.transform.position + new Vector3(0, 15, 0));
                yield return new WaitForSeconds(0.5f);
                // The steal flag lets items be taken only once per receiver. On a second hand, or
                // any later use against the same receiver, message 159 is shown instead.
                if (Receiver.steal == false)
                {
                    List<int> items = new List<int>();
                    // The item0 entry for the receiver's StuffID is always included. When
                    // Mystuff.StuffID is 10, one more entry from item0–item2 is added; the
                    // Random.Range upper bound of 3 is excluded. That check reads Mystuff
                    // whichever side is the provider, and the list may hold the same item ID
                    // twice.
                    items.Add(AF.Sys.ReadInt("enemy", "item" + 0, Receiver.StuffID));
                    if (Mystuff.StuffID == 10)
                    {
                        items.Add(AF.Sys.ReadInt("enemy", "item" + Random.Range(0,3) , Receiver.StuffID));
                    }

                    // Entry 1 of the receiver's EnemyAvailable row records the item0 drop and
                    // changes from "0" to "1". Entries 2 and 3 are set the same way for item1 and
                    // item2 below.
                    if (AF.User.EnemyAvailable[Receiver.StuffID][1] == "0")
                    {
                        AF.User.EnemyAvailable[Receiver.StuffID][1]="1" ;
                    }
                    // t runs over 1 and 2, and each is kept when an integer roll from 0 to 99
                    // falls below AF.EnemyDropRate[t]. A rate of 30 keeps the item on 30 of 100
                    // values.
                    for (int t = 1; t < 3; t++)
                    {
                        float roll = Random.Range(0, 100);
                        if (roll < AF.EnemyDropRate[t])
                        {
                            items.Add(AF.Sys.ReadInt("enemy", "item" + t, Receiver.StuffID));
                            if (AF.User.EnemyAvailable[Receiver.StuffID][1+t] == "0")
                            {
                                AF.User.EnemyAvailable[Receiver.StuffID][1+t] = "1";
                            }
                        }
                    }
                    AdditemIntoInventory(items);
                    yield return new WaitForSeconds(0.5f);
                    // The flag is set only after AdditemIntoInventory has taken the list and the
                    // 0.5 s wait has passed.
                    Receiver.steal = true;
                }
                else
                {
                    yield return StartCoroutine(ShowText(AF.MC.GetString(159)));
                }
            }
        }
    }
}
