using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// n counts customers spawned and m counts those that have left. n - m is the queue place of the
/// next customer.
/// </summary>
public class NPCmoveInAndTalk : MonoBehaviour
{

    List<NPCClass> Ns;

    int n;
    int m;

    public bool Available; // 奶茶店开门

    List<int> BackUpMoney; // 客人送的钱

    //生成一个Npc，并自己走向等待位置


    void Awake()
    {
        Ns = new List<NPCClass>();
        Available = true;
    }

    public void ShowNewNPC(int money)
    {
        // Picks a uniform prefab from 100 to 163.
        int id = UnityEngine.Random.Range(100, 164);
        // Places further back stand lower on screen, so they get a higher sorting order and draw
        // in front.
        int OrderLayer = 5 + n - m;
        GameObject NPC = (GameObject)Instantiate(AF.item.Char_prefab[id], AF.EC.Positions[0] + new Vector3(-30, 0, 0), Quaternion.identity);

        NPC.GetComponent<CharacterAnimator>().RenewSpritesLayer("players", OrderLayer);

        NPC.GetComponent<Self_randommove>().speed = 0.5f;
        NPC.AddComponent<NPCClass>();
        NPCClass NPCclass = NPC.GetComponent<NPCClass>();
        NPCclass.NPCid = id;
        NPCclass.Money = money;
        NPCclass.Queue = n - m;
        NPCclass.NPCcontrol = this;
        Ns.Add(NPCclass);
        n++;
        NPCclass.StandInQueue();
    }


    public void moveNext()
    {
        m++;
        int z = 0;
        foreach (NPCClass nc in Ns)
        {
            if (nc.Queue > 0)
            {
                nc.Queue--;
                nc.StandInQueue();
                z++;
            }
        }

        if (z == 0)
        {
            Ns = new List<NPCClass>();
            n = 0;
            m = 0;
        }

    }

    /// <summary>
    /// Customers that already left have destroyed themselves, hence the null check. Unpaid
    /// customers keep their money in BackUpMoney so RenewBackUps can bring them back.
    /// </summary>
    public void DestroyNPC()
    {
        BackUpMoney = new List<int>();
        foreach (NPCClass i in Ns)
        {
            if (i != null)
            {
                if (i.CS != null)
                {
                    i.CS.DestroySpeek();
                }
                if (!i.delivered)
                {
                    BackUpMoney.Add(i.Money);
                }
                Destroy(i.gameObject);
            }
        }
        Ns = new List<NPCClass>();
        n = 0;
        m = 0;
    }

    /// <summary>
    /// BackUpMoney is only created in DestroyNPC, so that call must come first.
    /// </summary>
    public void RenewBackUps()
    {
        foreach (int i in BackUpMoney)
        {
            ShowNewNPC(i);
        }
        BackUpMoney = new List<int>();
    }
}
