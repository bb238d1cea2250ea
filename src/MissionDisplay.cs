/*
 * Builds the mission list for one tab. Reset takes the missions flagged 1 in AF.User.Mission whose
 * MissionType matches the tab, and CheckIfMissionAvailable fills in each one's met state and
 * progress numbers. Reset then instantiates one prefab row per mission under this object and hands
 * each row its MissionClass and this display through Mission.Reset. Met missions are listed before
 * unmet ones. GOs keeps the rows of the last Reset so that the next Reset or Close can destroy
 * them. OnEnable always opens tab 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Data;


public class MissionDisplay : MonoBehaviour {

    public DataTable storage;
    /// <summary>
    /// Row template. Reset calls GetComponent&lt;Mission&gt;() on every instance, so the prefab
    /// must carry a Mission component.
    /// </summary>
    public GameObject prefab;
    public GameObject UI_Mission;

    public GameObject Scrollbar;

    /// <summary>
    /// Rows created by the last Reset. It is null until the first Reset runs, and Reset replaces it
    /// with a fresh list each time.
    /// </summary>
    private List<GameObject> GOs;

    /// <summary>
    /// Tab buttons indexed by buttonID, so Reset needs buttonID to be a valid index into this list.
    /// </summary>
    public List<Button> Buttons;
    public int CurrentButtonID;

    void OnEnable() {
        Reset(0);
    }

    public void Reset(int buttonID) {
        CurrentButtonID = buttonID;

        // Every tab is re-enabled first and then only the selected one is disabled, so exactly one
        // tab reads as current and it can't be pressed again.
        foreach (Button button in Buttons) {
            button.interactable = true;
        }
        Buttons[buttonID].interactable = false;

        // On the very first call GOs is still null, so the foreach throws and the empty catch
        // absorbs it.
        try {
            foreach (GameObject GO in GOs) {
                Destroy(GO);
            }
        } catch { }

        int num = 0;
        GOs = new List<GameObject>();

        Scrollbar.GetComponent<Scrollbar>().value = 1;

        // Only indices whose flag is exactly 1 become candidates; other values, such as the 2
        // tested in CheckIfMissionAvailable, are left out. The indices are gathered in ascending
        // order, which sets the row order inside each group below.
        List<int> mission_ID = new List<int>();
        for (int i = 0; i < AF.User.Mission.Length; i++) {
            if (AF.User.Mission[i] == 1) {
                mission_ID.Add(i);
            }
        }


        // Tab 1 gets two fixed rows with MissionIDs -1 and -2 once tutorial is above 50. They are
        // placed before every table mission and skip both the MissionType lookup and the
        // availability check.
        if (buttonID == 1 && AF.User.tutorial > 50) {
            GameObject GO1 = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            GO1.transform.SetParent(gameObject.transform);
            GOs.Add(GO1);
            MissionClass MC1 = new MissionClass();
            MC1.MissionID = -1;
            GO1.GetComponent<Mission>().Reset(MC1, this);
            num += 1;
            GameObject GO2 = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            GO2.transform.SetParent(gameObject.transform);
            GOs.Add(GO2);
            MissionClass MC2 = new MissionClass();
            MC2.MissionID = -2;
            GO2.GetComponent<Mission>().Reset(MC2, this);
            num += 1;
        }


        // Despite its name, Finished collects missions whose requirement is currently met
        // (Available true), and NotFinished collects the rest. Met rows are instantiated first so
        // they come first under this object.
        List<MissionClass> Finished = new List<MissionClass>();
        List<MissionClass> NotFinished = new List<MissionClass>();
        foreach (int i in mission_ID) {
            // A mission belongs to this tab only when its MissionType column equals the tab index.
            if (AF.Sys.ReadInt("Mission", "MissionType", i) == buttonID) {
                MissionClass MC = new MissionClass();
                MC.MissionID = i;
                CheckIfMissionAvailable(ref MC);
                if (MC.Available) {
                    Finished.Add(MC);
                } else {
                    NotFinished.Add(MC);
                }
            }
        }

        foreach (MissionClass MC in Finished) {
            GameObject GO = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            GO.transform.SetParent(gameObject.transform);
            GOs.Add(GO);
            GO.GetComponent<Mission>().Reset(MC, this);
            num += 1;
        }

        foreach (MissionClass MC in NotFinished) {
            // "!" marks a mission whose requirement column could not be read; it is skipped and the
            // remaining unmet missions are still listed.
            if (MC.RequiredNumber == "!") {
                continue;
            }
            GameObject GO = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            GO.transform.SetParent(gameObject.transform);
            GOs.Add(GO);
            GO.GetComponent<Mission>().Reset(MC, this);
            num += 1;
        }


        // num counts every row, the two fixed rows included, so the scrollbar is shown only when
        // there are two or more rows.
        if (num > 1) {
            Scrollbar.SetActive(true);
        } else {
            Scrollbar.SetActive(false);
        }
    }


    /// <summary>
    /// The rows are destroyed before Mission_new and UI_Mission are hidden, so no rows stay behind
    /// while the panel is hidden.
    /// </summary>
    public void Close() {
        foreach (GameObject GO in GOs) {
            Destroy(GO);
        }
        AF.UI_s.Mission_new.SetActive(false);
        UI_Mission.SetActive(false);
    }

    /// <summary>
    /// Fills the given MissionClass with Available, displayNumber, ExistNumber and RequiredNumber.
    /// The requirement text sits at index 10 of the mission's row and is split on '@'. The first
    /// letter of the first field picks the rule, and the rest of that field is parsed as an int;
    /// later fields also lose their first character before parsing. Available starts true, so a
    /// letter matching no branch leaves the mission met with no numbers set.
    /// </summary>
    public void CheckIfMissionAvailable(ref MissionClass MC) {
        List<string> satisfy_string = AF.Sys.ReadLine("Mission", MC.MissionID, 15);

        MC.Available = true;
        string requirement;
        // If index 10 can't be read, for example because the row is shorter, the catch marks the
        // mission unmet, sets RequiredNumber to "!" and returns before any parsing.
        try {
            requirement = satisfy_string[10];
        } catch {
            MC.Available = false;
            MC.RequiredNumber = "!";
            return;
        }

        string[] fields = requirement.Split('@');

        char[] rule = fields[0].ToCharArray();

        // Z rules show no progress numbers and start unmet. The number after Z selects a case
        // below, and any number with no case stays unmet.
        if (rule[0] == 'Z') {
            int num = int.Parse(fields[0].Remove(0, 1));

            MC.displayNumber = false;
            MC.Available = false;

            switch (num) {
                case 0:
                    MC.Available = true;
                    break;
                case 1:
                    // These checks are ORed: any one of the three entries equal to 2 is enough.
                    if (AF.User.Mission[182] == 2) {
                        MC.Available = true;
                    }

                    if (AF.User.Mission[205] == 2) {
                        MC.Available = true;
                    }

                    if (AF.User.Mission[214] == 2) {
                        MC.Available = true;
                    }
                    break;
                case 2:
                    if (AF.User.ShopItem[0] != null) {
                        if (AF.User.ShopItem[0][0] != 0.ToString()) {
                            if (AF.User.ShopItem[0][1] != 0.ToString()) {
                                MC.Available = true;
                            }
                        }
                    }
                    break;
                case 3:
                    if (AF.User.bossskills[4] >= 0) {
                        MC.Available = true;
                    }
                    break;
                case 4:
                    if (AF.User.CraftList[10][12] != 0.ToString()) {
                        MC.Available = true;
                    }
                    break;

                case 5:
                    // Met if any of shop slots 0 to 3 exists and has column 1 at 2 or more. A "0"
                    // column is rejected before int.Parse runs.
                    for (int i = 0; i < 4; i++) {
                        if (AF.User.ShopItem[i] != null) {
                            if (AF.User.ShopItem[i][1] != 0.ToString() && int.Parse(AF.User.ShopItem[i][1]) >=  2) {
                                MC.Available = true;
                            }
                        }
                    }
                    break;
            }
        } else if (rule[0] == 'C') {
            // Example: "C500" is met when AF.MC.getmoney() returns at least 500. That value is
            // read again to fill ExistNumber.
            int CoinNumber = int.Parse(fields[0].Remove(0, 1));
            if (AF.MC.getmoney() < CoinNumber) {
                MC.Available = false;
            }

            MC.displayNumber = true;
            MC.ExistNumber = AF.MC.getmoney().ToString();
            MC.RequiredNumber = CoinNumber.ToString();

        } else if (rule[0] == 'G') {
            // Example: "G3@n25" reads ID 3 and 25, because the second field's first character is
            // dropped whatever it is. The mission is met when Material[3] is at least 25.
            int ID = int.Parse(fields[0].Remove(0, 1));
            int GoldNumber = int.Parse(fields[1].Remove(0, 1));
            int HaveGold = AF.User.Material[ID];
            if (HaveGold < GoldNumber) {
                MC.Available = false;
            }

            MC.displayNumber = true;
            MC.ExistNumber = HaveGold.ToString();
            MC.RequiredNumber = GoldNumber.ToString();

        } else if (rule[0] == 'W') {
            int ID = int.Parse(fields[0].Remove(0, 1));
            int WeaponNumber = int.Parse(fields[1].Remove(0, 1));
            int HaveWeapon = 0;


            for (int i = 0; i < AF.User.Storage.Count; i++) {
                if (int.Parse(AF.User.Storage[i][0]) == ID) {

                    if (fields.Length == 2) {
                        HaveWeapon += 1;
                    } else {
                        bool matched = true;

                        for (int j = 2; j < fields.Length; j++) {
                            char[] filter = fields[j].ToCharArray();

                            if (filter[0] == 'M') {
                                int mat = int.Parse(fields[j].Remove(0, 1));

                                if (int.Parse(AF.User.Storage[i][5]) != mat) {
                                    matched = false;
                                }

                            } else if (filter[0] == 'A') {
                                int att = int.Parse(fields[j].Remove(0, 1));

                                if (int.Parse(AF.User.Storage[i][4]) < att) {
                                    matched = false;
                                }

                            } else if (filter[0] == 'I') {
                                int improve = int.Parse(fields[j].Remove(0, 1));


                                if (int.Parse(AF.User.Storage[i][7]) < improve) {
                                    matched = false;
                                }
                            }
                        }

                        if (matched) {
                            HaveWeapon += 1;
                        }
                    }
                }
            }

            if (HaveWeapon < WeaponNumber) {
                MC.Available = false;
            }

            MC.displayNumber = true;
            MC.ExistNumber = HaveWeapon.ToString();
            MC.RequiredNumber = WeaponNumber.ToString();

        } else if (rule[0] == 'K') {
            // Needs three fields: the enemy code, the kills needed and an attribute. Attribute 99
            // sums every entry from index 1 on; any other value reads only that column. Codes
            // above 100 also add code minus 100, and codes up to 100 also add code plus 100,
            // except 78 and 178, which count only themselves. Example: "K105@x10@x99" sums
            // StuffEnemy[105] and StuffEnemy[5] from index 1 on and needs at least 10.
            int EnemyCode = int.Parse(fields[0].Remove(0, 1));
            int killsNeeded = int.Parse(fields[1].Remove(0, 1));
            int attribute = int.Parse(fields[2].Remove(0, 1));
            int count = 0;

            if (attribute == 99) {


                // On the attribute-99 path, a null EnemyAvailable entry marks the mission unmet
                // and leaves count at 0. The other path never checks EnemyAvailable.
                if (AF.User.EnemyAvailable[EnemyCode] == null) {
                    MC.Available = false;
                } else if (EnemyCode != 78 && EnemyCode != 178) {
                    if (EnemyCode > 100) {
                        if (AF.User.StuffEnemy[EnemyCode] != null) {
                            List<string> enem = AF.User.StuffEnemy[EnemyCode];
                            for (int i = 1; i < enem.Count; i++) {
                                count += int.Parse(enem[i]);
                            }
                        }

                        if (AF.User.StuffEnemy[(EnemyCode - 100)] != null) {
                            List<string> enem = AF.User.StuffEnemy[(EnemyCode - 100)];
                            for (int i = 1; i < enem.Count; i++) {
                                count += int.Parse(enem[i]);
                            }
                        }
                    } else {
                        if (AF.User.StuffEnemy[EnemyCode] != null) {
                            List<string> enem = AF.User.StuffEnemy[EnemyCode];
                            for (int i = 1; i < enem.Count; i++) {
                                count += int.Parse(enem[i]);
                            }
                        }

                        if (AF.User.StuffEnemy[(EnemyCode + 100)] != null) {
                            List<string> enem = AF.User.StuffEnemy[(EnemyCode + 100)];
                            for (int i = 1; i < enem.Count; i++) {
                                count += int.Parse(enem[i]);
                            }
                        }
                    }
                    
                } else {
                    if (AF.User.StuffEnemy[EnemyCode] != null) {
                        List<string> enem = AF.User.StuffEnemy[EnemyCode];
                        for (int i = 1; i < enem.Count; i++) {
                            count += int.Parse(enem[i]);
                        }
                    }
                }
            } else {
                if (EnemyCode != 78 && EnemyCode != 178) {
                    if (EnemyCode > 100) {
                        if (AF.User.StuffEnemy[EnemyCode] != null) {
                            count += int.Parse(AF.User.StuffEnemy[EnemyCode][attribute]);
                        }
                        if (AF.User.StuffEnemy[(EnemyCode - 100)] != null) {
                            count += int.Parse(AF.User.StuffEnemy[(EnemyCode - 100)][attribute]);
                        }
                    } else {
                        if (AF.User.StuffEnemy[EnemyCode] != null) {
                            count += int.Parse(AF.User.StuffEnemy[EnemyCode][attribute]);
                        }
                        if (AF.User.StuffEnemy[(EnemyCode + 100)] != null) {
                            count += int.Parse(AF.User.StuffEnemy[(EnemyCode + 100)][attribute]);
                        }
                    }
                    
                } else {
                    if (AF.User.StuffEnemy[EnemyCode+0] != null) {
                        count += int.Parse(AF.User.StuffEnemy[EnemyCode][attribute]);
                    }
                }
            }


            if (count < killsNeeded) {
                MC.Available = false;
            }

            MC.displayNumber = true;
            MC.ExistNumber = count.ToString();
            MC.RequiredNumber = killsNeeded.ToString();

        } else if (rule[0] == 'S') {
            // The second field picks a column in the skill's StuffSkill list. Only a stored value
            // of exactly 999 counts as met, and a missing skill list leaves the mission unmet with
            // SkillNow 0.
            int SkillCode = int.Parse(fields[0].Remove(0, 1));
            int SkillNumber = int.Parse(fields[1].Remove(0, 1));
            int SkillNow = 0;

            if (AF.User.StuffSkill[SkillCode] != null) {
                SkillNow = int.Parse(AF.User.StuffSkill[SkillCode][SkillNumber]);
                if (SkillNow == 999) {
                    MC.Available = true;
                } else {
                    MC.Available = false;
                }
            } else {
                MC.Available = false;
            }

            // Progress is shown against the Skill table's exp value. Once the skill is met, both
            // numbers show exp, so existing and required match.
            int Exp = AF.Sys.ReadInt("Skill", "exp", SkillCode);

            if (SkillNow == 999) {
                MC.displayNumber = true;
                MC.ExistNumber = Exp.ToString();
                MC.RequiredNumber = Exp.ToString();
            } else {
                MC.displayNumber = true;
                MC.ExistNumber = SkillNow.ToString();
                MC.RequiredNumber = Exp.ToString();
            }
        } 
    }

    /// <summary>
    /// Mission_new is hidden whenever this object is disabled, and any exception from that call is
    /// swallowed.
    /// </summary>
    void OnDisable() {
        try {
            AF.UI_s.Mission_new.SetActive(false);
        } catch { }
    }
}
