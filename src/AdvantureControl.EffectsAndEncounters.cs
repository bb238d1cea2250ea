/*
 * Plays out the adventure-mode effects of one unit meeting an encounter object: combat damage and
 * healing, skill pop-ups, hit and miss effects, HP bars, enemy kills, and the mining, woodcutting,
 * chest and food actions. Each visible change is staged as a coroutine chain. Callers yield on
 * ShowSkill, ShowGetHurt or ShowGetHeal, and those yield on ChangeSCHP and ShowText, so text and
 * effects play one after another. Hurt and heal change HP only through ChangeSCHP, which clamps
 * HP, applies HP-linked skills and refreshes both bars through RenewHPbar. The methods share the
 * partial class's state: GOs[position] is the current encounter object, itemID picks the UA slot,
 * and spawned effects are added to Prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AdvantureControl : MonoBehaviour
{
    /// <summary>
    /// Checks skills 270, 271 and 272 separately, so a unit with all three heals three times in a
    /// row: 5%, 10% and 30% of Attribute[0]. With a max HP of 200 that is 10, then 20, then 60.
    /// Each heal goes through ShowGetHeal with reversed false, so a unit with Statu[34] active
    /// takes the amount as damage instead.
    /// </summary>
    IEnumerator CheckSkill270(StuffClass SC, GameObject SCGO)
    {
        if (SC.skills.Contains(270))
        {
            yield return StartCoroutine(ShowSkill(270, SC, SCGO));
            yield return new WaitForSeconds(0.5f);
            InstanPartical(AF.item.Partical_Advanture[0], SCGO.transform.position + new Vector3(0, 15, 0));
            // Adding 0.5 before the int cast rounds half up. A max HP of 30 gives 1.5 + 0.5 = 2,
            // and a max HP of 5 gives 0.75, which truncates to 0.
            int heal = (int)(SC.Attribute[0] * (0.05f) + 0.5f);
            // A zero heal is raised to 1, so the skill always restores at least one point.
            if (heal == 0)
            {
                heal = 1;
            }
            yield return StartCoroutine(ShowGetHeal(SCGO, SC, heal,false));

        }
        if (SC.skills.Contains(271))
        {
            yield return StartCoroutine(ShowSkill(271, SC, SCGO));
            yield return new WaitForSeconds(0.5f);
            InstanPartical(AF.item.Partical_Advanture[0], SCGO.transform.position + new Vector3(0, 15, 0));
            int heal = (int)(SC.Attribute[0] * (0.1f) + 0.5f);
            if (heal == 0)
            {
                heal = 1;
            }
            yield return StartCoroutine(ShowGetHeal(SCGO, SC, heal,false));

        }
        if (SC.skills.Contains(272))
        {
            yield return StartCoroutine(ShowSkill(272, SC, SCGO));
            yield return new WaitForSeconds(0.5f);
            InstanPartical(AF.item.Partical_Advanture[0], SCGO.transform.position + new Vector3(0, 15, 0));
            int heal = (int)(SC.Attribute[0] * (0.3f) + 0.5f);
            if (heal == 0)
            {
                heal = 1;
            }
            yield return StartCoroutine(ShowGetHeal(SCGO, SC, heal,false));
        }
    }

    /// <summary>
    /// Handles a defeated enemy at GOs[position]. Every read of that object's components comes
    /// before the Destroy call, because the object is gone afterwards. The kill counts, JP and
    /// inventory updates happen before the tutorial check, so the check sees the new kill count.
    /// </summary>
    IEnumerator DestroyEnemy()
    {
        int enemyID = GOs[position].GetComponent<EnemyAnimator>().EnemyID;
        // The discovered flag and the kill counters are stored as strings, so they are compared
        // and incremented through ToString and int.Parse.
        if (AF.User.EnemyAvailable[enemyID][0] == 0.ToString())
        {
            AF.User.EnemyAvailable[enemyID][0] = 1.ToString();
        }
        // Counts kills per enemy and per unit. The tutorial check below reads the entry for enemy
        // 2 and unit 2.
        AF.User.StuffEnemy[enemyID][stuffID] = (1 + int.Parse(AF.User.StuffEnemy[enemyID][stuffID])).ToString();
        // Starts the shake just before the wait for ShowText, so the shake plays while the first
        // message is shown.
        GOs[position].GetComponent<Self_shaking>().act(0.03f, 50);
        JP += AF.Sys.ReadInt("enemy", "jp", GOs[position].GetComponent<EnemyAnimator>().EnemyID);
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(70) //粉碎
            + Myenemy.Name));
        AF.MC.RenewInfo(Mystuff.PlainName + AF.MC.GetString(276) + Myenemy.Name);
        Destroy(GOs[position]);
        yield return StartCoroutine(ShowText(Myenemy.Name + AF.MC.GetString(71)));//崩解了
        PutEnemyIntoInventory(enemyID);
        CheckEnemyAchievement(enemyID);
        // Moves the tutorial from step 9 to step 10 only when enemy 2 is killed and unit 2's kill
        // count against it has reached at least 3.
        if(enemyID == 2 && AF.User.tutorial == 9 && int.Parse(AF.User.StuffEnemy[2][2])>= 3)
        {
            AF.User.tutorial = 10;
            AF.MC.StopShowingTutor();
            AF.MC.SetTutorUI(32);
            AF.UI_s.tutorial(3);
        }
    }

    /// <summary>
    /// Does nothing when the adventure page is not showing. Otherwise the effect is parented under
    /// the current slot's adventure object and added to Prefabs.
    /// </summary>
    void InstanPartical(GameObject P,Vector3 Position)
    {
        if (! AF.OnAdvanturePage)
        {
            return;
        }
        GameObject Par = Instantiate(P, Position, Quaternion.identity);
        Par.transform.SetParent(UA.Advanture[itemID].transform);
        Prefabs.Add(Par);
    }

    /// <summary>
    /// Always redraws both bars from Mystuff and Myenemy, whichever unit's HP just changed. Each
    /// rate is HP divided by Attribute[0], with negative values clamped to 0.
    /// </summary>
    void RenewHPbar()
    {
        float RateS = ((float)Mystuff.HP) / ((float)(Mystuff.Attribute[0]));
        float RateE = ((float)Myenemy.HP) / ((float)(Myenemy.Attribute[0]));
        if (RateS < 0)
        {
            RateS = 0;
        }
        if (RateE < 0)
        {
            RateE = 0;
        }
        // The own bar is hidden at exactly full HP and shown below full, placed 5 units under the
        // unit's normal position.
        if (RateS == 1)
        {
            UA.HPbar0[itemID].transform.parent.gameObject.SetActive(false);
        }
        else
        {
            UA.HPbar0[itemID].transform.parent.gameObject.SetActive(true );
            UA.HPbar0[itemID].transform.parent.transform.position = UA.AdvantureBase[itemID].transform.position + StuffPosition_normal + ScreenPosition
                + new Vector3(0, -5, 0);
            UA.HPbar0[itemID].transform.localScale = new Vector3(RateS, 1, 1);
            // The CraftControl bar on the same GameObject mirrors the own bar's scale and colour.
            GetComponent<CraftControl>().bar1_rate.transform.localScale = new Vector3(RateS, 1, 1);
            // Colour bands: 0.25 or less is red, up to 0.5 is yellow, and above that is green. A
            // rate of 0.3 is shown yellow.
            if (RateS <= 0.25f)
            {
                UA.HPbar0[itemID].GetComponent<SpriteRenderer>().color = Color.red;
                GetComponent<CraftControl>().bar1_rate.GetComponent<SpriteRenderer>().color = Color.red;
            }
            else if (RateS <= 0.5)
            {
                UA.HPbar0[itemID].GetComponent<SpriteRenderer>().color = Color.yellow;
                GetComponent<CraftControl>().bar1_rate.GetComponent<SpriteRenderer>().color = Color.yellow;
            }
            else
            {
                UA.HPbar0[itemID].GetComponent<SpriteRenderer>().color = Color.green;
                GetComponent<CraftControl>().bar1_rate.GetComponent<SpriteRenderer>().color = Color.green;
            }
            
        }
        // When the enemy reaches 0, the bar is emptied and then hidden by HPbar1delay. The
        // coroutine is started without a yield, so RenewHPbar returns at once.
        if (RateE == 0)
        {
            StartCoroutine(HPbar1delay());
        }
        else
        {
            UA.HPbar1[itemID].transform.parent.gameObject.SetActive(true);
            UA.HPbar1[itemID].transform.parent.transform.position = UA.AdvantureBase[itemID].transform.position + ItemLocations[2] + ScreenPosition
                + new Vector3(0, -5, 0);
            UA.HPbar1[itemID].transform.localScale = new Vector3(RateE, 1, 1);
            if (RateE <= 0.25f)
            {
                UA.HPbar1[itemID].GetComponent<SpriteRenderer>().color = Color.red;
            }
            else if (RateE <= 0.5)
            {
                UA.HPbar1[itemID].GetComponent<SpriteRenderer>().color = Color.yellow;
            }
            else
            {
                UA.HPbar1[itemID].GetComponent<SpriteRenderer>().color = Color.green;
            }
        }
    }

    /// <summary>
    /// Spawns 2 hit sprites, or 4 on a critical, 0.2 seconds apart. The integer overload of
    /// Random.Range excludes its maximum, so each offset is between -5 and 4.
    /// </summary>
    IEnumerator ShowHits(GameObject receiver, bool critical)
    {
        int hitCount = 2;
        if (critical)
        {
            hitCount = 4;
        }
        for (int i = 0; i < hitCount; i++)
        {
            GameObject hits = Instantiate(AF.item.Hit, receiver.transform.position + new Vector3(0, 15, 0) +
                new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), 0), Quaternion.identity);
            Prefabs.Add(hits);
            hits.transform.parent = UA.AdvantureBase[itemID].transform;
            yield return new WaitForSeconds((float)0.2);
        }
    }

    /// <summary>
    /// The skill name is read from the original skillID before any remapping. Only the sprite index
    /// below uses the remapped ID.
    /// </summary>
    IEnumerator ShowSkill(int skillID, StuffClass User, GameObject UserGO)
    {
        string skillName =
            "<color=#ffa500ff>" + AF.Sys.ReadString("Skill", "name"+AF.Lang[AF.LanguageSetting], skillID) +
            "</color>";
        {
            
            GameObject g = Instantiate(AF.item.Status_prefab, UserGO.transform.position + new Vector3(0, 15, 0), Quaternion.identity);
            Prefabs.Add(g);
            // Skills 104 to 106 choose their icon from User.magic0. If magic0 is 0 they map to 101
            // to 103. Otherwise the icon is 150 + (magic0 - 1) * 3 + offset, so magic0 = 2 with
            // skill 105 gives 150 + 3 + 1 = 154.
            if (skillID == 104 || skillID == 105 || skillID == 106)
            {
                int magic = User.magic0;
                if (magic == 0)//尚未學習其他三個魔法時，使用火球術
                {
                    skillID = skillID - 104 + 101;
                }
                else
                {
                    skillID = skillID - 104 + (magic - 1) * 3
                        + 150;
                }
            }
            g.GetComponent<SpriteRenderer>().sprite = AF.item.Skills[skillID];
            g.GetComponent<Self_SizeUpFade>().act();
            yield return StartCoroutine(ShowText(User.Name + AF.MC.GetString(126) + skillName));

        }
    }//技能猛升消失 技能說明
    /// <summary>
    /// Waits 0.5 seconds, then floats the miss sprite up from 15 to 25 units above the receiver
    /// over the lerp. The message suffix is one of strings 134 to 137, since the maximum of
    /// Random.Range is excluded. The shake starts only after the text has finished.
    /// </summary>
    IEnumerator ShowMiss(GameObject receiver, string RecvName)
    {
        yield return new WaitForSeconds(0.5f);
        GameObject miss = Instantiate(AF.item.Miss, receiver.transform.position + new Vector3(0, 15, 0), Quaternion.identity);
        Prefabs.Add(miss);
        miss.transform.SetParent(UA.AdvantureBase[itemID].transform);
        miss.GetComponent<Self_moveLerp>().act(receiver.transform.position + new Vector3(0, 15, 0),
            receiver.transform.position + new Vector3(0, 25, 0), 1);
        
        yield return StartCoroutine(ShowText(RecvName  + AF.MC.GetString(Random.Range(134, 138))));

        receiver.GetComponent<Self_shaking>().act(0.5f, 1);
    }
    /// <summary>
    /// The reversed flag stops the heal/hurt swap from bouncing back and forth. ShowGetHeal sends a
    /// Statu[34] receiver here with reversed true, and this method sends it back to ShowGetHeal
    /// with reversed true, so each path runs its swap at most once.
    /// </summary>
    IEnumerator ShowGetHurt(GameObject receiver, StuffClass ProvSC ,StuffClass ReceSC, bool critical,int damage,bool reversed)
    {
        if(ReceSC.Statu[34]>0 && (!reversed)) 
        {
            // The swap happens before the class modifiers and the 999 cap, so the heal equals the
            // raw damage value.
            yield return StartCoroutine(ShowGetHeal(receiver, ReceSC, damage,true));
            yield break;
        }
        // The class modifiers only apply between a unit and a non-unit. If the attacker is StuffID
        // 45, damage against a BOSS is scaled by 0.9 and damage against others by 1.1, so 100
        // becomes 90 or 110. If a non-unit hits a StuffID 19 unit, damage is scaled by 0.9.
        if (ProvSC.Stuff && (! ReceSC.Stuff))
        {
            if (ProvSC.StuffID == 45)//旅法師職業
            {
                if (ReceSC.BOSS)//跟BOSS打減少傷害
                {
                    damage = (int)(damage * 0.90f + 0.5f);
                }
                else//跟非BOSS打 有加成
                {
                    damage = (int)(damage * 1.10f + 0.5f);
                }
            }
        }
        else if (ReceSC.Stuff && (!ProvSC.Stuff) && ReceSC.StuffID == 19)//修道士職業的傷害減免
        {
            damage = (int)(damage * 0.90f + 0.5f);
        }
        // The cap is applied after the modifiers. An attacker with skill 205 skips it.
        if (damage > 999 && (!ProvSC.skills.Contains(205)))//恩泉無法造成超過999傷害
        {
            damage = 999;
        }
        // The damage number is spawned and starts moving before the skill 260 check. When that
        // check prevents the hit, the number still shows but HP is unchanged.
        GameObject damageText = Instantiate(AF.item.Damage, receiver.transform.position + new Vector3(0, 25, 0), Quaternion.identity);
        Prefabs.Add(damageText);
        damageText.transform.SetParent(UA.Info[itemID].transform.parent.transform);
        damageText.GetComponent<UnityEngine.UI.Text>().text = damage.ToString();
        if (critical)
        {
            damageText.GetComponent<UnityEngine.UI.Text>().fontSize = 30;
            damageText.GetComponent<UnityEngine.UI.Outline>().effectColor = Color.red;
        }
        else
        {
            damageText.GetComponent<UnityEngine.UI.Text>().fontSize = 14;
            damageText.GetComponent<UnityEngine.UI.Outline>().effectColor = Color.black;
        }
        damageText.GetComponent<Self_moveLerp>().act(receiver.transform.position + new Vector3(0, 25, 0),
            receiver.transform.position + new Vector3(0, 10, 0), 1);

        // Skill 260 can only trigger on a hit that would drop HP to 0 or below, and only while
        // either hand holds a shield. It then has a 30% chance: Random.Range(0, 100) below 30. On
        // success the method ends before ChangeSCHP, so no HP is lost. Both shield branches play
        // the same sequence.
        if (damage >= ReceSC.HP && ReceSC.skills.Contains(260))//攔截意志3:免死卡，必須要有盾牌
        {
            if (ReceSC.LeftShield || ReceSC.RightShield)
            {
                int RD = Random.Range(0, 100);
                if (RD < 30)
                {
                    if (ReceSC.LeftShield)
                    {
                        yield return StartCoroutine(ShowSkill(260, ReceSC, receiver));
                        yield return new WaitForSeconds(0.5f);
                        InstanPartical(AF.item.Partical_Advanture[55], receiver.transform.position + new Vector3(0, 15, 0));
                        yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(151)));//發動天之怒號
                        yield break;
                    }
                    else if (ReceSC.RightShield)
                    {
                        yield return StartCoroutine(ShowSkill(260, ReceSC, receiver));
                        yield return new WaitForSeconds(0.5f);
                        InstanPartical(AF.item.Partical_Advanture[55], receiver.transform.position + new Vector3(0, 15, 0));
                        yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(151)));//發動天之怒號
                        yield break;
                    }
                }

            }
        }

        // ChangeSCHP clamps HP at 0 and may trigger the skill 268 survival roll before the hurt
        // tint and text below.
        yield return StartCoroutine(ChangeSCHP(ReceSC, -damage,receiver));
        receiver.GetComponent<Self_shaking>().act(0.03f, 3);
        // If the receiver has no SpriteRenderer, setting the colour throws, and the catch tints
        // its UI Image instead. The same pattern is used for every tint in this file.
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0.5f, 1);
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0.5f, 0.5f, 1);
        }

        // Zero damage gives a short line when attacker and receiver match by Name and StuffID.
        // Otherwise a random follow-up from strings 130 to 133 is added. Non-zero damage uses
        // suffix 84, or suffix 85 on a critical.
        if (damage == 0)
        {
            if (ProvSC.Name == ReceSC.Name && ProvSC.StuffID == ReceSC.StuffID)
            {
                yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(129)));
            }
            else
            {
                yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(129) +  //還好
                    "," + ReceSC.Name + AF.MC.GetString(Random.Range(130, 134))));//都全砸在水盾身上了
            }
        }
        else if (! critical)
        {
            yield return StartCoroutine(ShowText(ReceSC.Name +  //「嗚！」
                AF.MC.GetString(83) + damage.ToString() + AF.MC.GetString(84)));
        }
        else
        {
            yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(83) + damage.ToString()+ AF.MC.GetString(85)));
        }
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = Color.white;
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        damage = 0;
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Has no Statu[34] check either, so a receiver with that status still loses HP here instead of
    /// being healed. The remaining steps match ShowGetHurt.
    /// </summary>
    IEnumerator InstantKill(GameObject receiver, StuffClass ProvSC, StuffClass ReceSC,bool critical, int damage)
    {
        GameObject damageText = Instantiate(AF.item.Damage, receiver.transform.position + new Vector3(0, 25, 0), Quaternion.identity);
        Prefabs.Add(damageText);
        damageText.transform.SetParent(UA.Info[itemID].transform.parent.transform);
        damageText.GetComponent<UnityEngine.UI.Text>().text = damage.ToString();
        if (critical)
        {
            damageText.GetComponent<UnityEngine.UI.Text>().fontSize = 30;
            damageText.GetComponent<UnityEngine.UI.Outline>().effectColor = Color.red;
        }
        else
        {
            damageText.GetComponent<UnityEngine.UI.Text>().fontSize = 14;
            damageText.GetComponent<UnityEngine.UI.Outline>().effectColor = Color.black;
        }
        damageText.GetComponent<Self_moveLerp>().act(receiver.transform.position + new Vector3(0, 25, 0),
            receiver.transform.position + new Vector3(0, 10, 0), 1);

        if (damage >= ReceSC.HP && ReceSC.skills.Contains(260))//攔截意志3:免死卡，必須要有盾牌
        {
            if (ReceSC.LeftShield || ReceSC.RightShield)
            {
                int RD = Random.Range(0, 100);
                if (RD < 30)
                {
                    yield return StartCoroutine(ShowSkill(260, ReceSC, receiver));
                    yield return new WaitForSeconds(0.5f);
                    InstanPartical(AF.item.Partical_Advanture[55], receiver.transform.position + new Vector3(0, 15, 0));
                    yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(151)));//發動天之怒號
                    yield break;
                }
            }
        }

        yield return StartCoroutine(ChangeSCHP(ReceSC, -damage,receiver));
        receiver.GetComponent<Self_shaking>().act(0.03f, 3);
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0.5f, 1);
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0.5f, 0.5f, 1);
        }

        if (damage == 0)
        {
            if (ProvSC.Name == ReceSC.Name && ProvSC.StuffID == ReceSC.StuffID)
            {
                yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(129)));
            }
            else
            {
                yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(129) +  //還好
                    "," + ReceSC.Name + AF.MC.GetString(Random.Range(130, 134))));//都全砸在水盾身上了
            }
        }
        else if (!critical)
        {
            yield return StartCoroutine(ShowText(ReceSC.Name +  //「嗚！」
                AF.MC.GetString(83) + damage.ToString() + AF.MC.GetString(84)));
        }
        else
        {
            yield return StartCoroutine(ShowText(ReceSC.Name + AF.MC.GetString(83) + damage.ToString() + AF.MC.GetString(85)));
        }
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = Color.white;
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        damage = 0;
        yield return new WaitForSeconds(0.5f);
    }//造成固定損傷，不經過職業加成與999上限

    /// <summary>
    /// When Statu[34] is active and reversed is false, the heal is passed to ShowGetHurt as damage,
    /// with the receiver as its own attacker and no critical. That makes the 0-damage case print
    /// the short self-hit line.
    /// </summary>
    IEnumerator ShowGetHeal(GameObject receiver, StuffClass ReceSC, int heal,bool reversed)
    {
        if(ReceSC.Statu[34]>0 && (!reversed))//處於虛弱狀態的ReceSC，無法被治療，改為受到傷害
        {
            yield return StartCoroutine(ShowGetHurt(receiver, ReceSC, ReceSC, false, heal, true));
            yield break;
        }
        // The heal number starts at 10 units above the receiver and rises to 15, with a green
        // outline, the opposite direction to damage numbers.
        GameObject damageText = Instantiate(AF.item.Damage, receiver.transform.position + new Vector3(0, 10, 0), Quaternion.identity);
        Prefabs.Add(damageText);
        damageText.transform.SetParent(UA.Info[itemID].transform.parent.transform);
        damageText.GetComponent<UnityEngine.UI.Text>().text = heal.ToString();
        damageText.GetComponent<UnityEngine.UI.Text>().fontSize = 14;
        damageText.GetComponent<UnityEngine.UI.Outline>().effectColor = Color.green;
        damageText.GetComponent<Self_moveLerp>().act(receiver.transform.position + new Vector3(0, 10, 0),
            receiver.transform.position + new Vector3(0, 15, 0), 1);

        // ChangeSCHP caps the result at Attribute[0]. The text still reports the full requested
        // amount, even when less was restored.
        yield return StartCoroutine(ChangeSCHP(ReceSC, heal,receiver));
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = new Color(0, 0.5f, 0, 1);
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.5f, 0, 1);
        }
        yield return StartCoroutine(ShowText(ReceSC.Name  
            + AF.MC.GetString(127) //受到治療!
            + heal.ToString() + " " + AF.MC.GetString(314)+ "!"));
        try
        {
            receiver.GetComponent<SpriteRenderer>().color = Color.white;
        }
        catch
        {
            receiver.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Writes the status into the unit through RS by reference, then announces it using the status
    /// name read from the Status table.
    /// </summary>
    IEnumerator PutStatusIntoSC(StuffClass SC, int statusCode, int Last)
    {
        AF.RS.PutStatusIntoStuffClass(ref SC, statusCode, Last);
        yield return StartCoroutine(ShowText(SC.Name + AF.MC.GetString(141)//感受到了
            + AF.Sys.ReadString("Status", AF.Language[AF.LanguageSetting], statusCode)
            + AF.MC.GetString(142)
        ));
    }

    /// <summary>
    /// Clamps HP into the range 0 to Attribute[0]. Then it refreshes the bars, and may revive
    /// through skill 268.
    /// </summary>
    private IEnumerator ChangeSCHP(StuffClass SC,int HP,GameObject SCGO)
    {
        // The HP-linked stats must be computed from the HP before the change, so this block runs
        // before SC.HP is updated. formerRate and latteRate are the fractions of HP missing before
        // and after.
        if (SC.skills.Contains(236) || SC.skills.Contains(237))
        {
            int finalHP = 0;
            if(SC.HP + HP <= 0)
            {
                finalHP = 0;
            }
            else if(SC.HP+HP>SC.Attribute[0])
            {
                finalHP = SC.Attribute[0];
            }
            else
            {
                finalHP = SC.HP + HP;
            }
            float formerRate = 1 - ((float)(SC.HP))/((float)(SC.Attribute[0]));
            float latteRate = 1 - ((float)(finalHP)) / ((float)(SC.Attribute[0]));
            if (SC.skills.Contains(236))//真·強化:攻擊與生命相關
            {
                // Dividing by the old factor removes the previous bonus, and multiplying by the
                // new one applies the current bonus. With max HP 100, HP going from 100 to 50
                // gives factors 1 and 2.5, so an attack of 20 becomes 50.
                SC.Attribute[1] = (int)((SC.Attribute[1] / (1 + 3 * formerRate)) * (1 + 3 * latteRate));
            }
            if (SC.skills.Contains(237))//真·迅捷:速度與生命相關
            {
                // Speed uses the gentler factor 1 + missing fraction. The same drop from 100 to 50
                // HP turns a speed of 10 into 15.
                SC.Attribute[4] = (int)((SC.Attribute[4] / (1 + formerRate)) * (1 + latteRate));
            }
        }
        if (SC.HP + HP <= 0)
        {
            SC.HP = 0;
        }
        else if (SC.HP + HP > SC.Attribute[0])
        {
            SC.HP = SC.Attribute[0];
        }
        else
        {
            SC.HP += HP;
        }
        RenewHPbar();
        // Skill 268 gives a 50% chance, Random.Range(0, 100) below 50, to come back at 1 HP after
        // reaching 0. The bars are redrawn again because RenewHPbar already ran with HP at 0.
        if (SC.HP == 0 && SC.skills.Contains(268))
        {
            int RD = Random.Range(0, 100);
            if (RD < 50)
            {
                yield return StartCoroutine(ShowSkill(268, SC, SCGO));
                InstanPartical(AF.item.Partical_Advanture[53], SCGO.transform.position + new Vector3(0, 15, 0));
                SC.HP = 1;
                RenewHPbar();
            }
        }

    }

    /// <summary>
    /// Empties the enemy bar at once and hides its frame 0.5 seconds later, so the drop to zero is
    /// visible before it disappears.
    /// </summary>
    IEnumerator HPbar1delay()
    {
        UA.HPbar1[itemID].transform.localScale = new Vector3(0, 1, 1);
        yield return new WaitForSeconds(0.5f);
        UA.HPbar1[itemID].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// If pullout is set, StopAllCoroutines halts every coroutine on this component, including the
    /// chain that started this one, before PullOut starts on its own.
    /// </summary>
    IEnumerator mineAct()
    {
        if (pullout)
        {
            StopAllCoroutines();
            StartCoroutine(PullOut());
            yield break;
        }
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(67)//敲碎
             + AF.MC.GetString(78)));
        // Runs one stage per sprite after the first. Each stage is three swings of 0.5 + 0.2
        // seconds, then a final 0.5 seconds before MineAndTree.act, about 2.6 seconds per stage.
        // Four sprites give three stages.
        for (int i = 0; i < GOs[position].GetComponent<MineAndTree>().Sprites.Count - 1; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.5f);
                CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                CA.LeftHandWeapon.GetComponentInChildren<Weaponwave>().shield = false;
                Sprite PIC = new Sprite();
                // The tool sprite follows assistItem: 738 and 739 show their own gear, and any
                // other value shows gear 737.
                if (assistItem == 738)
                {
                    PIC = AF.item.GearList[738];//鐵鏟
                }
                else if (assistItem == 739)
                {
                    PIC = AF.item.GearList[739];//填礦機
                }
                else
                {
                    PIC = AF.item.GearList[737];//土鏟
                }
                CA.ItemGrabWave(0.4f, true, false, true, PIC);
                yield return new WaitForSeconds(0.2f);
                GameObject Audio = Instantiate(AF.item.AudioAdvanture[3], Stuff.transform.position, Quaternion.identity);
                AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                GOs[position].GetComponent<Self_shaking>().act(0.03f, 3);


            }
            yield return new WaitForSeconds(0.5f);
            GOs[position].GetComponent<MineAndTree>().act();
        }
        // Skill 267 gives 25 single points, each to Attribute 1 to 5 at random, since
        // Random.Range(1, 6) excludes 6. add records them with index RD - 1. The message lists
        // only stats that gained something, using strings 315 to 319. Because ST starts as null,
        // concatenation treats it as empty.
        if (Mystuff.skills.Contains(267))
        {
            string ST = null;
            int[] add = new int[5] { 0, 0, 0, 0, 0 };
            for (int i = 0; i < 25; i++)
            {
                int RD = Random.Range(1, 6);
                Mystuff.Attribute[RD] += 1;
                add[RD - 1] += 1;
            }
            for (int i = 0; i < 5; i++)
            {
                if (add[i] > 0)
                {
                    ST += AF.MC.GetString(315 + i) + "+" + add[i] + " ";
                }
            }
            yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(121) + ST));
        }
        // Rewards are granted only after every stage has finished and any skill 267 bonus has been
        // shown.
        PutTreeMineChestIntoInventory("mine");
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Follows the same flow and timing as mineAct, with a different message, swing sound and tool
    /// set, and the "tree" reward.
    /// </summary>
    IEnumerator treeAct()
    {
        if (pullout)
        {
            StopAllCoroutines();
            StartCoroutine(PullOut());
            yield break;
        }
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(67)//敲碎
             + AF.MC.GetString(79)));
        for (int i = 0; i < GOs[position].GetComponent<MineAndTree>().Sprites.Count - 1; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.5f);
                CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                CA.LeftHandWeapon.GetComponentInChildren<Weaponwave>().shield = false;
                Sprite PIC = new Sprite();
                // Tool choice works as in mining: 741 and 742 show their own gear, and any other
                // assistItem shows gear 740.
                if (assistItem == 741)
                {
                    PIC = AF.item.GearList[741];//電鋸
                }
                else if (assistItem == 742)
                {
                    PIC = AF.item.GearList[742];//砍樹機
                }
                else
                {
                    PIC = AF.item.GearList[740];//斧頭
                }
                CA.ItemGrabWave(0.4f, true, false, true, PIC);
                yield return new WaitForSeconds(0.2f);
                GameObject Audio = Instantiate(AF.item.AudioAdvanture[4], Stuff.transform.position, Quaternion.identity);
                AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
                GOs[position].GetComponent<Self_shaking>().act(0.03f, 3);


            }
            yield return new WaitForSeconds(0.5f);
            GOs[position].GetComponent<MineAndTree>().act();
        }
        if (Mystuff.skills.Contains(267))
        {
            string ST = null;
            int[] add = new int[5] { 0, 0, 0, 0, 0 };
            for (int i = 0; i < 25; i++)
            {
                int RD = Random.Range(1, 6);
                Mystuff.Attribute[RD] += 1;
                add[RD - 1] += 1;
            }
            for (int i = 0; i < 5; i++)
            {
                if (add[i] > 0)
                {
                    ST += AF.MC.GetString(315 + i) + "+" + add[i] + " ";
                }
            }
            yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(121) + ST));
        }
        PutTreeMineChestIntoInventory("tree");
        yield return new WaitForSeconds(0.5f);
    }


    /// <summary>
    /// Opens the chest with a right-hand animation. It waits 2 seconds for the Chest_Adv animation,
    /// then plays the laugh animation and grants the "chest" reward.
    /// </summary>
    IEnumerator chestAct()
    {
        if (pullout)
        {
            StopAllCoroutines();
            StartCoroutine(PullOut());
            yield break;
        }
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(67)//敲碎
             + AF.MC.GetString(80)));
        AF.MC.RenewInfo(Mystuff.PlainName + AF.MC.GetString(67) + AF.MC.GetString(80));
        CA.Animate_start(1, "right_hand");
        GOs[position].GetComponent<Chest_Adv>().act();
        yield return new WaitForSeconds(2);
        CA.Animate_start(1, "laugh");
        PutTreeMineChestIntoInventory("chest");
        yield return new WaitForSeconds(1);

    }

    /// <summary>
    /// Skill 261 makes the unit refuse the food. The method ends after the message, without eating,
    /// and the food object is left in place.
    /// </summary>
    IEnumerator foodAct()
    {
        if (pullout)
        {
            StopAllCoroutines();
            StartCoroutine(PullOut());
            yield break;
        }
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(67)
             + AF.MC.GetString(81) + 
            AF.Sys.ReadString("Food", "name" +AF.Lang[AF.LanguageSetting], GOs[position].GetComponent<FoodID>().ID) 

            ));
        if (Mystuff.skills.Contains(261))
        {
            yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(106)));
            yield break;
        }
        // Skill 262 raises the number of bites from 1 to 2, and each bite applies the food effect
        // again.
        int UpLimit = 1;
        if (Mystuff.skills.Contains(262))
        {
            UpLimit = 2;
        }
        for (int i = 1; i <= UpLimit; i++)
        {
            CA.Animate_start(1, "right_hand");
            (GOs[position].GetComponent<SpriteRenderer>()).sortingOrder = 3;
            GOs[position].transform.position = CA.LeftHandWeapon.transform.position 
                + new Vector3(4, -5, 0);
            GOs[position].GetComponent<Self_shaking>().act(0.5f,3);
            GameObject Audio = Instantiate(AF.item.AudioAdvanture[5], Stuff.transform.position, Quaternion.identity);
            AF.MC.PlayAudioAdvanture(Audio.GetComponent<AudioSource>());
            yield return new WaitForSeconds(0.5f);
            yield return StartCoroutine(PutFoodAffectToStuff());
            // Skill 265 multiplies Attribute 1 to 5 by 1.1 after each bite, truncated by the int
            // cast, so 15 becomes 16. With skill 262 this happens twice.
            if (Mystuff.skills.Contains(265))//美食家
            {
                yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(105)));
                for (int j = 1; j < 6; j++)
                {
                    Mystuff.Attribute[j] =(int)(Mystuff.Attribute[j] *1.1f);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
        CA.Animate_start(1, "right_still");
        // The food object is destroyed only after all bites have finished.
        Destroy(GOs[position]);
    }
}
