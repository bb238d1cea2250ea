/*
 * Rebuilds the shop scene from the saved shop slots. Reset clears the previous items and every
 * Player-tagged worker, builds every category from parallel prefab and position lists, spawns the
 * boss and then runs AF.MC.CheckChestIsFull. Categories 0 to 5 come from AF.User.ShopItem, with
 * one item per slot whose level column is not "0", while category 6 is fixed scenery. CreateItem
 * also wires the matching shop button and places any recorded worker. CreateStuffInShop and
 * RedrewStuffFromShop add or remove a single worker at an existing station.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemGenerator : MonoBehaviour {
    
    public string TablenameSys;

    public List<GameObject> furnace;
    public List<GameObject> forge;
    public List<GameObject> magic;
    public List<GameObject> handwork;
    public List<GameObject> horse;
    public List<GameObject> chest;
    public List<GameObject> others;
    
    public List<Vector3> furnace_position;
    public List<Vector3> forge_position;
    public List<Vector3> handwork_position;
    public List<Vector3> magic_position;
    public List<Vector3> horse_position;
    public List<Vector3> chest_position;
    public List<Vector3> Others_position;

    /// <summary>
    /// Parallel lists indexed by category. AllItems[i] holds the prefabs by level, AllPositions[i]
    /// holds one position per slot, and ExistItems[i] holds the live instance per slot.
    /// </summary>
    private List<List<Vector3>> AllPositions;
    private List<List <GameObject> > AllItems;
    private List<List<GameObject>> ExistItems;

    public void Reset() {
        if (ExistItems != null) {
            foreach (List<GameObject> category in ExistItems) {
                if (category != null) {
                    foreach (GameObject item in category) {
                        Destroy(item);
                    }
                }
            }
        }

        GameObject[] workers = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject worker in workers) {
            Destroy(worker);
        }

        AllPositions = new List<List<Vector3>>();
        AllItems = new List<List<GameObject>>();
        ExistItems = new List<List<GameObject>>();
        
        // This order defines category codes 0 to 6: furnace, forge, handwork, magic, horse, chest,
        // others. It must match the AllItems order below, or prefabs land at another category's
        // positions.
        AllPositions.Add(furnace_position);
        AllPositions.Add(forge_position);
        AllPositions.Add(handwork_position);
        AllPositions.Add(magic_position);
        AllPositions.Add(horse_position);
        AllPositions.Add(chest_position);
        AllPositions.Add(Others_position);
        
        AllItems.Add(furnace);
        AllItems.Add(forge);
        AllItems.Add(handwork);
        AllItems.Add(magic);
        AllItems.Add(horse);
        AllItems.Add(chest);
        AllItems.Add(others);

        for (int i = 0; i < AllItems.Count; i++) {
            List<GameObject> items = new List<GameObject>();
            ExistItems.Add(items);
            CreateItem(i);
        }

        // 造Boss
        createBoss();

        AF.MC.CheckChestIsFull();
    }
    
    void CreateItem(int i) {
        // Category 6 places each prefab at the next free position and skips prefab 2 while
        // tutorial is below 2. The skipped prefab shifts the rest down: with four prefabs, prefabs
        // 0, 1 and 3 take positions 0, 1 and 2.
        if (i == 6) {
            int j = 0;
            for (int m = 0; m < AllItems[i].Count; m++) {
                if (m == 2 && AF.User.tutorial < 2) {
                    continue;
                }
                GameObject scenery = Instantiate(AllItems[i][m], AllPositions[i][j], Quaternion.identity) as GameObject;
                scenery.transform.parent = gameObject.transform;
                ExistItems[i].Add(scenery);
                j += 1;
            }
            return;
        }

        // Slots run 0 to 3; a slot whose level is "0" is skipped, so a chest bought in a later
        // slot is still built.
        for (int j = 0; j <= 3; j++) {
            if (AF.User.ShopItem[j] != null) {
                if (AF.User.ShopItem[j][i] == 0.ToString()) {
                    continue;
                } else {
                    CreateItem(i, j, false);
                }
            }
        }
    }

    public void CreateItem(int ItemCode, int itemID, bool Upgrade) {
        // The slot's level string picks the prefab, which must be between 1 and the prefab count.
        // For example, level "2" uses AllItems[ItemCode][1] at that category's position for the
        // slot.
        GameObject item = Instantiate(AllItems[ItemCode][int.Parse(AF.User.ShopItem[itemID][ItemCode]) - 1], AllPositions[ItemCode][itemID], Quaternion.identity) as GameObject;
        // When the slot does not exist yet, indexing throws and the list is filled up to it
        // first, so each slot keeps its own index.
        try {
            Destroy(ExistItems[ItemCode][itemID]);
            ExistItems[ItemCode][itemID] = item;
        } catch {
            while (ExistItems[ItemCode].Count < itemID) ExistItems[ItemCode].Add(null);
            ExistItems[ItemCode].Add(item);
        }

        // An item with a CraftControl gets its slot number and is wired to button ItemCode*4 +
        // itemID; forge slot 2, for example, gives button 6. An item without one throws on the
        // first line and is wired through its ChestOnclick instead.
        try {
            item.GetComponent<CraftControl>().ItemID = itemID;
            AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].GetComponent<ShopItemButton>().CC = item.GetComponent<CraftControl>();
            item.GetComponent<CraftControl>().CheckAuto();
        } catch {
            AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].GetComponent<ShopItemButton>().CoC = item.GetComponent<ChestOnclick>();
        }

        AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].transform.position = AllPositions[ItemCode][itemID];
        item.transform.parent = gameObject.transform;

        if (ItemCode == 5) {
            AF.MC.CheckChestIsFull();
        }

        // Categories 0 to 4 keep a worker ID in column ItemCode + 6 of the slot, where "0" means
        // no worker. On upgrade, the existing Player-tagged worker with that StuffID moves to the
        // new item; otherwise a new worker is spawned there. Reset has already destroyed every
        // worker, which is why its calls pass Upgrade false.
        if (ItemCode <= 4) {
            if (Upgrade) {
                if (AF.User.ShopItem[itemID][ItemCode + 6] != 0.ToString()) {
                    GameObject[] workers = GameObject.FindGameObjectsWithTag("Player");
                    int stuffID = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
                    foreach (GameObject worker in workers) {
                        if (worker.GetComponent<StuffDrag>().StuffID == stuffID) {
                            worker.GetComponent<StuffDrag>().Onuse = item;
                            worker.GetComponent<StuffDrag>().LocateStuff(item);
                        }
                    }
                }
            } else {
                if (AF.User.ShopItem[itemID][ItemCode + 6] != 0.ToString()) {
                    int stuffID = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
                    GameObject worker = Instantiate(AF.item.Char_prefab[stuffID], item.transform.position, Quaternion.identity) as GameObject;
                    worker.GetComponent<StuffDrag>().StuffID = stuffID;
                    worker.GetComponent<StuffDrag>().Onuse = item;
                    worker.GetComponent<StuffDrag>().LocateStuff(item);
                }
            }
        }
    }
    
    /// <summary>
    /// Replaces any previous boss with the prefab at AF.User.BossID and places it 18 units below
    /// the first others position, so Others_position needs at least one entry.
    /// </summary>
    void createBoss() {
        if (AF.MC.Boss != null) {
            Destroy(AF.MC.Boss);
        }
        int BossID = AF.User.BossID;
        GameObject boss = Instantiate(AF.item.Char_prefab[BossID], Others_position[0] + new Vector3(0, -18, 0), Quaternion.identity) as GameObject;

        AF.MC.Boss = boss;
        AF.MC.Boss.GetComponent<CharacterAnimator>().Animate_start(1, "idle");
    }

    /// <summary>
    /// Horses (code 4) are found among hay-tagged objects by ItemID alone, and other categories
    /// among CraftItem-tagged objects by both ItemID and ItemCode. When several match, the last one
    /// found wins. With no match, a new empty GameObject is created and the worker is placed at its
    /// position.
    /// </summary>
    public void CreateStuffInShop(int itemID, int ItemCode) {
        GameObject station = null;

        if (ItemCode == 4) {
            GameObject[] stations = GameObject.FindGameObjectsWithTag("hay");
            foreach (GameObject candidate in stations) {
                
                if (candidate.GetComponent<CraftControl>().ItemID == itemID) {
                    station = candidate;
                }
            }
        } else {
            GameObject[] stations = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (GameObject candidate in stations) {
                if (candidate.GetComponent<CraftControl>().ItemID == itemID && candidate.GetComponent<CraftControl>().ItemCode == ItemCode) {
                    station = candidate;
                }
            }
        }
        if (station == null) {
            station = new GameObject();
        }

        int stuffID = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
        GameObject worker = Instantiate(AF.item.Char_prefab[stuffID], station.transform.position, Quaternion.identity) as GameObject;
        worker.GetComponent<StuffDrag>().StuffID = stuffID;
        worker.GetComponent<StuffDrag>().Onuse = station;
        worker.GetComponent<StuffDrag>().LocateStuff(station);
    }

    /// <summary>
    /// Matches stations the same way as CreateStuffInShop, then clears the worker's speech and
    /// destroys it. Non-horse stations also stop working first and have their stuff reference set
    /// to null.
    /// </summary>
    public void RedrewStuffFromShop(int stuffID, int itemID, int Itemcode) {
        if (Itemcode == 4) {
            GameObject[] stations = GameObject.FindGameObjectsWithTag("hay");
            foreach (GameObject station in stations) {
                if (station.GetComponent<CraftControl>().ItemID == itemID) {
                    station.GetComponent<CraftControl>().stuff.GetComponent<CharacterSpeak>().DestroySpeek();
                    Destroy(station.GetComponent<CraftControl>().stuff);
                }
            }
        } else {
            GameObject[] stations = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (GameObject station in stations) {
                if (station.GetComponent<CraftControl>().ItemID == itemID && station.GetComponent<CraftControl>().ItemCode == Itemcode) {
                    station.GetComponent<CraftControl>().StopWorking();
                    station.GetComponent<CraftControl>().stuff.GetComponent<CharacterSpeak>().DestroySpeek();
                    Destroy(station.GetComponent<CraftControl>().stuff);
                    station.GetComponent<CraftControl>().stuff = null;
                }
            }
        }
    }

    
}
