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

    private List<List<Vector3>> AllPositions;
    private List<List <GameObject> > AllItems;
    private List<List<GameObject>> ExistItems;

    /// <summary>
    /// Rebuilds every shop object from saved data. Order of the category lists sets the category
    /// index (0 furnace, 1 forge, 2 handwork, 3 magic, 4 horse, 5 chest, 6 others), and this index
    /// is used against ShopItem columns.
    /// </summary>
    public void Reset() {
        if (ExistItems != null) {
            foreach (List<GameObject> A in ExistItems) {
                if (A != null) {
                    foreach (GameObject B in A) {
                        Destroy(B);
                    }
                }
            }
        }

        // Workers carry the Player tag and are destroyed here so they can be placed again.
        GameObject[] A1 = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject B in A1) {
            Destroy(B);
        }

        AllPositions = new List<List<Vector3>>();
        AllItems = new List<List<GameObject>>();
        ExistItems = new List<List<GameObject>>();
        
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
            List<GameObject> G = new List<GameObject>();
            ExistItems.Add(G);
            CreateItem(i);
        }

        // 造Boss
        createBoss();

        AF.MC.CheckChestIsFull();
    }
    
    void CreateItem(int i) {
        // Fixed scenery; item 2 is skipped before tutorial 2, and j keeps the later items on the
        // next free positions.
        if (i == 6) {
            int j = 0;
            for (int m = 0; m < AllItems[i].Count; m++) {
                if (m == 2 && AF.User.tutorial < 2) {
                    continue;
                }
                GameObject G = Instantiate(AllItems[i][m], AllPositions[i][j], Quaternion.identity) as GameObject;
                G.transform.parent = gameObject.transform;
                ExistItems[i].Add(G);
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

    /// <summary>
    /// The stored level starts at 1, so level minus 1 picks the prefab. The button index is
    /// category*4 + slot, e.g. forge slot 2 is 6.
    /// </summary>
    public void CreateItem(int ItemCode, int itemID, bool Upgrade) {
        GameObject G = Instantiate(AllItems[ItemCode][int.Parse(AF.User.ShopItem[itemID][ItemCode]) - 1], AllPositions[ItemCode][itemID], Quaternion.identity) as GameObject;
        // When the slot does not exist yet, indexing throws and the list is filled up to it
        // first, so each slot keeps its own index.
        try {
            Destroy(ExistItems[ItemCode][itemID]);
            ExistItems[ItemCode][itemID] = G;
        } catch {
            while (ExistItems[ItemCode].Count < itemID) ExistItems[ItemCode].Add(null);
            ExistItems[ItemCode].Add(G);
        }

        // Objects with no CraftControl throw here and are wired as chests instead.
        try {
            G.GetComponent<CraftControl>().ItemID = itemID;
            AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].GetComponent<ShopItemButton>().CC = G.GetComponent<CraftControl>();
            G.GetComponent<CraftControl>().CheckAuto();
        } catch {
            AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].GetComponent<ShopItemButton>().CoC = G.GetComponent<ChestOnclick>();
        }

        AF.UI_s.ShopItemButtons[(ItemCode * 4) + itemID].transform.position = AllPositions[ItemCode][itemID];
        G.transform.parent = gameObject.transform;

        if (ItemCode == 5) {
            AF.MC.CheckChestIsFull();
        }

        // Column category+6 holds the worker ID, 0 meaning none. On upgrade the existing worker is
        // moved to the new object, otherwise a new one is created.
        if (ItemCode <= 4) {
            if (Upgrade) {
                if (AF.User.ShopItem[itemID][ItemCode + 6] != 0.ToString()) {
                    GameObject[] G1 = GameObject.FindGameObjectsWithTag("Player");
                    int I = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
                    foreach (GameObject B in G1) {
                        if (B.GetComponent<StuffDrag>().StuffID == I) {
                            B.GetComponent<StuffDrag>().Onuse = G;
                            B.GetComponent<StuffDrag>().LocateStuff(G);
                        }
                    }
                }
            } else {
                if (AF.User.ShopItem[itemID][ItemCode + 6] != 0.ToString()) {
                    int I = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
                    GameObject G1 = Instantiate(AF.item.Char_prefab[I], G.transform.position, Quaternion.identity) as GameObject;
                    G1.GetComponent<StuffDrag>().StuffID = I;
                    G1.GetComponent<StuffDrag>().Onuse = G;
                    G1.GetComponent<StuffDrag>().LocateStuff(G);
                }
            }
        }
    }
    
    void createBoss() {
        if (AF.MC.Boss != null) {
            Destroy(AF.MC.Boss);
        }
        int BossID = AF.User.BossID;
        // The boss stands 18 units below the first "others" position.
        GameObject prefab = Instantiate(AF.item.Char_prefab[BossID], Others_position[0] + new Vector3(0, -18, 0), Quaternion.identity) as GameObject;

        AF.MC.Boss = prefab;
        AF.MC.Boss.GetComponent<CharacterAnimator>().Animate_start(1, "idle");
    }

    /// <summary>
    /// Hay stations are found by slot alone; other stations must also match the category. If none
    /// matches, the blank new object is used as the anchor.
    /// </summary>
    public void CreateStuffInShop(int itemID, int ItemCode) {
        GameObject G = null;

        if (ItemCode == 4) {
            GameObject[] G1 = GameObject.FindGameObjectsWithTag("hay");
            foreach (GameObject B in G1) {
                
                if (B.GetComponent<CraftControl>().ItemID == itemID) {
                    G = B;
                }
            }
        } else {
            GameObject[] G1 = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (GameObject B in G1) {
                if (B.GetComponent<CraftControl>().ItemID == itemID && B.GetComponent<CraftControl>().ItemCode == ItemCode) {
                    G = B;
                }
            }
        }
        if (G == null) {
            G = new GameObject();
        }

        int I = int.Parse(AF.User.ShopItem[itemID][ItemCode + 6]);
        GameObject G2 = Instantiate(AF.item.Char_prefab[I], G.transform.position, Quaternion.identity) as GameObject;
        G2.GetComponent<StuffDrag>().StuffID = I;
        G2.GetComponent<StuffDrag>().Onuse = G;
        G2.GetComponent<StuffDrag>().LocateStuff(G);
    }

    /// <summary>
    /// Removes the worker at one station; only non-hay stations stop working first and clear the
    /// stuff reference.
    /// </summary>
    public void RedrewStuffFromShop(int stuffID, int itemID, int Itemcode) {
        if (Itemcode == 4) {
            GameObject[] G1 = GameObject.FindGameObjectsWithTag("hay");
            foreach (GameObject B in G1) {
                if (B.GetComponent<CraftControl>().ItemID == itemID) {
                    B.GetComponent<CraftControl>().stuff.GetComponent<CharacterSpeak>().DestroySpeek();
                    Destroy(B.GetComponent<CraftControl>().stuff);
                }
            }
        } else {
            GameObject[] G1 = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (GameObject B in G1) {
                if (B.GetComponent<CraftControl>().ItemID == itemID && B.GetComponent<CraftControl>().ItemCode == Itemcode) {
                    B.GetComponent<CraftControl>().StopWorking();
                    B.GetComponent<CraftControl>().stuff.GetComponent<CharacterSpeak>().DestroySpeek();
                    Destroy(B.GetComponent<CraftControl>().stuff);
                    B.GetComponent<CraftControl>().stuff = null;
                }
            }
        }
    }

    
}
