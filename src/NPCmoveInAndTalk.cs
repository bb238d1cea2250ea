/*
 * Spawns shop customers, tracks their queue order and clears them. ShowNewNPC gives each new
 * customer the next free queue index and sets it walking. moveNext, called by a leaving customer,
 * moves everyone behind up one place. DestroyNPC removes all customers and remembers unpaid
 * amounts, which RenewBackUps then spawns again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// spawned counts customers spawned and left counts those that have left. spawned - left is the
/// queue place of the next customer.
/// </summary>
public class NPCmoveInAndTalk : MonoBehaviour
{

    /// <summary>
    /// Customers stay in this list after leaving, until the queue empties or DestroyNPC runs. That
    /// is why DestroyNPC skips destroyed entries.
    /// </summary>
    List<NPCClass> customers;

    int spawned;
    int left;

    public bool Available; // 奶茶店开门

    List<int> BackUpMoney; // 客人送的钱

    //生成一个Npc，并自己走向等待位置


    void Awake()
    {
        customers = new List<NPCClass>();
        Available = true;
    }

    public void ShowNewNPC(int money)
    {
        // Integer Range gives 100–163, the prefab index that is also stored as NPCid.
        int id = UnityEngine.Random.Range(100, 164);
        // Later arrivals get a higher sorting order, so the customer at index 3 gets 8.
        int OrderLayer = 5 + spawned - left;
        GameObject NPC = (GameObject)Instantiate(AF.item.Char_prefab[id], AF.EC.Positions[0] + new Vector3(-30, 0, 0), Quaternion.identity);

        NPC.GetComponent<CharacterAnimator>().RenewSpritesLayer("players", OrderLayer);

        NPC.GetComponent<Self_randommove>().speed = 0.5f;
        NPC.AddComponent<NPCClass>();
        NPCClass NPCclass = NPC.GetComponent<NPCClass>();
        NPCclass.NPCid = id;
        NPCclass.Money = money;
        NPCclass.Queue = spawned - left;
        NPCclass.NPCcontrol = this;
        customers.Add(NPCclass);
        spawned++;
        NPCclass.StandInQueue();
    }


    public void moveNext()
    {
        // With three spawned and none left, the first departure sets left to 1 and moves the other
        // two to 0 and 1, so the next arrival gets 3 - 1 = 2.
        left++;
        int moved = 0;
        foreach (NPCClass nc in customers)
        {
            if (nc.Queue > 0)
            {
                nc.Queue--;
                nc.StandInQueue();
                moved++;
            }
        }

        // If nobody was behind the leaving customer, the queue is empty, so the list and both
        // counters restart from zero.
        if (moved == 0)
        {
            customers = new List<NPCClass>();
            spawned = 0;
            left = 0;
        }

    }

    public void DestroyNPC()
    {
        BackUpMoney = new List<int>();
        foreach (NPCClass customer in customers)
        {
            if (customer != null)
            {
                if (customer.CS != null)
                {
                    customer.CS.DestroySpeek();
                }
                if (!customer.delivered)
                {
                    // Unpaid money is kept so RenewBackUps can spawn a replacement customer for
                    // each amount, in the same order.
                    BackUpMoney.Add(customer.Money);
                }
                Destroy(customer.gameObject);
            }
        }
        customers = new List<NPCClass>();
        spawned = 0;
        left = 0;
    }

    public void RenewBackUps()
    {
        foreach (int money in BackUpMoney)
        {
            ShowNewNPC(money);
        }
        BackUpMoney = new List<int>();
    }
}
