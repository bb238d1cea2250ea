/*
 * Runs one shop customer through a visit: walking to a queue slot, talking at the counter when
 * first in line, paying on a click or after a timeout, and walking out. Queue is assigned and
 * decremented by the NPCmoveInAndTalk controller, which calls StandInQueue again each time the
 * line advances. Leave reports back through moveNext before the object is destroyed. Movement and
 * facing go through the object's Self_randommove and CharacterAnimator components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCClass : MonoBehaviour
{
    public int NPCid; // 制服样式 player_id  (100~163)
    public int Money;
    public bool mission;
    public int missionID;
    /// <summary>
    /// 0 means first in line, and only that customer goes on to Talk.
    /// </summary>
    public int Queue;
    public CharacterSpeak CS;
    public NPCmoveInAndTalk NPCcontrol;
    /// <summary>
    /// Set once paid, so the 2 s timeout in Talk does not pay a second time and DestroyNPC does not
    /// keep this customer's money for a respawn.
    /// </summary>
    public bool delivered;


    public void StandInQueue()
    {
        // Stopping first cancels a pending Talk from an earlier queue move before the new walk
        // starts.
        StopAllCoroutines();
        StartCoroutine(GetIntoTheQueue());
    }

    IEnumerator GetIntoTheQueue()
    {
        // Slots sit 20 left of and 138 above Positions[0] and step 40 down per place, so Queue 2
        // gives an offset of (-20, 58, 0).
        Vector3 newPosition = AF.EC.Positions[0] + new Vector3(-20, 0, 0) + new Vector3(0, 138, 0) + Queue * new Vector3(0, -40, 0);
        GetComponent<CharacterAnimator>().Animate_start(1f, "back");
        if (Queue == 0)
        {
            GetComponent<Self_randommove>().speed = 0.5f;

        }
        else if (Queue == 1)
        {
            GetComponent<Self_randommove>().speed = 0.3f;
        }
        else
        {
            GetComponent<Self_randommove>().speed = 1;
        }
        GetComponent<Self_randommove>().Move(newPosition);
        yield return new WaitForSeconds(2);
        // After the 2 s walk, only the front customer moves on to the counter.
        if (Queue == 0)
        {
            StartCoroutine(Talk());
        }
    }

    IEnumerator Talk()
    {
        Vector3 newPosition = AF.EC.Positions[0] + new Vector3(0, 138, 0);
        GetComponent<CharacterAnimator>().Animate_start(1f, "right");
        GetComponent<Self_randommove>().speed = 2;
        GetComponent<Self_randommove>().Move(newPosition);
        yield return new WaitForSeconds(0.5f);
        GetComponent<CharacterAnimator>().Animate_start(1f, "BackIdle");
        CS = GetComponent<CharacterSpeak>();
        // The line is a random string id from 232 to 264, since integer Range excludes 265.
        CS.Speak(AF.MC.GetString(Random.Range(232, 265)), 1f, true);
        yield return new WaitForSeconds(2f);
        // Pays out automatically after 2 s, unless a click on the bubble already did. If the
        // speech is still running, VoiceClicked ends it first.
        if (!delivered)
            VoiceClicked();
    }

    IEnumerator Leave()
    {
        Vector3 newPosition = AF.EC.Positions[0] + new Vector3(0, 138, 0) + new Vector3(20, 0, 0);
        GetComponent<CharacterAnimator>().Animate_start(1f, "right");
        GetComponent<Self_randommove>().speed = 2;
        GetComponent<Self_randommove>().Move(newPosition);
        yield return new WaitForSeconds(0.5f);
        // Second leg: after stepping 20 right, the customer walks down to the level of
        // Positions[0].
        newPosition = AF.EC.Positions[0] + new Vector3(20, 0, 0);
        GetComponent<CharacterAnimator>().Animate_start(1f, "front");
        GetComponent<Self_randommove>().speed = 0.5f;
        GetComponent<Self_randommove>().Move(newPosition);
        yield return new WaitForSeconds(1f);
        // The queue advances while this customer is still on screen, and the object is destroyed 1
        // s later.
        NPCcontrol.moveNext();
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }


    /// <summary>
    /// If the speech is still running, EndSpeak is called and the method runs again, relying on
    /// speakover being set by then so the second call pays out. Payout is either the mission
    /// reward, or Money with a coin effect and sound.
    /// </summary>
    public void VoiceClicked()
    {
        if (CS.speakover)
        {
            CS.DestroySpeek();
            if (mission)
            {
                AF.MC.ReceiveMissionReword(missionID);
            }
            else
            {
                GameObject coin = (GameObject)Instantiate(AF.item.CoinPartical, gameObject.transform.position + new Vector3(0, 40, 0), Quaternion.identity);
                AF.MC.PlayAudio(coin.GetComponent<AudioSource>());
                AF.MC.setmoney(AF.MC.getmoney() + Money);
                // When this craft-list entry is "1", paying also starts every craft item that is
                // idle and has an Auto of 0 or more.
                if (AF.User.CraftList[10][12] == 1.ToString())
                {
                    GameObject[] craftItems = GameObject.FindGameObjectsWithTag("CraftItem");
                    foreach (GameObject craftItem in craftItems)
                    {
                        if (!craftItem.GetComponent<CraftControl>().crafting && craftItem.GetComponent<CraftControl>().Auto >= 0)
                        {
                            craftItem.GetComponent<CraftControl>().StartWorking();
                        }
                    }
                }
                AF.MC.RenewInfo(AF.MC.GetString(361) + Money.ToString() + "G!");
            }
            delivered = true;
            StartCoroutine(Leave());
        }
        else
        {
            CS.EndSpeak();
            VoiceClicked();
        }
    }

}
