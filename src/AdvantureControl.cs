/*
 * Runs one ten-step adventure for a crafted character and animates it inside that item's panel of
 * UI_advanture. Reset loads the character and the adventure row and picks ten slot codes. It then
 * spawns one scene object per slot and seven background tiles, and starts Actions. Each Actions
 * pass moves the scene forward by setting flags that Update reads every frame to lerp the
 * character, slot objects and backgrounds. It then runs the coroutine matching the current
 * object's tag, adds 0.1 to the craft bar, and starts itself again until position reaches 10. All
 * positions are offsets from UA.AdvantureBase[itemID], so every step depends on Reset having set
 * UA, itemID and ScreenPosition first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System;

public partial class AdvantureControl : MonoBehaviour {

    /// <summary>
    /// Row read from the "Advanture" table for AdvID, 30 columns wide. Column 1 + LanguageSetting
    /// holds the name and 5 to 9 hold the enemy ids for codes 0 to 4. Columns 24 and 25 hold the
    /// boss ids, 26 and 27 the boss chances, and 28 and 29 the mine and tree indexes.
    /// </summary>
    public List<string> AdvantureData;
    /// <summary>
    /// Start of the character's slide-in; Update adds ScreenPosition and the base position to it,
    /// then lerps toward StuffPosition_normal.
    /// </summary>
    public Vector3 StuffPosition_origin;
    public Vector3 StuffPosition_normal;
    private Vector3 ScreenPosition;
    /// <summary>
    /// Lerp factor for the character. At movespeed 0.5 it reaches 1 after 2 seconds, and
    /// Vector3.Lerp clamps larger values, so the character holds its end point during the rest of
    /// Actions' 2.5 second wait.
    /// </summary>
    private float stuff_move = 0;
    private float movespeed = 0.5f;
    /// <summary>
    /// Index of the slot being handled, from 0 to 10; Actions treats 10 as the end of the run.
    /// </summary>
    private int position;
    /// <summary>
    /// Screen slots for objects; object j spawns at entry j + 2 and each step slides it one entry
    /// lower, so at least 12 entries are read.
    /// </summary>
    public List<Vector3> ItemLocations;
    /// <summary>
    /// Lerp factor for the scrolling objects and background, reset to 0 before each scroll.
    /// </summary>
    private float other_move = 0;
    private StuffClass Mystuff;
    private StuffClass Myenemy;
    public int stuffID;
    /// <summary>
    /// Index into every per-panel array of UI_advanture (AdvantureBase, BGsLocator, win, boss and
    /// the rest), taken from CraftControl.ItemID.
    /// </summary>
    private int itemID;

    /// <summary>
    /// Ten slot codes. Codes 0 to 4 pick an enemy column of AdvantureData and 5 and 6 pick a boss.
    /// Higher codes are sorted by CreateObjects against AF.AdvCode bounds into mine, tree, chest,
    /// the mimicorate group and food.
    /// </summary>
    public List<int> AdvObjects;
    /// <summary>
    /// Item id from column 11 of the user's shop item, or 0; ids 701 to 725 can force a boss into
    /// the last slot.
    /// </summary>
    public int assistItem;
    /// <summary>
    /// Relative weights for AdvObjectsAdd, filled by RestoreRates and RenewAdvantureControl in
    /// Reset before LocateAdvObjects reads them.
    /// </summary>
    public float enemyrate, minerate, treerate, chestrate, mimicorate, foodrate;
    /// <summary>
    /// Adventure row id; it must already be set when Reset runs, because Reset reads it but never
    /// assigns it.
    /// </summary>
    public int AdvID;

    public float rate;
    private GameObject Stuff;
    /// <summary>
    /// Spawned objects in slot order, so GOs[j] belongs to AdvObjects[j]; Actions reads
    /// GOs[position].tag to choose what to do.
    /// </summary>
    public List<GameObject> GOs;
    private Vector3 BGposition;
    private List<GameObject> BGs;

    /// <summary>
    /// Motion flags read by Update: slide the character in, scroll the slots and background, or
    /// slide the character back out.
    /// </summary>
    private bool moveStuff, moveOthers, movebackstuff;
    /// <summary>
    /// When true at the start of an Actions pass after the slide-in, every coroutine on this
    /// component stops and PullOut runs instead.
    /// </summary>
    public bool pullout;
    public List<int> Inventory;
    private CharacterAnimator CA;

    public GameObject Item_prefab;
    private List<GameObject> ItemDisplay;
    public int JP;

    private UI_advanture UA;
    /// <summary>
    /// Effect objects such as Shock spawned during the run, kept here as they are created.
    /// </summary>
    public List<GameObject> Prefabs;

    public GameObject MyStuffStatus;
    public GameObject Partical;

    public bool StaffAct;
    public AdvantureControl()
    {
    }

    /// <summary>
    /// Every frame, applies each active motion flag; nothing moves while all three are false.
    /// </summary>
    void Update() {
        if (moveStuff) {
            stuff_move += movespeed * Time.deltaTime;
            Stuff.transform.position = UA.AdvantureBase[itemID].transform.position + Vector3.Lerp(StuffPosition_origin + ScreenPosition, StuffPosition_normal + ScreenPosition, stuff_move);
        }
        if (movebackstuff) {
            stuff_move += movespeed * Time.deltaTime;
            // Slides the character from its normal spot back to 40 units left of its start point.
            Stuff.transform.position = UA.AdvantureBase[itemID].transform.position + Vector3.Lerp(StuffPosition_normal + ScreenPosition, StuffPosition_origin + ScreenPosition - new Vector3(40, 0, 0), stuff_move);
        }
        if (moveOthers) {
            other_move += movespeed * Time.deltaTime;
            // Walks the ten slots. At position 3, slots 0 and 1 give 1 + i - position below 0 and
            // are destroyed, while slot 2 slides from ItemLocations[2] to ItemLocations[1].
            for (int i = 0; i < 10; i++) {
                if (1 + i - position < 0) {
                    Destroy(GOs[i]);
                }
                if (GOs[i] != null) {
                    GOs[i].transform.position = UA.AdvantureBase[itemID].transform.position + Vector3.Lerp(ItemLocations[3 + i - position] + ScreenPosition, ItemLocations[2 + i - position] + ScreenPosition, other_move);
                }
            }
            for (int i = 0; i < BGs.Count; i++) {
                // Moves the background holder 128 units left per step, stored relative to the
                // base. At position 2 it goes from BGposition minus 128 to BGposition minus 256,
                // half of one 256-wide tile.
                UA.BGsLocator[itemID].transform.position = UA.AdvantureBase[itemID].transform.position + Vector3.Lerp(BGposition + new Vector3(-128 * (position - 1), 0, 0), BGposition + new Vector3(-128 * position, 0, 0), other_move);
            }
        }
    }

    /// <summary>
    /// Starts a new adventure. Order matters: UA is fetched before any panel array is touched, and
    /// ScreenPosition is set before objects spawn. Mystuff, AdvantureData and the rates are all
    /// loaded before LocateAdvObjects reads them.
    /// </summary>
    public void Reset() {
        if (AF.User.tutorial == 9) {
            AF.UI_s.tutorial(7);
        }
        CheckAdvAchievement();

        itemID = gameObject.GetComponent<CraftControl>().ItemID;
        pullout = false;
        Prefabs = new List<GameObject>();
        UA = AF.UI_s.Adv_UI.GetComponent<UI_advanture>();
        // Registers this control in the panel's table under the item id.
        UA.ACs[GetComponent<CraftControl>().ItemID] = this;
        UA.Mission_text[itemID].gameObject.SetActive(false);
        UA.Button_text[itemID].text = AF.MC.GetString(119);
        UA.win[itemID] = true;

        ItemDisplay = new List<GameObject>();
        JP = 0;

        LocateScreenPosition();
        stuffID = gameObject.GetComponent<CraftControl>().StuffID;
        GetComponent<CraftControl>().bar.SetActive(true);
        // Progress bar starts at 0; each finished Actions pass adds 0.1, so ten slots fill it.
        GetComponent<CraftControl>().craft_rate = 0;
        GetComponent<CraftControl>().bar1.SetActive(true);
        GetComponent<CraftControl>().bar1_rate.transform.localScale = new Vector3(1, 1, 1);
        GetComponent<CraftControl>().bar1_rate.GetComponent<SpriteRenderer>().color = Color.green;

        StartCoroutine(ShowText(AF.MC.GetString(72)));

        Stuff = GetComponent<CraftControl>().stuff;
        CA = Stuff.GetComponent<CharacterAnimator>();

        itemID = gameObject.GetComponent<CraftControl>().ItemID;
        // Column 11 is stored as text, and "0" means no assist item.
        if (AF.User.ShopItem[itemID][11] != 0.ToString()) {
            assistItem = int.Parse(AF.User.ShopItem[itemID][11]);
        } else {
            assistItem = 0;
        }

        Mystuff = new StuffClass();
        AF.StuffDB.PutDBinStuff(ref Mystuff, stuffID);

        AdvantureData = new List<string>();
        // Reads 30 columns for AdvID; later code indexes up to column 29.
        AdvantureData = AF.Sys.ReadLine("Advanture", AdvID, 30);

        // Shows the character name plus the adventure name in the current language column.
        AF.MC.RenewInfo(Mystuff.PlainName + AF.MC.GetString(275) + AdvantureData[1 + AF.LanguageSetting]);

        RestoreRates();

        AF.RS.RenewAdvantureControl(this, Mystuff);

        AdvObjects = new List<int>();
        LocateAdvObjects(ref AdvObjects);

        UA.Advanture[itemID].SetActive(true);
        RenewStuff();

        CreateObjects();
        CreateBGs();

        // Reset only after the objects exist, so the first Actions pass takes the slide-in branch.
        position = 0;
        Inventory = new List<int>();

        StartCoroutine(Actions());
    }

    /// <summary>
    /// One step of the adventure. Each pass ends by starting a fresh Actions coroutine rather than
    /// looping, so StopAllCoroutines ends the whole chain.
    /// </summary>
    IEnumerator Actions() {
        if (position == 0) {
            stuff_move = 0;
            CA.Animate_start(1, "right");
            moveStuff = true;
            // Waits 2.5 seconds while the 2 second slide finishes.
            yield return new WaitForSeconds(2.5f);
        } else if (position == 10) {
            Success();
            yield break;
        }

        if (pullout) {
            StopAllCoroutines();
            StartCoroutine(PullOut());
            yield break;
        }

        // Positions 1 to 9 scroll the next object into place; position 0 skips this because the
        // slide-in already placed the character.
        if (position != 10 && position != 0) {
            CA.Animate_start(1, "right");
            other_move = 0;
            moveOthers = true;
            yield return new WaitForSeconds(2.5f);
        }

        // Clearing the flags freezes everything at its last lerp position, which is the end point
        // once the wait has passed.
        moveStuff = false;
        moveOthers = false;
        UA.actAvailable[itemID] = false;
        CA.Animate_start(1, "right_still");

        // Shock effect above the character, parented so it follows the character.
        GameObject G = Instantiate(AF.item.Shock, Stuff.transform.position + new Vector3(0, 40, 0), Quaternion.identity);
        Prefabs.Add(G);
        G.transform.parent = Stuff.transform;

        // Waits for the matching action to finish before advancing; an object whose tag matches
        // none of these is passed with no action.
        if (GOs[position].tag == "enemy") {
            yield return StartCoroutine(FightPreparation());
        } else if (GOs[position].tag == "mine") {
            yield return StartCoroutine(mineAct());
        } else if (GOs[position].tag == "tree") {
            yield return StartCoroutine(treeAct());
        } else if (GOs[position].tag == "chest") {
            yield return StartCoroutine(chestAct());
        } else if (GOs[position].tag == "food") {
            yield return StartCoroutine(foodAct());
        }

        // Advances the slot and progress bar, then starts the next pass.
        position++;
        GetComponent<CraftControl>().craft_rate += 0.1f;
        StartCoroutine(Actions());
    }

    /// <summary>
    /// Fills AdvObjects with ten codes: nine weighted draws, then a tenth chosen by the tutorial
    /// rule, a forcing assist item or the boss roll. The chances are percents compared against the
    /// single 0 to 99 roll.
    /// </summary>
    private void LocateAdvObjects(ref List<int> AdvObjects) {
        // This single roll from 0 to 99 decides the final slot against boss0Chance and boss1Chance.
        // Skills 309 and 310 and StuffID 42 raise those chances by 20 points each.
        int roll = UnityEngine.Random.Range(0, 100);
        int boss0Chance = int.Parse(AdvantureData[26]);
        int boss1Chance = int.Parse(AdvantureData[27]);

        int boss0ID = int.Parse(AdvantureData[24]);
        int boss1ID = int.Parse(AdvantureData[25]);

        if (Mystuff.skills.Contains(309)) {
            boss0Chance += 20;
        }
        if (Mystuff.skills.Contains(310)) {
            boss1Chance += 20;
        }
        if (Mystuff.StuffID == 42) {
            boss1Chance += 20;
        }

        for (int j = 0; j < 9; j++) {
            AdvObjectsAdd(ref AdvObjects);
        }

        // The assist items 701 to 725 each match one boss id, or that id + 100, in boss0ID or
        // boss1ID. A match forces that boss into slot 10. If nothing matches, no object is added, and
        // the chance roll below fills the slot.
        if (AF.User.tutorial == 99 && AdvID == 29) {
            // This tutorial state on adventure 29 always ends with boss 5.
            AdvObjects.Add(5);
        } else if (assistItem >= 701 && assistItem <= 725) {
            if (assistItem == 701) {
                if (boss0ID == 7 || boss0ID == 8 || boss0ID == 107 || boss0ID == 108) {
                    // Range on ints excludes its upper bound, so this adds 5 or 6 at random; only
                    // boss0ID is checked for this item.
                    AdvObjects.Add(UnityEngine.Random.Range(5, 7));
                }
            } else if (assistItem == 702) {
                if (boss0ID == 18 || boss0ID == 118) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 18 || boss1ID == 118) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 703) {
                if (boss0ID == 25 || boss0ID == 125) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 25 || boss1ID == 125) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 704) {
                if (boss0ID == 42 || boss0ID == 142) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 42 || boss1ID == 142) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 705) {
                if (boss0ID == 28 || boss0ID == 128) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 28 || boss1ID == 128) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem >= 706 && assistItem <= 709) {
                // Two id bases per item: 707 gives 707 - 663 = 44 and 707 - 652 = 55, so boss ids
                // 44, 144, 55 and 155 match.
                if (boss0ID == (assistItem - 663) || boss0ID == (assistItem - 663) + 100 || boss0ID == (assistItem - 652) || boss0ID == (assistItem - 652) + 100) {
                    AdvObjects.Add(5);
                } else if (boss1ID == (assistItem - 663) || boss1ID == (assistItem - 663) + 100 || boss1ID == (assistItem - 652) || boss1ID == (assistItem - 652) + 100) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 710) {
                if (boss0ID == 60 || boss0ID == 160) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 60 || boss1ID == 160) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 711) {
                if (boss0ID == 59 || boss0ID == 159) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 59 || boss1ID == 159) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 712) {
                if (boss0ID == 65 || boss0ID == 165) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 65 || boss1ID == 165) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 713) {
                if (boss0ID == 66 || boss0ID == 166) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 66 || boss1ID == 166) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 714) {
                if (boss0ID == 71 || boss0ID == 171) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 71 || boss1ID == 171) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 715) {
                if (boss0ID == 77 || boss0ID == 177) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 77 || boss1ID == 177) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 716) {
                // This item matches only id 178, and item 725 only id 78.
                if (boss0ID == 178) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 178) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 717) {
                if (boss0ID == 13 || boss0ID == 113) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 13 || boss1ID == 113) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 718) {
                if (boss0ID == 14 || boss0ID == 114) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 14 || boss1ID == 114) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 719) {
                if (boss0ID == 21 || boss0ID == 121) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 21 || boss1ID == 121) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 720) {
                if (boss0ID == 39 || boss0ID == 139) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 39 || boss1ID == 139) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 721) {
                if (boss0ID == 35 || boss0ID == 135) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 35 || boss1ID == 135) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 722) {
                if (boss0ID == 52 || boss0ID == 152) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 52 || boss1ID == 152) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 723) {
                if (boss0ID == 53 || boss0ID == 153) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 53 || boss1ID == 153) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 724) {
                if (boss0ID == 72 || boss0ID == 172) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 72 || boss1ID == 172) {
                    AdvObjects.Add(6);
                }
            } else if (assistItem == 725) {
                if (boss0ID == 78) {
                    AdvObjects.Add(5);
                } else if (boss1ID == 78) {
                    AdvObjects.Add(6);
                }
            }
        }

        // Runs only when no boss was forced. With boss0Chance = 10 and boss1Chance = 5, a roll from
        // 0 to 9 gives boss 5, 10 to 14 gives boss 6, and anything else gives a normal draw.
        if (AdvObjects.Count < 10) {
            if (roll < boss0Chance) {
                AdvObjects.Add(5);
            } else if (roll < boss0Chance + boss1Chance) {
                AdvObjects.Add(6);
            } else {
                AdvObjectsAdd(ref AdvObjects);
            }
        }
    }
    /// <summary>
    /// Adds one code chosen by weight. With enemy 40, mine 20, tree 20, chest 10, mimicorate 0 and
    /// food 10, the total is 100. A roll of 55 passes 40 but is below 60, so it adds AF.AdvCode[1].
    /// If every weight is 0, the roll is 0 and every test fails, so food is added.
    /// </summary>
    private void AdvObjectsAdd(ref List<int> AdvObjects) {
        float allRate;
        allRate = enemyrate + minerate + treerate + chestrate + mimicorate + foodrate;
        float roll = UnityEngine.Random.Range(0, allRate);
        if (roll < enemyrate) {
            // Range on ints gives a column from 0 to 4.
            int enemyColumn = UnityEngine.Random.Range(0, 5);
            // On adventure 0, a character whose Attribute_o[1] to [4] sum below 60 meets only
            // column 0 enemies in the first five slots.
            if (AdvID == 0 && AdvObjects.Count < 5) {
                if (Mystuff.Attribute_o[1] + Mystuff.Attribute_o[2] + Mystuff.Attribute_o[3] + Mystuff.Attribute_o[4] < 60) {
                    enemyColumn = 0;
                }
            }
            AdvObjects.Add(enemyColumn);
        } else if (roll < enemyrate + minerate) {
            AdvObjects.Add(AF.AdvCode[1]);
        } else if (roll < enemyrate + minerate + treerate) {
            AdvObjects.Add(AF.AdvCode[2]);
        } else if (roll < enemyrate + minerate + treerate + chestrate) {
            AdvObjects.Add(AF.AdvCode[3]);
        } else if (roll < enemyrate + minerate + treerate + chestrate + mimicorate) {
            AdvObjects.Add(AF.AdvCode[4]);
        } else {
            AdvObjects.Add(AF.AdvCode[5]);
        }
    }

    /// <summary>
    /// Screens at 3:2 or narrower use a fixed offset of -234. Wider screens scale to a 320-unit
    /// height and take half the scaled width minus 6. For 1920x1080, scale is 3.375, the width is
    /// 568.9, and the offset is about -278.4.
    /// </summary>
    private void LocateScreenPosition() {
        float ratio = UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
        if (ratio == 1.5f) {
            ScreenPosition = new Vector3(-234, 0, 0);
        } else if (ratio < 1.5f) {
            ScreenPosition = new Vector3(-234, 0, 0);
        } else {
            float scale = UnityEngine.Screen.height / 320f;
            ScreenPosition = new Vector3(-(UnityEngine.Screen.width / scale) / 2 + 6, 0, 0);
        }
    }

    /// <summary>
    /// Spawns one object per slot in order, so GOs[j] lines up with AdvObjects[j]. Each object sits
    /// at ItemLocations[j + 2] plus ScreenPosition under the panel base.
    /// </summary>
    private void CreateObjects() {
        GOs = new List<GameObject>();

        // Tutorial step 9 replaces the drawn slots with a fixed layout.
        if (AF.User.tutorial == 9) {
            AdvObjects[0] = 0;
            AdvObjects[1] = AF.AdvCode[1];
            AdvObjects[2] = 0;
            AdvObjects[3] = AF.AdvCode[2];
            AdvObjects[4] = 0;
            AdvObjects[5] = AF.AdvCode[5];
            AdvObjects[6] = 0;
            AdvObjects[7] = AF.AdvCode[3];
            AdvObjects[8] = 0;
            AdvObjects[9] = 0;
        }
        // From AdvID 32, codes in the AF.AdvCode[4] to [5] range become enemy columns 0 to 3, and
        // the last slot always becomes boss 5.
        if (AdvID >= 32) {
            for (int i = 0; i < AdvObjects.Count; i++) {
                if (AdvObjects[i] >= AF.AdvCode[4] && AdvObjects[i] < AF.AdvCode[5]) {
                    AdvObjects[i] = UnityEngine.Random.Range(0, 4);
                }
            }
            AdvObjects[9] = 5;
        }
        for (int j = 0; j < 10; j++) {
            GameObject G = null;
            int a = AdvObjects[j];
            // Adventure 0 turns those same codes into enemy column 0.
            if (AdvID == 0 && a >= AF.AdvCode[4] && a < AF.AdvCode[5]) {
                a = 0;
            }

            if (a < 5) {
                int b = int.Parse(AdvantureData[5 + a]);
                // Ids above 200 or 100 share the prefab of the id minus 200 or 100 but keep the
                // full id in EnemyID. For example, 215 uses Enemy_prefab[15] with EnemyID 215,
                // while ids up to 100 keep the prefab's own EnemyID.
                if (b > 200) {
                    G = AF.item.Enemy_prefab[b - 200];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                    GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 2;
                    GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
                } else if (b > 100) {
                    G = AF.item.Enemy_prefab[b - 100];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                    GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 2;
                    GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
                } else {
                    G = AF.item.Enemy_prefab[b];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                    GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 2;
                }
            } else if (a < 7) {
                // Code 5 reads column 24 and code 6 reads column 25.
                int b = int.Parse(AdvantureData[a + 19]);
                if (b == 77 || b == 177) {
                    // Ids 77 and 177 share prefab 77, and 178 uses prefab 79; these three bosses
                    // get extra offsets to line up with the slot.
                    GOs.Add(Instantiate(AF.item.Enemy_prefab[77], UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition + new Vector3(35, 40, 0), Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
                } else if (b == 78) {
                    GOs.Add(Instantiate(AF.item.Enemy_prefab[78], UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition + new Vector3(57, 42, 0), Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                } else if (b == 178) {
                    GOs.Add(Instantiate(AF.item.Enemy_prefab[79], UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition + new Vector3(80, 42, 0), Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                } else if (b > 200) {
                    G = AF.item.Enemy_prefab[b - 200];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
                } else if (b > 100) {
                    G = AF.item.Enemy_prefab[b - 100];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                    GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
                } else {
                    G = AF.item.Enemy_prefab[b];
                    GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                    GOs[j].transform.SetParent(UA.AdvantureBase[itemID].transform);
                }
                // Any exception while setting sorting is ignored, so a boss prefab without a
                // SpriteRenderer keeps its own draw order.
                try {
                    GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                    GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 2;
                } catch {
                }
            } else if (a < AF.AdvCode[2]) {
                int b = int.Parse(AdvantureData[28]);
                G = AF.item.Mine[b];
                GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                GOs[j].transform.parent = UA.AdvantureBase[itemID].transform;
                GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 1;
            } else if (a < AF.AdvCode[3]) {
                int b = int.Parse(AdvantureData[29]);
                G = AF.item.Tree[b];
                GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                GOs[j].transform.parent = UA.AdvantureBase[itemID].transform;
                GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 1;
            } else if (a < AF.AdvCode[4]) {
                // AdvID modulo 4 picks the chest: 0 and 2 use Chest[0], and 1 and 3 use Chest[1].
                int k = AdvID % 4;
                int b = 0;
                if (k == 0 || k == 2) {
                    b = 0;
                } else {
                    b = 1;
                }
                G = AF.item.Chest[b];
                GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                GOs[j].transform.parent = UA.AdvantureBase[itemID].transform;
                GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 1;
            } else if (a < AF.AdvCode[5]) {
                // AdvID modulo 4 picks enemy id 0, 1, 100 or 101. For AdvID 6, k is 2 and b is
                // 100, so it uses prefab 0 with EnemyID 100.
                int k = AdvID % 4;
                int b = 0;
                if (k == 0) {
                    b = 0;
                } else if (k == 1) {
                    b = 1;
                } else if (k == 2) {
                    b = 100;
                } else if (k == 3) {
                    b = 101;
                }

                int c = b;
                if (b >= 100) {
                    c -= 100;
                }
                G = AF.item.Enemy_prefab[c];
                GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                GOs[j].transform.parent = UA.AdvantureBase[itemID].transform;
                GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 2;

                GOs[j].GetComponent<EnemyAnimator>().EnemyID = b;
            } else if (a < AF.AdvCode[6]) {
                // Picks a random food sprite and stores its index in FoodID; sorting order 4 draws
                // it above the other objects.
                int b = UnityEngine.Random.Range(0, AF.item.Food.Count);
                G = AF.item.Food_prefab;
                GOs.Add(Instantiate(G, UA.AdvantureBase[itemID].transform.position + ItemLocations[j + 2] + ScreenPosition, Quaternion.identity));
                GOs[j].transform.parent = UA.AdvantureBase[itemID].transform;
                GOs[j].GetComponent<SpriteRenderer>().sortingLayerName = "advanture";
                GOs[j].GetComponent<SpriteRenderer>().sortingOrder = 4;
                GOs[j].GetComponent<FoodID>().ID = b;
                GOs[j].GetComponent<SpriteRenderer>().sprite = AF.item.Food[b];

            }
        }
    }

    /// <summary>
    /// Builds seven background tiles 256 units apart under the panel's BGsLocator. The first tile
    /// is centered at local x 128 and y 48.
    /// </summary>
    private void CreateBGs() {
        BGs = new List<GameObject>();
        int b;
        for (int i = 0; i < 7; i++) {
            b = 0;
            if (AdvID < 32) {
                // AdvID below 32 uses group AdvID / 4, so ids 0 to 3 share group 0; the int Range
                // picks from AF.AdvBG[g] up to one below AF.AdvBG[g + 1].
                b = UnityEngine.Random.Range(AF.AdvBG[AdvID / 4], AF.AdvBG[AdvID / 4 + 1]);
            } else {
                b = UnityEngine.Random.Range(AF.AdvBG[AdvID - 32], AF.AdvBG[AdvID - 32 + 1]);
            }
            GameObject G = Instantiate(AF.item.BGs[b], Vector3.zero, Quaternion.identity);
            G.transform.SetParent(UA.BGsLocator[itemID].transform);
            G.transform.localPosition = new Vector3(256 * i, 0, 0) + new Vector3(128, 48, 0);
            BGs.Add(G);
        }

        // Stored relative to the base, so Update can add it back to the base position each frame.
        BGposition = UA.BGsLocator[itemID].transform.position - UA.AdvantureBase[itemID].transform.position;

        if (AdvID < 32) {
            // Particle effect spawns midway between the first two tiles.
            Partical = Instantiate(AF.item.ParticalAdvantureBG[AdvID / 4], (BGs[0].transform.position + BGs[1].transform.position) / 2, Quaternion.identity);
            Partical.transform.parent = UA.AdvantureBase[itemID].transform;
        } else {
            Partical = Instantiate(AF.item.ParticalAdvantureBG[AdvID - 32], (BGs[0].transform.position + BGs[1].transform.position) / 2, Quaternion.identity);
            Partical.transform.parent = UA.AdvantureBase[itemID].transform;
        }
    }
    /// <summary>
    /// Sets up a fight with GOs[position]. It counts the encounter, loads the enemy and marks a
    /// boss in the last slot. It then shows the status and HP bar, records the enemy in the book,
    /// and waits for the intro text before FightNewTurn.
    /// </summary>
    IEnumerator FightPreparation() {
        RenewStuffWeapon();

        int enemyID = GOs[position].GetComponent<EnemyAnimator>().EnemyID;

        // Adds one to the user's counter 15 to 19 for every normal enemy column holding this id;
        // the counts are stored as text.
        for (int i = 0; i <= 4; i++) {
            if (int.Parse(AdvantureData[5 + i]) == enemyID) {
                AF.User.Advanture[AdvID][15 + i] = (int.Parse(AF.User.Advanture[AdvID][15 + i]) + 1).ToString();
            }
        }
        // Boss columns 24 and 25 map to counters 20 and 21 the same way.
        for (int i = 0; i <= 1; i++) {
            if (int.Parse(AdvantureData[24 + i]) == enemyID) {
                AF.User.Advanture[AdvID][20 + i] = (int.Parse(AF.User.Advanture[AdvID][20 + i]) + 1).ToString();
            }
        }
        Myenemy = new StuffClass();
        AF.StuffDB.PutDBinEnemy(ref Myenemy, enemyID);

        if (enemyID == 0 || enemyID == 100) {
            AF.MC.RenewInfoColor(Mystuff.PlainName + AF.MC.GetString(67) + Myenemy.Name + "!", Color.red);
        } else if (position == 9) {
            if (enemyID == int.Parse(AdvantureData[24])) {
                AF.MC.RenewInfoColor(Mystuff.PlainName + AF.MC.GetString(277) + Myenemy.Name + "!", Color.red);
                UA.boss[itemID] = enemyID;
                Myenemy.BOSS = true;
                AF.AC.ResetAdvantureAudio();
                try {
                    // Ignored when the object has no Image component.
                    GOs[position].GetComponent<Image>().color = Color.white;
                } catch {

                }
            } else if (enemyID == int.Parse(AdvantureData[25])) {
                AF.MC.RenewInfoColor(Mystuff.PlainName + AF.MC.GetString(278) + Myenemy.Name + "!", Color.red);
                UA.boss[itemID] = enemyID;
                Myenemy.BOSS = true;
                AF.AC.ResetAdvantureAudio();
                try {
                    GOs[position].GetComponent<Image>().color = Color.white;
                } catch {

                }
            }
        }

        // Runs after BOSS is set, so passive skills see the boss flag.
        AF.RS.RenewPassiveSkills(ref Myenemy);

        CreateEnemyStatusPrefab(Myenemy, GOs[position]);

        GameObject G = Instantiate(AF.item.Shock, GOs[position].transform.position + new Vector3(0, 40, 0), Quaternion.identity);
        GOs[position].GetComponent<EnemyAnimator>().Animate_start(1, "battle");
        Prefabs.Add(G);
        G.transform.parent = UA.AdvantureBase[itemID].transform;

        RenewHPbar();

        // First meeting with this enemy creates a four-entry "0" list.
        if (AF.User.EnemyAvailable[enemyID] == null) {
            List<string> enemy = new List<string>();
            for (int i = 0; i < 4; i++) {
                enemy.Add(0.ToString());
            }
            AF.User.EnemyAvailable[enemyID] = enemy;
        }

        // Creates a 58-entry record (indexes 0 to 57) for a new enemy and lights the book's new
        // marker.
        if (AF.User.StuffEnemy[enemyID] == null) {
            List<string> stuffenemy = new List<string>();
            for (int i = 0; i <= 57; i++) {
                stuffenemy.Add(0.ToString());
            }
            AF.User.StuffEnemy[enemyID] = stuffenemy;
            AF.UI_s.Book_new.SetActive(true);
        }

        // Skill 308 turns entries 1 to 3 from "0" to "1"; the list is created just above when it
        // was missing.
        if (Mystuff.skills.Contains(308)) {
            for (int i = 0; i <= 2; i++) {
                if (AF.User.EnemyAvailable[enemyID][1 + i] == 0.ToString()) {
                    AF.User.EnemyAvailable[enemyID][1 + i] = 1.ToString();
                }
            }
        }

        // The intro text finishes before the first fight turn starts.
        yield return StartCoroutine(ShowText(Mystuff.Name + AF.MC.GetString(67) + Myenemy.Name + "!"));

        yield return StartCoroutine(FightNewTurn());
    }
}
