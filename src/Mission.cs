/*
 * Drives one row of a mission list. Reset fills the row's title, detail, progress, portrait,
 * reward text and hand-in button, either from a row of the Mission table or, for the two timed
 * random missions with IDs -1 and -2, from values kept in PlayerPrefs. Update works only for those
 * two IDs: each frame it counts down from a stored start time (5 or 30 minutes), regenerates the
 * mission through AF.MC once time runs out, and redraws the row. Deliver hands the mission in and
 * redraws through the owning MissionDisplay, and ShowDetail opens a popup about where the required
 * item comes from. All three read the ID, MissionClass and display that Reset stores, so Reset has
 * to be called first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Per-mission data handed to Reset. For random missions Reset writes Available and the two count
/// strings back into this object, and Available decides whether the hand-in button is enabled.
/// </summary>
public class MissionClass
{
    public int MissionID;
    public bool Available;
    /// <summary>
    /// Read only for table missions; when true, Reset shows the counts as "existing/required".
    /// </summary>
    public bool displayNumber;
    /// <summary>
    /// Both counts are kept as strings because they are only joined into Value.text.
    /// </summary>
    public string ExistNumber;
    public string RequiredNumber;
}
public class Mission : MonoBehaviour
{
    /// <summary>
    /// UI references for one row; Reset rewrites each of them on every call.
    /// </summary>
    public Text MissionName;
    public Text MissionDetail;
    public Text Reward;
    public Image Character;
    public Button deliver;
    /// <summary>
    /// Owning list, closed or redrawn after a hand-in.
    /// </summary>
    MissionDisplay MD;
    /// <summary>
    /// Copied from the MissionClass in Reset. -1 and -2 pick the two random missions, and any other
    /// value is used as a row index into the Mission table.
    /// </summary>
    int MissionID;
    public Text Value;
    /// <summary>
    /// Countdown label, made visible only for the random missions.
    /// </summary>
    public Text Time;
    /// <summary>
    /// Kept so Update and Deliver can call Reset again with the same data.
    /// </summary>
    MissionClass thisMC;
    /// <summary>
    /// Only the two random missions tick; for a table mission neither branch runs.
    /// </summary>
    private void Update()
    {
        
        if(MissionID == -1)
        {
            // The window ends 5 minutes after the time stored under RMTime. A start of 12:00:00
            // read at 12:03:20 leaves 1 minute 40 seconds, shown as 1:40.
            DateTime newTime = Convert.ToDateTime(PlayerPrefs.GetString("RMTime")).AddMinutes(5);
            TimeSpan diffTime = newTime - DateTime.Now;
            // Once the remainder is negative, the random mission is regenerated and the row is
            // redrawn from the stored MissionClass.
            if (diffTime.TotalSeconds < 0)
            {
                AF.MC.ResetRandomMission();
                Reset(thisMC, MD);
            }
            if(PlayerPrefs.GetInt("RMFinished") == 1)
            {
                // Finished and unfinished states get different prefix strings. Minutes and Seconds
                // are not zero-padded, so 1 minute 5 seconds shows as 1:5.
                Time.text = AF.MC.GetString(307) + diffTime.Minutes.ToString() + ":" + diffTime.Seconds.ToString();
            }
            else
            {
                Time.text = AF.MC.GetString(305) + diffTime.Minutes.ToString() + ":" + diffTime.Seconds.ToString();
            }
            
        }
        // Same countdown for the second random mission, with a 30-minute window and its own
        // RMTime2 and RMFinished2 keys.
        if (MissionID == -2)
        {
            DateTime newTime = Convert.ToDateTime(PlayerPrefs.GetString("RMTime2")).AddMinutes(30);
            TimeSpan diffTime = newTime - DateTime.Now;
            if (diffTime.TotalSeconds < 0)
            {
                AF.MC.ResetRandomMission2();
                Reset(thisMC, MD);
            }
            if (PlayerPrefs.GetInt("RMFinished2") == 1)
            {
                Time.text = AF.MC.GetString(307) + diffTime.Minutes.ToString() + ":" + diffTime.Seconds.ToString();
            }
            else
            {
                Time.text = AF.MC.GetString(305) + diffTime.Minutes.ToString() + ":" + diffTime.Seconds.ToString();
            }
        }
    }
    /// <summary>
    /// Rebuilds the whole row. A table mission reads its Mission row once and takes portrait,
    /// title, detail and rewards from its columns. A random mission reads its requirement, NPC and
    /// reward from PlayerPrefs and counts matching items in the player's storage to set
    /// MC.Available. In both cases the button then follows MC.Available.
    /// </summary>
    public void Reset(MissionClass MC, MissionDisplay md)
    {
        // thisMC and MD are set before any early return so that Update and Deliver can call Reset
        // again, and redraw the list, even when the mission is already finished.
        thisMC = MC;
        MD = md;
        // Stays empty for the random missions; only the table branch fills it, and the later steps
        // that index it run only for table IDs.
        List<string> Row = new List<string>();
        if(MC.MissionID == -1)
        {
            // A finished random mission shows only a placeholder name, detail and portrait, with
            // hand-in disabled.
            if (PlayerPrefs.GetInt("RMFinished") == 1)
            {
                MissionID = MC.MissionID;
                MissionName.text = AF.MC.GetString(298);
                MissionDetail.text = AF.MC.GetString(308);
                Value.text = null;
                Character.sprite = AF.item.Character[PlayerPrefs.GetInt("RMNPC")];
                Reward.text = null;
                deliver.interactable = false;
                return;
            }
            else
            {
                // An unfinished random mission with no stored NPC has not been generated yet, so
                // it is generated here before its keys are read below.
                if (!PlayerPrefs.HasKey("RMNPC"))
                {
                    AF.MC.ResetRandomMission();
                }
            }
            
        }
        else if (MC.MissionID == -2)
        {
            if (PlayerPrefs.GetInt("RMFinished2") == 1)
            {
                MissionID = MC.MissionID;
                MissionName.text = AF.MC.GetString(298);
                MissionDetail.text = AF.MC.GetString(308);
                Value.text = null;
                Character.sprite = AF.item.Character[PlayerPrefs.GetInt("RMNPC2")];
                Reward.text = null;
                deliver.interactable = false;
                return;
            }
            else
            {
                if (!PlayerPrefs.HasKey("RMNPC2"))
                {
                    AF.MC.ResetRandomMission2();
                }
            }

        }
        else
        {
            // Columns used below: 1 is the character ID, 2 plus the language index is the title, 6
            // plus the language index is the detail, and 14 is the reward string.
            Row = AF.Sys.ReadLine("Mission", MC.MissionID, 15);
        }
        
        // Reached only on the unfinished paths; the finished paths above store the ID themselves
        // before returning.
        MissionID = MC.MissionID;
        MD = md;

        int CharacterID;
        if(MissionID == -1)
        {
            CharacterID = PlayerPrefs.GetInt("RMNPC");
            Time.gameObject.SetActive(true);
        }
        else if (MissionID == -2)
        {
            CharacterID = PlayerPrefs.GetInt("RMNPC2");
            Time.gameObject.SetActive(true);
        }
        else
        {
            CharacterID = int.Parse(Row[1]);
            Time.gameObject.SetActive(false);
        }
        // Character 0 is swapped for portrait 0 when the user's BossID is 1, and for portrait 1
        // otherwise.
        if(CharacterID == 0)
        {
            if (AF.User.BossID == 1)
            {
                CharacterID = 0;
            }
            else
            {
                CharacterID = 1;
            }
        }
        Character.sprite = AF.item.Character[CharacterID];
        // Random missions get their count text later from the storage scan, so it is cleared here.
        // Table missions use the counts already in MC.
        if(MissionID < 0)
        {
            Value.text = null;
        }
        else
        {
            if (MC.displayNumber == true)
            {
                Value.text = MC.ExistNumber + "/" + MC.RequiredNumber;
            }
            else
            {
                Value.text = null;
            }
        }

        if (MissionID == -1)
        {
            MissionName.text = AF.MC.GetString(298);
            string detail = AF.MC.GetString(299) + AF.MC.GetString(306);
            string Required = PlayerPrefs.GetString("RMRequirement");
            // The requirement is split on '@'. Part 0 is one letter followed by the required item
            // ID, and each part from index 2 is a one-letter condition code followed by a number.
            // For parts X12, X1, A3 and M2, with X being any letter, the item is 12 and the
            // conditions are A at least 3 and M equal to 2. Part 1 is not read in this branch.
            string[] ReS = Required.Split('@');
            int ItemID = int.Parse(ReS[0].Remove(0, 1));
            // Each condition adds its own text to the detail. Comparing the item ID against
            // AF.GearCode[7] picks one of two wordings for A and for I. Parts with any other
            // letter add nothing.
            for (int R = 2; R < ReS.Length; R++)
            {
                char[] RequireLE = ReS[R].ToCharArray();
                if (RequireLE[0] == 'A')
                {
                    int level = int.Parse(ReS[R].Remove(0, 1));
                    if(ItemID < AF.GearCode[7])
                    {
                        detail += AF.MC.GetString(300) + level.ToString();
                        // Language setting 3 gets an extra suffix string after each level.
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                    }
                    else
                    {
                        detail += AF.MC.GetString(301) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                    }
                }
                if (RequireLE[0] == 'M')
                {
                    int type = int.Parse(ReS[R].Remove(0, 1));
                    // M picks its text by offset, so type 2 reads string 4 + 2 = 6.
                    detail += AF.MC.GetString(4 + type) + AF.MC.GetString(302);
                }
                if (RequireLE[0] == 'I')
                {
                    int level = int.Parse(ReS[R].Remove(0, 1));
                    if (ItemID < AF.GearCode[7])
                    {
                        detail += AF.MC.GetString(303) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                    }
                    else
                    {
                        detail += AF.MC.GetString(304) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                    }
                    
                }
            }
            // Only language setting 0 puts a space before the item name.
            if(AF.LanguageSetting == 0)
            {
                detail += " ";
            }
            // The item name is Gear column 1 plus the language index, wrapped in a red rich-text
            // color tag.
            detail += "<color=#ff0000ff>" + AF.Sys.Gear[ItemID][1 + AF.LanguageSetting] + "</color>";
            MissionDetail.text = detail;
            int number = 0;
            // Counts storage entries whose column 0 is the required item. With only two parts,
            // every such entry counts. Otherwise an entry counts only if it passes every
            // condition: column 5 equal to M's value, column 4 at least A's value, and column 7 at
            // least I's value.
            for (int S = 0; S < AF.User.Storage.Count; S++)
            {
                if (int.Parse(AF.User.Storage[S][0]) == ItemID)
                {
                    if (ReS.Length == 2)
                    {
                        number += 1;
                    }
                    else
                    {
                        bool Matched = true;
                        for (int R = 2; R < ReS.Length; R++)
                        {
                            char[] RequireLE = ReS[R].ToCharArray();
                            if (RequireLE[0] == 'M')
                            {
                                int type = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][5]) != type)
                                {
                                    Matched = false;
                                }

                            }
                            if (RequireLE[0] == 'A')
                            {
                                int level = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][4]) < level)
                                {
                                    Matched = false;
                                }
                            }
                            if (RequireLE[0] == 'I')
                            {
                                int level = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][7]) < level)
                                {
                                    Matched = false;
                                }
                            }

                        }
                        if (Matched)
                        {
                            number += 1;
                        }
                    }
                }
            }
            // The first random mission needs exactly one item, so a single matching entry enables
            // the hand-in.
            if (number < 1)
            {
                MC.Available = false;
            }
            else
            {
                MC.Available = true;
            }
            // The counts are written into the MissionClass the caller passed in, so that object
            // carries them too.
            MC.displayNumber = true;
            MC.ExistNumber = number.ToString();
            MC.RequiredNumber = 1.ToString();
            Value.text = MC.ExistNumber + "/" + MC.RequiredNumber;
        }
        else if (MissionID == -2)
        {
            MissionName.text = AF.MC.GetString(298);
            string Required = PlayerPrefs.GetString("RMRequirement2");
            string[] ReS = Required.Split('@');
            // Here part 1 holds the required count after its letter: parts X12 and X3 ask for
            // three of item 12. The count is also shown in the detail text.
            string detail = AF.MC.GetString(299) + int.Parse(ReS[1].Remove(0, 1)).ToString() + AF.MC.GetString(88);
            int ItemID = int.Parse(ReS[0].Remove(0, 1));
            // Same condition texts as the first random mission, except that languages 1 and 2 also
            // add string 358 after each condition.
            for (int R = 2; R < ReS.Length; R++)
            {
                char[] RequireLE = ReS[R].ToCharArray();
                if (RequireLE[0] == 'A')
                {
                    int level = int.Parse(ReS[R].Remove(0, 1));
                    if (ItemID < AF.GearCode[7])
                    {
                        detail += AF.MC.GetString(300) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                        else if (AF.LanguageSetting == 1 || AF.LanguageSetting == 2)
                        {
                            detail += AF.MC.GetString(358);
                        }
                    }
                    else
                    {
                        detail += AF.MC.GetString(301) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                        else if (AF.LanguageSetting == 1 || AF.LanguageSetting == 2)
                        {
                            detail += AF.MC.GetString(358);
                        }
                    }
                }
                if (RequireLE[0] == 'M')
                {
                    int type = int.Parse(ReS[R].Remove(0, 1));
                    detail += AF.MC.GetString(4 + type) + AF.MC.GetString(302);
                    if (AF.LanguageSetting == 1 || AF.LanguageSetting == 2)
                    {
                        detail += AF.MC.GetString(358);
                    }
                }
                if (RequireLE[0] == 'I')
                {
                    int level = int.Parse(ReS[R].Remove(0, 1));
                    if (ItemID < AF.GearCode[7])
                    {
                        detail += AF.MC.GetString(303) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                        else if (AF.LanguageSetting == 1 || AF.LanguageSetting == 2)
                        {
                            detail += AF.MC.GetString(358);
                        }
                    }
                    else
                    {
                        detail += AF.MC.GetString(304) + level.ToString();
                        if (AF.LanguageSetting == 3)
                        {
                            detail += AF.MC.GetString(357);
                        }
                        else if (AF.LanguageSetting == 1 || AF.LanguageSetting == 2)
                        {
                            detail += AF.MC.GetString(358);
                        }
                    }

                }
            }
            if (AF.LanguageSetting == 0)
            {
                detail += " ";
            }
            detail += "<color=#ff0000ff>" + AF.Sys.Gear[ItemID][1 + AF.LanguageSetting] + "</color>";
            MissionDetail.text = detail;
            int number = 0;
            // Same storage scan and matching rules as the first random mission.
            for (int S = 0; S < AF.User.Storage.Count; S++)
            {
                if (int.Parse(AF.User.Storage[S][0]) == ItemID)
                {
                    if (ReS.Length == 2)
                    {
                        number += 1;
                    }
                    else
                    {
                        bool Matched = true;
                        for (int R = 2; R < ReS.Length; R++)
                        {
                            char[] RequireLE = ReS[R].ToCharArray();
                            if (RequireLE[0] == 'M')
                            {
                                int type = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][5]) != type)
                                {
                                    Matched = false;
                                }

                            }
                            if (RequireLE[0] == 'A')
                            {
                                int level = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][4]) < level)
                                {
                                    Matched = false;
                                }
                            }
                            if (RequireLE[0] == 'I')
                            {
                                int level = int.Parse(ReS[R].Remove(0, 1));
                                if (int.Parse(AF.User.Storage[S][7]) < level)
                                {
                                    Matched = false;
                                }
                            }

                        }
                        if (Matched)
                        {
                            number += 1;
                        }
                    }
                }
            }
            // At least the count from part 1 must be held. Requiring 3 with 2 matching entries
            // disables the button and shows 2/3.
            if (number < int.Parse(ReS[1].Remove(0, 1)))
            {
                MC.Available = false;
            }
            else
            {
                MC.Available = true;
            }
            MC.displayNumber = true;
            MC.ExistNumber = number.ToString();
            MC.RequiredNumber = int.Parse(ReS[1].Remove(0, 1)).ToString();
            Value.text = MC.ExistNumber + "/" + MC.RequiredNumber;
        }
        else
        {
            // The title is the character's name from the stuff table, taken from row column 1 and
            // the language name column, then a colon and the language's title column.
            MissionName.text = AF.Sys.ReadString("stuff", "name" + AF.Lang[AF.LanguageSetting], int.Parse(Row[1])) + ":" + Row[2 + AF.LanguageSetting];
            MissionDetail.text = Row[6 + AF.LanguageSetting];
        }

        // Table missions arrive with Available already set; random missions have just had it
        // computed above.
        if(MC.Available == true)
        {
            deliver.interactable = true;
        }
        else
        {
            deliver.interactable = false;
        }

        string TotalReward;
        if (MissionID == -1)
        {
            TotalReward = PlayerPrefs.GetString("RMPrice");
        }
        else if (MissionID == -2)
        {
            TotalReward = PlayerPrefs.GetString("RMPrice2");
        }
        else
        {
            TotalReward = Row[14];
        }
        
        string[] RewardS = TotalReward.Split('@');
        // Starts as null so the first entry gets no leading comma.
        string Rewards = null;
        bool Skill = false;
        bool Recipe = false;
        bool StatusP = false;
        for (int S = 0; S < RewardS.Length; S++)
        {
            char[] SP = RewardS[S].ToCharArray();
            if (SP[0] == 'C')
            {
                if(Rewards != null)
                {
                    Rewards += ",";
                }
                int coin = int.Parse(RewardS[S].Remove(0, 1));
                Rewards += coin.ToString() + "G";
            }
            else if (SP[0] == 'G')
            {
                if (Rewards != null)
                {
                    Rewards += ",";
                }
                string[] item = RewardS[S].Split('^');
                int itemIndex = int.Parse(item[0].Remove(0, 1));
                int itemnumber = int.Parse(item[1]);
                Rewards += AF.Sys.Gear[itemIndex][1 + AF.LanguageSetting] + " x " + itemnumber.ToString();
            }
            else if (SP[0] == 'I')
            {
                if (Rewards != null)
                {
                    Rewards += ",";
                }
                Rewards += AF.MC.GetString(186);
            }
            else if (SP[0] == 'D')
            {
                if (Rewards != null)
                {
                    Rewards += ",";
                }
                Rewards += AF.MC.GetString(284);
            }
            else if (SP[0] == 'S')
            {
                Skill = true;
            }
            else if (SP[0] == 'R')
            {
                Recipe = true;
            }
            else if (SP[0] == 'A')
            {
                StatusP = true;
            }
        }
        // Each flagged reward is added once after the loop, in the order S, A, R, whatever its
        // position or repeat count in the string.
        if (Skill == true)
        {
            if (Rewards != null)
            {
                Rewards += ",";
            }
            Rewards += AF.MC.GetString(180);
        }
        if (StatusP == true)
        {
            if (Rewards != null)
            {
                Rewards += ",";
            }
            Rewards += AF.MC.GetString(184);
        }
        if (Recipe == true)
        {
            if (Rewards != null)
            {
                Rewards += ",";
            }
            Rewards += AF.MC.GetString(185);
        }
        // If no part adds text, Rewards stays null and only the prefix and colon are shown.
        Reward.text = AF.MC.GetString(183) + ":" + Rewards;

    }
    /// <summary>
    /// Hands the mission in. For a random mission it first stores the finished flag and redraws,
    /// which shows the finished placeholder, and then takes the reward path below. A table mission
    /// reads its row again to decide between an event and a reward.
    /// </summary>
    public void Deliver()
    {
        List<string> Row = new List<string>();
        if(MissionID == -1)
        {
            PlayerPrefs.SetInt("RMFinished", 1);
            Reset(thisMC, MD);
        }
        else if (MissionID == -2)
        {
            PlayerPrefs.SetInt("RMFinished2", 1);
            Reset(thisMC, MD);
        }
        else
        {
            Row = AF.Sys.ReadLine("Mission", MissionID, 15);
        }
        // A table mission with a non-empty column 11 starts the event with that ID and closes the
        // list, instead of paying the reward here.
        if(MissionID >= 0 && !string.IsNullOrEmpty(Row[11]))
        {
            AF.EC.Act(int.Parse(Row[11]));
            MD.Close();
        }
        else
        {
            // Every other case pays the reward for this mission ID through AF.MC.
            AF.MC.ReceiveMissionReword(MissionID);
            if (MissionID < 0)
            {
                try
                {
                    string Unlock = Row[12];
                    string[] Unlocks = Unlock.Split('@');
                    foreach (string U in Unlocks)
                    {
                        int ID = int.Parse(U.Remove(0, 1));
                        AF.User.Mission[ID] = 1;
                    }
                }

                catch
                {

                }
            }

            // Redraws the whole list at its current button, so every row, this one included, shows
            // the new state.
            MD.Reset(MD.CurrentButtonID);
        }
    }
    /// <summary>
    /// Shows where the required item comes from, picked by mission type and by the first letter of
    /// the requirement. Random missions and code W name one of two Gear entries by the item's
    /// category. K lists adventure areas, G lists areas, enemies and crafting state, and S names
    /// the gear linked to a skill.
    /// </summary>
    public void ShowDetail()
    {
        if (MissionID == -1)
        {
            string Required = PlayerPrefs.GetString("RMRequirement");
            string[] ReS = Required.Split('@');
            int ItemID = int.Parse(ReS[0].Remove(0, 1));
            int CategoryID = int.Parse(AF.Sys.Gear[ItemID][0]);
            // Categories other than 1 and 2 match no case, so no popup opens.
            switch (CategoryID)
            {
                case 1:
                    AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1105][1 + AF.LanguageSetting], AF.MC.GetString(18));
                    break;
                case 2:
                    AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1109][1 + AF.LanguageSetting], AF.MC.GetString(18));
                    break;
            }
        }
        else if (MissionID == -2)
        {
            string Required = PlayerPrefs.GetString("RMRequirement2");
            string[] ReS = Required.Split('@');
            int ItemID = int.Parse(ReS[0].Remove(0, 1));
            int CategoryID = int.Parse(AF.Sys.Gear[ItemID][0]);
            switch (CategoryID)
            {
                case 1:
                    AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1105][1 + AF.LanguageSetting], AF.MC.GetString(18));
                    break;
                case 2:
                    AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1109][1 + AF.LanguageSetting], AF.MC.GetString(18));
                    break;
            }
        }
        else if (MissionID == 4 && AF.Sys.Gear[319] == null)
        {
            Application.OpenURL("http://store.steampowered.com/app/599460/Weapon_Shop_Fantasy/");
        }
        else
        {
            string Required = AF.Sys.ReadString("Mission", "required", MissionID);
            string[] ReS = Required.Split('@');
            // The item ID is taken after the first letter of part 0, and that letter then selects
            // which lookup runs.
            int ItemID = int.Parse(ReS[0].Remove(0, 1));
            char[] RequireLE = ReS[0].ToCharArray();
            if (RequireLE[0] == 'K')
            {
                List<int> List = new List<int>();
                // Gathers IDs of Advanture rows that reference the item in columns e0 to e4, then
                // boss0 and boss1, and sorts them so areas are listed in ID order.
                for (int A = 0; A <= 4; A++)
                {
                    List<int> Areas = AF.Sys.ReadID("Advanture", "e" + A.ToString(), ItemID);
                    if (Areas != null)
                    {
                        foreach (int i in Areas)
                        {
                            List.Add(i);
                        }
                    }
                }
                for (int A = 0; A <= 1; A++)
                {
                    List<int> Areas = AF.Sys.ReadID("Advanture", "boss" + A.ToString(), ItemID);
                    if (Areas != null)
                    {
                        foreach (int i in Areas)
                        {
                            List.Add(i);
                        }
                    }
                }
                List.Sort();

                string Detail = null;
                foreach (int i in List)
                {
                    if (Detail != null)
                    {
                        Detail += "\n";
                    }
                    // Areas 32 and above use string 350. Lower areas use string 35 plus the ID mod
                    // 4, so area 13 gives 35 + 1 = 36.
                    int difficulty = i % 4;
                    string difficultyLabel = null;
                    if (i >= 32)
                    {
                        difficultyLabel = AF.MC.GetString(350);
                    }
                    else if (difficulty <= 1)
                    {
                        difficultyLabel = AF.MC.GetString(35 + difficulty);
                    }
                    else
                    {
                        difficultyLabel = AF.MC.GetString(35 + difficulty);
                    }
                    Detail += AF.Sys.ReadString("Advanture", "name" + AF.Lang[AF.LanguageSetting], i) + " " + difficultyLabel;
                }

                AF.MC.ShowOverallUI(AF.MC.GetString(354), Detail, AF.MC.GetString(18));


            }
            else if (RequireLE[0] == 'W')
            {
                int CategoryID = int.Parse(AF.Sys.Gear[ItemID][0]);
                switch (CategoryID)
                {
                    case 1:
                        AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1105][1 + AF.LanguageSetting], AF.MC.GetString(18));
                        break;
                    case 2:
                        AF.MC.ShowOverallUI(AF.MC.GetString(347), AF.Sys.Gear[1109][1 + AF.LanguageSetting], AF.MC.GetString(18));
                        break;
                }
            }
            else if (RequireLE[0] == 'G')
            {
                // Areas referencing the item in columns m0 to m13 are added once each, sorted, and
                // listed one per line.
                List<int> List = new List<int>();
                for (int A = 0; A <= 13; A++)
                {
                    List<int> Areas = AF.Sys.ReadID("Advanture", "m" + A.ToString(), ItemID);
                    if (Areas != null)
                    {
                        foreach (int i in Areas)
                        {
                            if (!List.Contains(i))
                            {
                                List.Add(i);
                            }
                            
                        }
                    }
                }
                List.Sort();

                string Detail = null;
                foreach (int i in List)
                {
                    if(Detail != null)
                    {
                        Detail += "\n";
                    }
                    int difficulty = i % 4;
                    string difficultyLabel = null;
                    if(i >= 32)
                    {
                        difficultyLabel = AF.MC.GetString(350);
                    }
                    else if(difficulty <= 1)
                    {
                        difficultyLabel = AF.MC.GetString(35 + difficulty);
                    }
                    else
                    {
                        difficultyLabel = AF.MC.GetString(35 + difficulty);
                    }
                    Detail += AF.Sys.ReadString("Advanture", "name" + AF.Lang[AF.LanguageSetting], i) + " " + difficultyLabel;
                }

                // The list is reused for enemies whose columns item0 to item2 hold the item, each
                // added once and sorted.
                List = new List<int>();
                for (int A = 0; A <= 2; A++)
                {
                    List<int> Areas = AF.Sys.ReadID("enemy", "item" + A.ToString(), ItemID);
                    if (Areas != null)
                    {
                        foreach (int i in Areas)
                        {
                            if (!List.Contains(i))
                            {
                                List.Add(i);
                            }

                        }
                    }
                }
                List.Sort();

                
                foreach (int i in List)
                {
                    if (Detail != null)
                    {
                        Detail += "\n";
                    }
                    // Enemy IDs below 100 show strings 35/36, 100 to 199 show 37/38, and 200 and
                    // up show string 350. Enemy 150 therefore shows 37/38.
                    int difficulty = 0;
                    if (i >= 200)
                    {
                        difficulty = 2;
                    }else if (i >= 100)
                    {
                        difficulty = 1;
                    }
                    string difficultyLabel = null;
                    if (difficulty == 0)
                    {
                        difficultyLabel = AF.MC.GetString(35) + "/" + AF.MC.GetString(36);
                    }
                    else if (difficulty == 1)
                    {
                        difficultyLabel = AF.MC.GetString(37) + "/" + AF.MC.GetString(38);
                    }
                    else
                    {
                        difficultyLabel = AF.MC.GetString(350);
                    }
                    Detail += AF.Sys.ReadString("enemy", "name" + AF.Lang[AF.LanguageSetting], i) + " " + difficultyLabel;
                }

                // If the item has a category, a line is added naming Gear 1101, 1105 or 1109 for
                // category 0, 1 or 2. One of two colored texts follows, chosen by the item's entry
                // in AF.User.CraftAvailable.
                if (!string.IsNullOrEmpty(AF.Sys.Gear[ItemID][0]))
                {
                    int CategoryID = int.Parse(AF.Sys.Gear[ItemID][0]);
                    
                    if(Detail != null)
                    {
                        Detail += "\n";
                    }
                    switch (CategoryID)
                    {
                        case 0:
                            Detail += AF.Sys.Gear[1101][1 + AF.LanguageSetting];
                            break;
                        case 1:
                            Detail += AF.Sys.Gear[1105][1 + AF.LanguageSetting];
                            break;
                        case 2:
                            Detail += AF.Sys.Gear[1109][1 + AF.LanguageSetting];
                            break;
                    }
                    if (AF.User.CraftAvailable[ItemID] == false)
                    {
                        Detail += " <color=#a52a2aff>" + AF.MC.GetString(356) + "</color>";
                    }
                    else
                    {
                        Detail += " <color=#008000ff>" + AF.MC.GetString(355) + "</color>";
                    }
                }

                AF.MC.ShowOverallUI(AF.MC.GetString(354), Detail, AF.MC.GetString(18));
            }
            else if (RequireLE[0] == 'S')
            {
                // Takes the first Gear row whose skill column references the ID and shows its name
                // in the current language.
                List<int> List = AF.Sys.ReadID("gear", "skill", ItemID);
                AF.MC.ShowOverallUI(AF.MC.GetString(56), AF.Sys.Gear[List[0]][1 +AF.LanguageSetting], AF.MC.GetString(18));
            }

            
        }
    }
}
