/*
 * MainControl is a Unity component that ties the game's saved state, reached through the static AF
 * hub, to the screen. Start builds the info log, syncs the money label, spawns the pet, resumes
 * the tutorial from its saved stage and generates two random missions into PlayerPrefs under the
 * RM keys. ReceiveMissionReword parses '@'-separated requirement and reward strings, takes the
 * cost, grants the rewards and shows a summary dialog. Random missions written by
 * ResetRandomMission and ResetRandomMission2 are later read back through mission IDs -1 and -2.
 * Start must run before any info message is posted, and ResetCraftTables must fill CTCs before
 * CheckImprove or ShareCraftEXP run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MainControl : MonoBehaviour
{
    /// <summary>
    /// Panel holding a UI_overall component; ShowOverallUI activates it and fills its title, body
    /// and button texts.
    /// </summary>
    public GameObject Overall_UI;
    /// <summary>
    /// Message log shown in the info label, capped at 20 entries by PutStringintoInfo. Info_color
    /// below is kept index-for-index with it. Both lists are created in Start, so posting a message
    /// earlier would fail.
    /// </summary>
    private List<string> Infos;
    private List<Color> Info_color;
    public GameObject Boss;
    public TutorUI Tutor;
    public NPCmoveInAndTalk NPC;
    public GameObject Pet;
    public Achievement Achieve;
    /// <summary>
    /// While false, OnApplicationQuit cancels the quit and shows the Quit panel instead.
    /// </summary>
    public bool AllowQuiting;
    public GameObject Quit;
    public bool OnRightButtonDrag;
    /// <summary>
    /// Set to true by Update once the full ten-key sequence in KC is entered and Achieve reports
    /// the dragon achievement.
    /// </summary>
    public bool AdvantureAuto;
    public int currentspeed;
    /// <summary>
    /// Update reads KC[0] through KC[9] in order, so the list needs at least ten keys.
    /// </summary>
    public List<KeyCode> KC = new List<KeyCode>();
    public List<CraftTableClass> CTCs;
    /// <summary>
    /// Index of the next key in KC that Update waits for; 10 means the sequence is complete. It
    /// returns to 0 only when a KCtimer finishes.
    /// </summary>
    int KCint;

    // Use this for initialization
    void Start()
    {
        // Infos and Info_color must exist before RenewInfo runs on the next lines, because
        // RenewInfo appends to both.
        KCint = 0;
        AllowQuiting = false;
        Infos = new List<string>();
        Info_color = new List<Color>();
        RenewInfo(AF.MC.GetString(90));
        AF.UI_s.money.text = getmoney().ToString();
        CreatePet();
        AF.UI_s.Tutor_UI.SetActive(false);
        // RollEvent reads the saved tutorial stage, so the tutor panel is hidden first and
        // reopened only if the stage needs it.
        RollEvent();
        // Both random missions are regenerated on every start. This overwrites the previous RM and
        // RM2 PlayerPrefs entries and clears their finished flags.
        ResetRandomMission();
        ResetRandomMission2();
    }

    /// <summary>
    /// The sequence runs as a coroutine on this component, so StopShowingTutor, which stops all
    /// coroutines here, also cancels it.
    /// </summary>
    public void ShowTutorial(int firstStep, int lastStep)
    {
        StartCoroutine(ShowTutorialIE(firstStep, lastStep));
    }

    IEnumerator ShowTutorialIE(int firstStep, int lastStep)
    {
        // The range includes lastStep. For ShowTutorial(33, 34), step 33 is shown at once, then 34
        // after 3 seconds, and after 3 more seconds the stage becomes 99. Ranges that neither
        // start at 7 nor end at 34 wait 5 seconds before each step instead.
        for (int i = firstStep; i <= lastStep; i++)
        {
            if(firstStep == 7||lastStep==34)
            {
                AF.MC.SetTutorUI(i);
                yield return new WaitForSeconds(3);
            }
            else
            {
                yield return new WaitForSeconds(5);
                AF.MC.SetTutorUI(i);
            }
        }
        // Stage 99 falls into RollEvent's final else branch, so on the next start the tutor panel
        // is closed.
        if(lastStep==34)
        {
            AF.User.tutorial = 99;
        }
    }

    /// <summary>
    /// Maps the saved tutorial stage to a UI_s.tutorial panel and a tutor step, then updates
    /// mission and craft flags in the save. In these flags, 2 is what ReceiveMissionReword writes
    /// on completion and 1 is what it writes for newly opened missions.
    /// </summary>
    void RollEvent()
    {
        int stage = AF.User.tutorial;
        if (stage == 0)
        {
            // A player who already holds money at stage 0 goes straight to tutor step 2. The early
            // return also skips every mission check below this block.
            if (AF.MC.getmoney() > 0)
            {
                AF.UI_s.tutorial(0);
                SetTutorUI(2);
                return;
            }
            else
            {
                // EC.Act(0) runs unless Mission[0] is already 2. A value of 1 or less is first
                // raised to 2.
                if (AF.User.Mission[0] <= 1)
                {
                    AF.User.Mission[0] = 2;
                    AF.EC.Act(0);
                }
                else if (AF.User.Mission[0] != 2)
                {
                    AF.EC.Act(0);
                }
                AF.UI_s.tutorial(0);
            }
        }
        else if (stage == 1)
        {
            AF.UI_s.tutorial(0);
            SetTutorUI(2);
        }
        else if (stage == 2)
        {
            AF.UI_s.tutorial(1);
            SetTutorUI(3);
        }
        else if (stage == 3)
        {
            AF.UI_s.tutorial(2);
            SetTutorUI(5);
        }
        else if (stage == 4)
        {
            // Both calls go through SetTutorUI, so neither shows anything while the tutor is
            // manually closed.
            AF.UI_s.tutorial(3);
            SetTutorUI(11);
            SetTutorUI(10);
        }
        else if (stage == 5)
        {
            AF.UI_s.tutorial(0);
            SetTutorUI(12);
        }
        else if (stage == 6)
        {
            AF.UI_s.tutorial(4);
            SetTutorUI(13);
        }
        else if (stage == 7)
        {
            AF.UI_s.tutorial(1);
            SetTutorUI(15);
        }
        else if (stage == 8)
        {
            AF.UI_s.tutorial(1);
            SetTutorUI(15);
        }
        else if (stage == 9)
        {
            AF.UI_s.tutorial(5);
            SetTutorUI(23);
        }
        else if (stage == 10)
        {
            AF.UI_s.tutorial(3);
            SetTutorUI(32);
        }
        else if (stage == 11)
        {
            // The stage is set to 99 at once. The coroutine sets it to 99 again after step 34.
            ShowTutorial(33,34);
            AF.User.tutorial = 99;
        }
        else
        {
            // Every stage above 11, including 99 and 100, ends up here.
            CloseTutorUI();
        }
        //repair mission
        if (AF.User.Mission[4] == 2)
        {
            if (AF.User.Mission[286] <= 1)
            {
                AF.User.Mission[286] = 1;
            }
        }
        if (AF.User.Mission[5] == 2)
        {
            if (AF.User.Mission[295] <= 1)
            {
                AF.User.Mission[295] = 1;
            }
        }
        if (AF.User.Mission[17] == 2)
        {
            // The slot is filled only when empty, because UnlockAdvanture replaces any existing
            // progress list.
            if (AF.User.Advanture[32] == null)
            {
                UnlockAdvanture(32);
            }
        }
        // SetGearCraftAvailable does nothing for a gear that is already available, so this runs
        // harmlessly on every start.
        if (AF.User.CraftAvailable[687]) { AF.MC.SetGearCraftAvailable(688); }

        //unlock workspace
        if (AF.User.Mission[75] == 2)
        {
            if (AF.User.Mission[8] == 2)
            {
                if (AF.User.Mission[76] == 0)
                {
                    AF.User.Mission[76] = 1;
                }
            }
        }
    }

    public int getmoney()
    {
        return AF.User.money;
    }
    /// <summary>
    /// Negative values are clamped to 0. For example, holding 50 and paying a C80 cost stores 0.
    /// The label and the achievement money stat are updated with the clamped value.
    /// </summary>
    public void setmoney(int value)
    {
        if (value < 0) { value = 0; }
        AF.User.money = value;
        AF.UI_s.money.text = value.ToString();
        AF.ach.SetStatMoney(value);
    }
    // Update is called once per frame
    void Update()
    {
        // Keeps shop button 25 eight units below the pet every frame, whenever a pet exists.
        if (Pet != null)
        {
            AF.UI_s.ShopItemButtons[25].transform.position = Pet.transform.position - new Vector3(0, 8, 0);
        }
        // The label always shows the newest log entry in its own color. Key tracking below only
        // starts once the log has an entry.
        if(Infos.Count == 0) { return; }
        AF.UI_s.Info.text = Infos[Infos.Count - 1];
        AF.UI_s.Info.color = Info_color[Info_color.Count - 1];
        // Wrong keys do not reset progress. Each correct key starts a KCtimer, and the first timer
        // to finish returns KCint to 0, so all ten keys must land within that window.
        if (KCint >= 10) { return; }
        if (Input.GetKeyDown(KC[KCint]))
        {
            KCint += 1;
            if(KCint == 10)
            {
                // The tenth key only has an effect when the dragon achievement is held; otherwise
                // KCint stays at 10 until a timer clears it.
                if (Achieve.GetDragonAchievement())
                {
                    PlayAudio(AF.item.AudioShop[4].GetComponent<AudioSource>());
                    AdvantureAuto = true;
                }
            }
            StartCoroutine(KCtimer());
        }
    }

    IEnumerator KCtimer()
    {
        // WaitForSeconds counts scaled time. Multiplying by Time.timeScale offsets that, so the
        // window is about five real seconds while timeScale is above zero.
        yield return new WaitForSeconds(5*Time.timeScale);
        KCint = 0;
    }

    public void ShowOverallUI(string title, string main, string button)
    {
        Overall_UI.SetActive(true);
        Overall_UI.GetComponent<UI_overall>().title.text = title;
        Overall_UI.GetComponent<UI_overall>().main.text = main;
        Overall_UI.GetComponent<UI_overall>().button.text = button;
    }

    /// <summary>
    /// Flags the gear as craftable and marks its code within its gear type. The code comes from
    /// column 0 of the gear row, and the flags are the strings "0" and "1". It does nothing when
    /// the gear is already available. Unlike NewReceiptAvailable, it does not create a missing
    /// per-type flag list.
    /// </summary>
    public void SetGearCraftAvailable(int gearID)
    {
        if (AF.User.CraftAvailable[gearID] == false)
        {
            AF.User.CraftAvailable[gearID] = true;
            if (AF.User.CraftGearCodeAvailable[GetGearType(gearID)][int.Parse(AF.Sys.Gear[gearID][0])] == 0.ToString())
            {
                AF.User.CraftGearCodeAvailable[GetGearType(gearID)][int.Parse(AF.Sys.Gear[gearID][0])] = 1.ToString();
            }
        }
    }

    /// <summary>
    /// Any exception while reading the language table returns a fixed fallback text, so callers
    /// always get a string.
    /// </summary>
    public string GetString(int ID)
    {
        try
        {
            return AF.Sys.ReadString("Language", AF.Language[AF.LanguageSetting], ID);
        }
        catch
        {
            return "data read failed";
        }
    }

    public void RenewInfo(string text)
    {
        // Default message color is RGB 53, 65, 73 out of 255.
        PutStringintoInfo(text, new Color(53f / 255f, 65f / 255f, 73f / 255f));
    }

    public void RenewInfoColor(string text, Color Col)
    {
        PutStringintoInfo(text, Col);
    }

    /// <summary>
    /// A rolling buffer of the newest 20 messages. At 20 entries, entries 1 to 19 move down to 0 to
    /// 18, dropping the oldest, and the new text goes in slot 19. Both lists shift together so each
    /// text keeps its color.
    /// </summary>
    void PutStringintoInfo(string text, Color col)
    {
        if (Infos.Count < 20)
        {
            Infos.Add(text);
            Info_color.Add(col);
        }
        else
        {
            for (int i = 0; i < 19; i++)
            {
                Infos[i] = Infos[i + 1];
                Info_color[i] = Info_color[i + 1];
            }
            Infos[19] = text;
            Info_color[19] = col;
        }
    }

    /// <summary>
    /// Builds a fresh progress list of 22 "0" strings (1 + 14 + 5 + 2). It replaces whatever was
    /// stored, so calling it on an unlocked adventure resets that adventure.
    /// </summary>
    public void UnlockAdvanture(int AdvID)
    {
        List<string> Adv = new List<string>();
        Adv.Add(0.ToString());
        for (int i = 0; i < 14; i++)
        {
            Adv.Add(0.ToString());
        }
        for (int i = 0; i < 5; i++)
        {
            Adv.Add(0.ToString());  //one time production
        }
        for (int i = 0; i < 2; i++)
        {
            Adv.Add(0.ToString()); //refreshIngredientHave time reset
        }
        AF.User.Advanture[AdvID] = Adv;
    }

    public void UnlockStuffSkill(int stuffID)
    {
        // Field 18 of a stuff record counts unlocked skills. PutNewStuffIntoGame starts it at 2,
        // and each call adds one up to 5; for example 4 becomes 5, and 5 stays 5.
        int unlock = int.Parse(AF.User.Stuff[stuffID][18]);
        if (unlock < 5)
        {
            unlock += 1;
            AF.User.Stuff[stuffID][18] = unlock.ToString();
        }
    }

    public void CreatePet()
    {
        int pet = AF.User.PetID;
        AF.UI_s.petID = pet;
        // Spawned at the origin; Update then keeps shop button 25 attached to it.
        Pet = Instantiate(AF.item.Pets_prefab[pet], Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Processing order: achievement check, completion mark, follow-up missions, bonded missions,
    /// paying the requirement, granting rewards, the summary dialog, tutorial transitions,
    /// restarting auto crafts, then autosave. IDs -1 and -2 are the two random missions, whose
    /// requirement and reward come from PlayerPrefs. Only IDs above 0 are marked completed.
    /// </summary>
    public void ReceiveMissionReword(int MissionID)
    {
        CheckMissionAchievement(MissionID);
        if (MissionID > 0)
        {
            AF.User.Mission[MissionID] = 2;
        }
        if (AF.Sys.Exist("Mission", "mission", MissionID))
        {
            string strcon = AF.Sys.ReadString("Mission", "mission", MissionID);
            // Each entry is one character followed by a number. The first character is dropped
            // whatever it is, so an entry such as X12 opens mission 12.
            string[] con = strcon.Split('@');
            foreach (string s in con)
            {
                int getmiss = int.Parse(s.Remove(0, 1));
                // Mission 76 gets the same extra gate RollEvent applies: 75 and 8 must both be
                // completed.
                if (getmiss == 76)
                {
                    if (AF.User.Mission[75] == 2)
                    {
                        if (AF.User.Mission[8] == 2)
                        {
                            if (AF.User.Mission[getmiss] == 0)
                            {
                                AF.User.Mission[getmiss] = 1;
                            }
                        }
                    }
                }
                else
                {
                    // Only missions still at 0 are opened. Missions already open or completed keep
                    // their state.
                    if (AF.User.Mission[getmiss] == 0)
                    {
                        AF.User.Mission[getmiss] = 1;
                    }
                }
            }
        }
        if (AF.Sys.Exist("Mission", "mission_bond", MissionID))
        {
            string strcon = AF.Sys.ReadString("Mission", "mission_bond", MissionID);
            string[] con = strcon.Split('@');
            foreach (string s in con)
            {
                int getmiss = int.Parse(s.Remove(0, 1));
                // Bonded missions are forced to completed regardless of their current state,
                // without their own rewards or achievements.
                AF.User.Mission[getmiss] = 2;
            }
        }

        string requirement;
        if (MissionID == -1)
        {
            requirement = PlayerPrefs.GetString("RMRequirement");
        }
        else if (MissionID == -2)
        {
            requirement = PlayerPrefs.GetString("RMRequirement2");
        }
        else
        {
            requirement = AF.Sys.ReadString("Mission", "required", MissionID);
        }
        // The first character of the first token selects how the cost is paid. Z, S and K cost
        // nothing here, and other letters are ignored.
        string[] mater = requirement.Split('@');
        char[] cm = mater[0].ToCharArray();
        if (cm [0] == 'Z' || cm [0] == 'S')
        {
        }
        else if (cm [0] == 'C')
        {
            // Coin cost goes through setmoney, so the balance cannot drop below 0.
            int num = int.Parse(mater[0].Remove(0, 1));
            setmoney(getmoney() - num);
        }
        else if (cm [0] == 'G')
        {
            int num = int.Parse(mater[0].Remove(0, 1));
            // The count sits after the first character of the second token. For example, G3@N5
            // takes 5 units of material 3.
            int num2 = int.Parse(mater[1].Remove(0, 1));
            AF.User.Material[num] -= num2;
        }
        else if (cm [0] == 'W')
        {
            int num = int.Parse(mater[0].Remove(0, 1));
            int num2 = int.Parse(mater[1].Remove(0, 1));
            int Needed = num2;
            List<int> removelist = new List<int>();
            for (int i = 0; i < AF.User.Storage.Count; i++)
            {
                int code = int.Parse(AF.User.Storage[i][0]);
                if (code == num)
                {
                    if (MissionID == 1)
                    {
                        Needed -= 1;
                    }
                    else
                    {
                        if (mater.Length == 2)
                        {
                            Needed -= 1;
                            removelist.Add(i);
                        }
                        else
                        {
                            bool nextstep = true;
                            for (int c3 = 2; c3 < mater.Length; c3++)
                            {
                                char[] c2 = mater[c3].ToCharArray();
                                if (c2 [0] == 'M')
                                {
                                    int material = int.Parse(mater[c3].Remove(0, 1));
                                    if (int.Parse(AF.User.Storage[i][5]) != material)
                                    {
                                        nextstep = false;
                                    }
                                }
                                else if (c2 [0] == 'A')
                                {
                                    int advantage = int.Parse(mater[c3].Remove(0, 1));
                                    if (int.Parse(AF.User.Storage[i][4]) < advantage)
                                    {
                                        nextstep = false;
                                    }
                                }
                                else if (c2 [0] == 'I')
                                {
                                    int ID = int.Parse(mater[c3].Remove(0, 1));
                                    if (int.Parse(AF.User.Storage[i][7]) < ID)
                                    {
                                        nextstep = false;
                                    }
                                }
                            }
                            if (nextstep)
                            {
                                Needed -= 1;
                                removelist.Add(i);
                            }
                        }
                    }
                    if (Needed <= 0)
                    {
                        break;
                    }
                }
            }
            // removelist was built in ascending order. Removing from the back keeps the earlier
            // indices pointing at the right items.
            for (int i = removelist.Count - 1; i >= 0; i--)
            {
                AF.User.Storage.RemoveAt(removelist[i]);
            }
            // Storage UI and chest-full markers are refreshed after every W requirement, even when
            // nothing was removed.
            AF.UI_s.NewSpaceMadeInStorage();
            AF.MC.CheckChestIsFull();
        }
        else if (cm [0] == 'K')
        {

        }

        string reward;
        if (MissionID == -1)
        {
            reward = PlayerPrefs.GetString("RMPrice");
        }
        else if (MissionID == -2)
        {
            reward = PlayerPrefs.GetString("RMPrice2");
        }
        else
        {
            reward = AF.Sys.ReadString("Mission", "reward", MissionID);
        }
        // Each reward token starts with a letter that selects its kind. Unknown letters are
        // skipped. info starts null, so a newline is added only before the second and later lines.
        string[] add = reward.Split('@');
        string info = null;
        bool stuffget = false;
        for (int i = 0; i < add.Length; i++)
        {
            char[] c = add[i].ToCharArray();
            if (c [0] == 'C')
            {
                if (info != null)
                {
                    info += "\n";
                }
                int num = int.Parse(add[i].Remove(0, 1));
                setmoney(getmoney() + num);
                info += (num.ToString() + " G");
            }
            else if (c [0] == 'G')
            {
                if (info != null)
                {
                    info += "\n";
                }
                // Material rewards carry the amount after '^'. G7^3 adds 3 of material 7, and the
                // line shows the name in column 1 + LanguageSetting of Gear row 7.
                string[] num = add[i].Split('^');
                int num1 = int.Parse(num[0].Remove(0, 1));
                int num2 = int.Parse(num[1]);
                AF.User.Material[num1] += num2;
                info += (AF.Sys.Gear[num1][1 + AF.LanguageSetting] + " x " + num2);
            }
            else if (c [0] == 'I')
            {
                if (info != null)
                {
                    info += "\n";
                }
                int code = AF.Sys.ReadInt("Mission", "people", MissionID);
                UnlockStuffSkill(code);
                if (AF.LanguageSetting == 0)
                {
                    info += (AF.User.Stuff[code][0] + " " + AF.MC.GetString(186));
                }
                else
                {
                    info += (AF.User.Stuff[code][0] + AF.MC.GetString(186));
                }
            }
            else if (c [0] == 'R')
            {
                if (info != null)
                {
                    info += "\n";
                }
                int gearCode = int.Parse(add[i].Remove(0, 1));
                NewReceiptAvailable(gearCode);
                info += (AF.Sys.Gear[gearCode][1+AF.LanguageSetting] + AF.MC.GetString(269));
            }
            else if (c [0] == 'D')
            {
                if (info != null)
                {
                    info += "\n";
                }
                int tileLock = int.Parse(add[i].Remove(0, 1));
                // Overwrites the stored value with the token's number rather than keeping the
                // larger one.
                AF.User.decorationlock = tileLock;
                info += AF.MC.GetString(285);
            }
            else if (c [0] == 'S')
            {
                int StuffID = int.Parse(add[i].Remove(0, 1));
                PutNewStuffIntoGame(StuffID);
                // No line is added per stuff. One red notice is appended after the loop if any S
                // token was seen.
                stuffget = true;
            }
            else if (c [0] == 'A')
            {
                int AdvID = int.Parse(add[i].Remove(0, 1));
                UnlockAdvanture(AdvID);
                if (info != null)
                {
                    info += "\n";
                }
                // The tag follows AdvID % 4. Remainders 0 and 1 give a green tag with string 35 or
                // 36; 2 and 3 give a red tag with 37 or 38. IDs of 32 and up are replaced by red
                // string 350. For example, AdvID 14 gives remainder 2, red string 37; AdvID 33
                // gives string 350.
                int advtype = AdvID % 4;
                string advAlert = null;
                if (advtype <= 1)
                {
                    advAlert = "<color=#00ff00ff>" + "[" + AF.MC.GetString(35 + advtype) + "]" + "</color>";
                }
                else
                {
                    advAlert = "<color=#ff0000ff>" + "[" + AF.MC.GetString(35 + advtype) + "]" + "</color>";
                }
                if (AdvID >= 32)
                {
                    advAlert = "<color=#ff0000ff>" + "[" + AF.MC.GetString(350) + "]" + "</color>";
                }
                info += (AF.MC.GetString(182) + "<color=#00ff00ff>" + AF.Sys.ReadString("Advanture", "name" + AF.Lang[AF.LanguageSetting], AdvID) + "</color>" + advAlert);
            }
        }
        if (stuffget)
        {
            if (info != null)
            {
                info += "\n";
            }
            info += ("<color=#ff0000ff>" + AF.MC.GetString(178) + "</color>");
        }
        // Mission 10 still grants its rewards above, but shows a fixed dialog instead of the
        // reward list and moves the tutorial to stage 100.
        if (MissionID == 10)
        {
            ShowOverallUI(AF.MC.GetString(270), AF.MC.GetString(271), AF.MC.GetString(74));
            AF.User.tutorial = 100;
        }
        else
        {
            ShowOverallUI(AF.MC.GetString(179), info, AF.MC.GetString(74));
        }
        if (MissionID == 0)
        {
            AF.UI_s.tutorial(0);
            SetTutorUI(0);
        }
        else if (MissionID == 1)
        {
            AF.User.tutorial = 5;
            AF.UI_s.tutorial(0);
            SetTutorUI(12);
        }
        else if (MissionID == 2)
        {
            // StopShowingTutor stops every coroutine on this component before the final 33 to 34
            // sequence begins.
            AF.User.tutorial = 11;
            AF.UI_s.tutorial(6);
            StopShowingTutor();
            ShowTutorial(33, 34);
        }

        // When this craft-list flag is "1", every idle craft item with Auto of 0 or more starts
        // working again after the reward.
        if (AF.User.CraftList[10][12] == 1.ToString())
        {
            GameObject[] CraftItems = GameObject.FindGameObjectsWithTag("CraftItem");
            foreach (var CItem in CraftItems)
            {
                if (CItem.GetComponent<CraftControl>().crafting == false)
                {
                    if (CItem.GetComponent<CraftControl>().Auto >= 0)
                    {
                        CItem.GetComponent<CraftControl>().StartWorking();
                    }
                }

            }
        }
        if (PlayerPrefs.GetInt("autosave") == 1)
        {
            // Saving happens only when the autosave preference is 1.
            StartCoroutine(Autosave());
        }
    }

    IEnumerator Autosave()
    {
        // The save indicator stays visible for 0.2 scaled seconds. SaveAll is skipped if a save is
        // already in progress.
        AF.UI_s.Save.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        if (AF.User.saving == false)
        {
            AF.User.SaveAll();
        }
        AF.UI_s.Save.SetActive(false);
    }

    public void PutNewStuffIntoGame(int stuffID)
    {
        // The row is read before the existence check. A stuff that already has a record is left
        // unchanged and not placed again.
        List<string> stuff = AF.Sys.ReadLine("stuff", stuffID, 11);
        if(AF.User.Stuff[stuffID] != null)
        {
            return;
        }
        //firstname, secondname, group, appearance, degree, ideal, degree, personality, degree, obsession, degree, fear, degree,
        // first skill, 999 second skill,999 third skill,999 forth skill,999 fifth skill, approach = 2
        AF.User.Stuff[stuffID] = new List<string>(new string[] { stuff[1 + AF.LanguageSetting], stuff[5], 0.ToString(), stuff[6], 0.ToString(), stuff[7], 0.ToString(), stuff[8], 0.ToString(),
            stuff[9], 0.ToString(), stuff[10], 0.ToString(), 999.ToString(), 999.ToString(), 999.ToString(), 999.ToString(), 999.ToString(), 2.ToString() });
        // PutStuffIntoGame reports the chosen slot through these refs. Here the values are not
        // used afterwards.
        int itemcode = 0; int itemid = 0;
        PutStuffIntoGame(stuffID, ref itemcode, ref itemid);
    }

    public void PutStuffIntoGame(int stuffID, ref int itemcode, ref int itemid)
    {
        // Hiring stuff 2 at tutorial stage 2 advances to stage 3 and tutor step 5, and closes the
        // stuff overview panel.
        if (stuffID == 2 && AF.User.tutorial == 2) 
        {
            AF.User.tutorial = 3;
            SetTutorUI(5);
            AF.UI_s.tutorial(2);
            AF.UI_s.Stuff_Overview.SetActive(false);
        }
        // Scans rows 0 to 3 and columns 0 to 4 in row order. The first slot with a positive value
        // in column j and "0" in column 6 + j receives the stuff. If no slot qualifies, nothing is
        // placed and the refs keep their values.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (AF.User.ShopItem[i] != null)
                {
                    if (int.Parse(AF.User.ShopItem[i][j]) > 0)
                    {
                        if (AF.User.ShopItem[i][j + 6] == 0.ToString())
                        {
                            itemcode = j; itemid = i;
                            AF.User.ShopItem[i][6 + j] = stuffID.ToString();
                            AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateStuffInShop(i, j);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears only the first slot found holding this stuff in columns 6 to 10 back to "0", then has
    /// the shop generator redraw it.
    /// </summary>
    public void RedrawStuffFromWork(int stuffID)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (AF.User.ShopItem[i][6 + j] == stuffID.ToString())
                {
                    AF.User.ShopItem[i][6 + j] = 0.ToString();
                    AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().RedrewStuffFromShop(stuffID, i, j);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Marks the gear as craftable and sets its code flag within its type. The type is the range
    /// GearCode[i] to GearCode[i + 1] that contains the gear, so a gear equal to GearCode[2] has
    /// type 2. The last matching range wins, and ids outside every range get type 0.
    /// </summary>
    public void NewReceiptAvailable(int gearID)
    {
        int code = int.Parse(AF.Sys.Gear[gearID][0]);
        AF.User.CraftAvailable[gearID] = true;
        int type = 0;
        for (int i = 0; i < AF.GearCode.Length - 1; i++)
        {
            if (gearID >= AF.GearCode[i] && gearID < AF.GearCode[i + 1])
            {
                type = i;
            }
        }
        //build new dictionary when the tiles is empty
        if (AF.User.CraftGearCodeAvailable[type] == null)
        {
            // A new flag list has four "0" entries, indexes 0 to 3, which the gear's code then
            // indexes.
            List<string> codeFlags = new List<string>();
            for (int i = 0; i <= 3; i++)
            {
                codeFlags.Add(0.ToString());
            }
            AF.User.CraftGearCodeAvailable[type] = codeFlags;
        }
        if (AF.User.CraftGearCodeAvailable[type][code] == 0.ToString())
        {
            AF.User.CraftGearCodeAvailable[type][code] = 1.ToString();
        }
    }

    public void SetTutorUI(int id)
    {
        // ManualClose on the panel's TutorUI blocks every tutor step shown through here, including
        // those from RollEvent and ShowTutorialIE.
        if(AF.UI_s.Tutor_UI.GetComponent<TutorUI>().ManualClose)
        {
            return;
        }
        AF.UI_s.Tutor_UI.SetActive(true);
        Tutor.SetTutor(id);
    }

    /// <summary>
    /// Stops every coroutine started on this component: tutorial sequences, pending KCtimer resets
    /// and autosaves alike.
    /// </summary>
    public void StopShowingTutor()
    {
        StopAllCoroutines();
    }

    public void CloseTutorUI()
    {
        AF.UI_s.Tutor_UI.SetActive(false);
    }

    /// <summary>
    /// Checks each gear independently, with no materials consumed. The j-th material type found in
    /// columns 17, 19 and 21 is paired with the amount at column 18 + 2j. Empty columns are
    /// skipped, and indexing past the end of a short row is swallowed by the catch. A gear with no
    /// material types counts as available.
    /// </summary>
    public bool[] CheckCraftAvailable(List<int> gearID)
    {
        bool[] available = new bool[gearID.Count];
        for (int i = 0; i < gearID.Count; i++)
        {
            List<string> gear = AF.Sys.Gear[gearID[i]];
            List<int> materialtype = new List<int>();
            for (int j = 17; j < 22; j += 2)
            {
                try
                {
                    if (!string.IsNullOrEmpty(gear[j]))
                    {
                        materialtype.Add(int.Parse(gear[j]));
                    }
                }
                catch
                {

                }
            }
            bool enough = true;
            for (int j = 0; j < materialtype.Count; j++)
            {
                if (AF.User.Material[materialtype[j]] < int.Parse(gear[18 + j * 2]))
                {
                    enough = false;
                    break;
                }
            }
            available[i] = enough;
        }
        return available;
    }

    /// <summary>
    /// All-or-nothing: materials are removed only if every one is sufficient. For example, needing
    /// 10 of material 4 and 3 of material 7 while holding 12 and 2 returns false and removes
    /// nothing. Unlike CheckCraftAvailable, there is no catch here for short rows.
    /// </summary>
    public bool CheckCraftAvialableAndReduceTheMaterial(int gearID)
    {
        List<string> gear = AF.Sys.Gear[gearID];
        List<int> materialtype = new List<int>();
        for (int j = 17; j < 22; j += 2)
        {
            if (!string.IsNullOrEmpty(gear[j]))
            {
                materialtype.Add(int.Parse(gear[j]));
            }
        }
        bool enough = true;
        for (int j = 0; j < materialtype.Count; j++)
        {
            if (AF.User.Material[materialtype[j]] < int.Parse(gear[18 + j * 2]))
            {
                enough = false;
                break;
            }
        }
        if (enough)
        {
            for (int i = 0; i < materialtype.Count; i++)
            {
                AF.User.Material[materialtype[i]] -= int.Parse(gear[18 + i * 2]);
            }
            return true;
        }
        return false;
    }

    public void PlayAudio(AudioSource AS)
    {
        // Sounds play only off the adventure page. PlayAudioAdvanture below is the mirror case.
        // Volume comes from the sfx preference, which PlayerPrefs returns as 0 when unset.
        if (AF.OnAdvanturePage) { return; }
        AS.volume = PlayerPrefs.GetFloat("sfx");
        AS.Play();
    }
    public void PlayAudioAdvanture(AudioSource AS)
    {
        if (AF.OnAdvanturePage == false) { return; }
        AS.volume = PlayerPrefs.GetFloat("sfx");
        AS.Play();
    }

    public void UnlockAchievement(int AchID)
    {
        Achieve.GetNewAchievement(AchID);
    }


    public void CheckChestIsFull()
    {
        // Storage holding at least its capacity turns on the Full marker of every Chest-tagged
        // object; otherwise all markers are turned off.
        GameObject[] Chests = GameObject.FindGameObjectsWithTag("Chest");
        if(AF.User.Storage.Count >= AF.User.storage)
        {
            foreach (var cc in Chests)
            {
                cc.GetComponent<ChestOnclick>().Full.SetActive(true);
            }
        }
        else
        {
            foreach (var cc in Chests)
            {
                cc.GetComponent<ChestOnclick>().Full.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Creates the single-item random mission. Candidates are craftable gears with ids from
    /// GearCode[3] up to but not including GearCode[11]. The NPC id is 100 to 163, since integer
    /// Random.Range excludes the upper bound.
    /// </summary>
    public void ResetRandomMission()
    {
        PlayerPrefs.SetInt("RMFinished", 0);
        
        int NPC = UnityEngine.Random.Range(100, 164);
        List<int> Gears = new List<int>();
        for (int i = 0; i < AF.User.CraftAvailable.Length; i++)
        {
            if (AF.User.CraftAvailable[i] && i >= AF.GearCode[3] && i < AF.GearCode[11])
            {
                Gears.Add(i);
            }
        }
        int GearId = 0;
        try
        {
            // Random.Range with int arguments excludes the upper bound, so every gear in Gears can
            // be chosen. An empty list throws, and the catch falls back to gear 351.
            GearId = Gears[UnityEngine.Random.Range(0, Gears.Count)];
        }
        catch
        {
            GearId = 351;
        }
        System.DateTime dt = System.DateTime.Now;
        // The base price is column 14 of the gear row. Under 200 it gains 100 to 199. Otherwise it
        // gains between half and one and a half times base, so base 400 gives a price of 600 to
        // 999.
        int BasePrice = int.Parse(AF.Sys.Gear[GearId][14]);
        int p = BasePrice;
        if (BasePrice < 200)
        {
            p += UnityEngine.Random.Range(100, 200);
        }
        else
        {
            p += UnityEngine.Random.Range((int)(BasePrice * 0.5f), (int)(BasePrice * 1.5f));
        }
        int tag = 0;
        // The tag picks the extra requirement filter. Gears below GearCode[10] get 0 to 3, forced
        // to 0 while Mission[4] is 0. Integer Random.Range(0, 1) always returns 0, so other gears
        // always get the plain requirement.
        if (GearId < AF.GearCode[10])
        {
            tag = UnityEngine.Random.Range(0, 4);
            if (AF.User.Mission[4] == 0)
            {
                tag = 0;
            }
        }
        else
        {
            tag = UnityEngine.Random.Range(0, 1);
        }
        if (tag == 0)
        {
            PlayerPrefs.SetInt("RMNPC", NPC);
            PlayerPrefs.SetString("RMPrice", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + GearId.ToString() + "@N1");
            PlayerPrefs.SetString("RMTime", dt.ToString());
        }
        else if (tag == 1)
        {
            // The required column-5 value is 1 to 6, or 1 to 4 while Mission[5] is 0. The price
            // also gains a 20 to 50 percent bonus (or 100 to 199 for cheap gear).
            int type = UnityEngine.Random.Range(1, 7);
            if (AF.User.Mission[5] == 0)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPC);
            PlayerPrefs.SetString("RMPrice", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + GearId.ToString() + "@N1@M" + type.ToString());
            PlayerPrefs.SetString("RMTime", dt.ToString());
        }
        else if (tag == 2)
        {
            int advantage = 0;
            // Worked example: column 9 value 200 gives parax 0.8 and a float range of 80 to 160.
            // After truncation, the minimum advantage is 280 to 360.
            int x = int.Parse(AF.Sys.Gear[GearId][9]);
            float parax = 1 - x / 1000f;
            float paraxmin = parax / 2;
            advantage = x + (int)UnityEngine.Random.Range(x * paraxmin, x * parax);
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPC);
            PlayerPrefs.SetString("RMPrice", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + GearId.ToString() + "@N1@A" + advantage.ToString());
            PlayerPrefs.SetString("RMTime", dt.ToString());
        }
        else if (tag == 3)
        {
            int type = UnityEngine.Random.Range(1, 7);
            if (AF.User.Mission[5] == 0)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            int idd = 0;
            int x = int.Parse(AF.Sys.Gear[GearId][10]);
            float parax = 1 - x / 1000f;
            float paraxmin = parax / 2;
            idd = x + (int)UnityEngine.Random.Range(x * paraxmin, x * parax);
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPC);
            PlayerPrefs.SetString("RMPrice", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + GearId.ToString() + "@N1@M" + type.ToString() + "@I" + idd.ToString());
            PlayerPrefs.SetString("RMTime", dt.ToString());
        }
    }

    /// <summary>
    /// Same generator as ResetRandomMission, writing the keys with suffix 2 that
    /// ReceiveMissionReword reads for ID -2. It also asks for several items at once.
    /// </summary>
    public void ResetRandomMission2()
    {
        PlayerPrefs.SetInt("RMFinished2", 0);

        int NPC = UnityEngine.Random.Range(100, 164);
        List<int> Gears = new List<int>();
        for (int i = 0; i < AF.User.CraftAvailable.Length; i++)
        {
            if (AF.User.CraftAvailable[i] && i >= AF.GearCode[3] && i < AF.GearCode[11])
            {
                Gears.Add(i);
            }
        }
        int GearId = 0;
        try
        {
            GearId = Gears[UnityEngine.Random.Range(0, Gears.Count)];
        }
        catch
        {
            GearId = 351;
        }
        System.DateTime dt = System.DateTime.Now;
        int BasePrice = int.Parse(AF.Sys.Gear[GearId][14]);
        int p = BasePrice;
        if (BasePrice < 200)
        {
            p += UnityEngine.Random.Range(100, 200);
        }
        else
        {
            p += UnityEngine.Random.Range((int)(BasePrice * 0.5f), (int)(BasePrice * 1.5f));
        }
        // The quantity is 5 to 19, and the price is multiplied by quantity + 2 before filter
        // bonuses. For example, price 300 with quantity 5 becomes 2100.
        int num = UnityEngine.Random.Range(5, 20);
        p *= (num + 2);
        int tag = 0;
        if (GearId < AF.GearCode[10])
        {
            tag = UnityEngine.Random.Range(0, 4);
            if (AF.User.Mission[4] == 0)
            {
                tag = 0;
            }
        }
        else
        {
            tag = UnityEngine.Random.Range(0, 1);
        }
        if (tag == 0)
        {
            PlayerPrefs.SetInt("RMNPC2", NPC);
            PlayerPrefs.SetString("RMPrice2", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + GearId.ToString() + "@N" + num.ToString());
            PlayerPrefs.SetString("RMTime2", dt.ToString());
        }
        else if (tag == 1)
        {
            int type = UnityEngine.Random.Range(1, 7);
            if (AF.User.Mission[5] == 0)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPC);
            PlayerPrefs.SetString("RMPrice2", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + GearId.ToString() + "@N" + num.ToString() + "@M" + type.ToString());
            PlayerPrefs.SetString("RMTime2", dt.ToString());
        }
        else if (tag == 2)
        {
            int advantage = 0;
            int x = int.Parse(AF.Sys.Gear[GearId][9]);
            float parax = 1 - x / 1000f;
            float paraxmin = parax / 2;
            advantage = x + (int)UnityEngine.Random.Range(x * paraxmin, x * parax);
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPC);
            PlayerPrefs.SetString("RMPrice2", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + GearId.ToString() + "@N" + num.ToString() + "@A" + advantage.ToString());
            PlayerPrefs.SetString("RMTime2", dt.ToString());
        }
        else if (tag == 3)
        {
            int type = UnityEngine.Random.Range(1, 7);
            if (AF.User.Mission[5] == 0)
            {
                type = UnityEngine.Random.Range(1, 5);
            }
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            int idd = 0;
            int x = int.Parse(AF.Sys.Gear[GearId][10]);
            float parax = 1 - x / 1000f;
            float paraxmin = parax / 2;
            idd = x + (int)UnityEngine.Random.Range(x * paraxmin, x * parax);
            if (BasePrice < 200)
            {
                p += UnityEngine.Random.Range(100, 200);
            }
            else
            {
                p += UnityEngine.Random.Range((int)(BasePrice * 0.2f), (int)(BasePrice * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPC);
            PlayerPrefs.SetString("RMPrice2", "C" + p.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + GearId.ToString() + "@N" + num.ToString() + "@M" + type.ToString() + "@I" + idd.ToString());
            PlayerPrefs.SetString("RMTime2", dt.ToString());
        }
    }

    /// <summary>
    /// Returns the first range GearCode[i] to GearCode[i + 1] that contains the gear. Ids outside
    /// every range return 0.
    /// </summary>
    public int GetGearType(int gearID)
    {
        int type = 0;
        for (int i = 0; i < AF.GearCode.Length - 1; i++)
        {
            if (gearID >= AF.GearCode[i] && gearID < AF.GearCode[i + 1])
            {
                type = i;
                return type;
            }
        }
        return type;
    }

    /// <summary>
    /// Called first in ReceiveMissionReword. It maps listed mission IDs to achievements 74 through
    /// 122; any other ID, including -1 and -2, unlocks nothing.
    /// </summary>
    public void CheckMissionAchievement(int missionID)
    {
        switch (missionID)
        {
            case 205:
                {
                    UnlockAchievement(74);
                    break;
                }
            case 182:
                {
                    UnlockAchievement(75);
                    break;
                }
            case 214:
                {
                    UnlockAchievement(76);
                    break;
                }
            case 130:
                {
                    UnlockAchievement(77);
                    break;
                }
            case 24:
                {
                    UnlockAchievement(78);
                    break;
                }
            case 28:
                {
                    UnlockAchievement(79);
                    break;
                }
            case 50:
                {
                    UnlockAchievement(80);
                    break;
                }
            case 169:
                {
                    UnlockAchievement(81);
                    break;
                }
            case 273:
                {
                    UnlockAchievement(82);
                    break;
                }
            case 127:
                {
                    UnlockAchievement(83);
                    break;
                }
            case 34:
                {
                    UnlockAchievement(84);
                    break;
                }
            case 141:
                {
                    UnlockAchievement(85);
                    break;
                }
            case 269:
                {
                    UnlockAchievement(86);
                    break;
                }
            case 55:
                {
                    UnlockAchievement(87);
                    break;
                }
            case 110:
                {
                    UnlockAchievement(88);
                    break;
                }
            case 87:
                {
                    UnlockAchievement(89);
                    break;
                }
            case 165:
                {
                    UnlockAchievement(90);
                    break;
                }
            case 136:
                {
                    UnlockAchievement(91);
                    break;
                }
            case 99:
                {
                    UnlockAchievement(92);
                    break;
                }
            case 17:
                {
                    UnlockAchievement(93);
                    break;
                }
            case 265:
                {
                    UnlockAchievement(94);
                    break;
                }
            case 217:
                {
                    UnlockAchievement(95);
                    break;
                }
            case 285:
                {
                    UnlockAchievement(96);
                    break;
                }
            case 95:
                {
                    UnlockAchievement(97);
                    break;
                }
            case 244:
                {
                    UnlockAchievement(98);
                    break;
                }
            case 247:
                {
                    UnlockAchievement(99);
                    break;
                }
            case 255:
                {
                    UnlockAchievement(100);
                    break;
                }
            case 121:
                {
                    UnlockAchievement(101);
                    break;
                }
            case 192:
                {
                    UnlockAchievement(102);
                    break;
                }
            case 211:
                {
                    UnlockAchievement(103);
                    break;
                }
            case 239:
                {
                    UnlockAchievement(104);
                    break;
                }
            case 234:
                {
                    UnlockAchievement(105);
                    break;
                }
            case 259:
                {
                    UnlockAchievement(106);
                    break;
                }
            case 277:
                {
                    UnlockAchievement(107);
                    break;
                }
            case 225:
                {
                    UnlockAchievement(108);
                    break;
                }
            case 79:
                {
                    UnlockAchievement(109);
                    break;
                }
            case 281:
                {
                    UnlockAchievement(110);
                    break;
                }
            case 208:
                {
                    UnlockAchievement(111);
                    break;
                }
            case 185:
                {
                    UnlockAchievement(112);
                    break;
                }
            case 152:
                {
                    UnlockAchievement(113);
                    break;
                }
            case 64:
                {
                    UnlockAchievement(114);
                    break;
                }
            case 114:
                {
                    UnlockAchievement(115);
                    break;
                }
            case 146:
                {
                    UnlockAchievement(116);
                    break;
                }
            case 251:
                {
                    UnlockAchievement(117);
                    break;
                }
            case 221:
                {
                    UnlockAchievement(118);
                    break;
                }
            case 10:
                {
                    UnlockAchievement(119);
                    break;
                }
            case 291:
                {
                    UnlockAchievement(120);
                    break;
                }
            case 304:
                {
                    UnlockAchievement(121);
                    break;
                }
            case 307:
                {
                    UnlockAchievement(122);
                    break;
                }

        }
    }

    /// <summary>
    /// The craft Better on the table, or the worse will have extra ability to improve the performance of the lower one
    /// </summary>
    public void ResetCraftTables()
    {
        // Two passes are required. The first snapshots every craft item into CTCs, and the second
        // computes each item's bonus against that complete list. A StuffID of 0 marks a table with
        // no worker, and StuffSkills is filled only when there is one.
        CTCs = new List<CraftTableClass>();
        GameObject[] CraftItems = GameObject.FindGameObjectsWithTag("CraftItem");
        foreach(var CI in CraftItems)
        {
            CraftTableClass CTC = new CraftTableClass();
            CTC.ItemCode = CI.GetComponent<CraftControl>().ItemCode;
            CTC.ItemID = CI.GetComponent<CraftControl>().ItemID;
            CTC.CC = CI.GetComponent<CraftControl>();
            if (CI.GetComponent<CraftControl>().stuff != null)
            {
                CTC.StuffID = CI.GetComponent<CraftControl>().StuffID;
                CTC.StuffSkills = AF.StuffDB.StuffSkills(CTC.StuffID);
            }
            else
            {
                CTC.StuffID = 0;
            }
            CTCs.Add(CTC);
        }
        foreach(var CI in CraftItems)
        {
            CI.GetComponent<CraftControl>().csi = CheckImprove(CI.GetComponent<CraftControl>());
        }
    }

    public CraftSkillImprove CheckImprove(CraftControl CC)
    {
        // A table's own entry is always added. Another staffed table contributes when its worker
        // has skill 522 with the same ItemCode but a different ItemID, 523 with the same ItemID
        // but a different ItemCode, or 524 within one step on both. Only the first matching skill
        // is checked, so each table is added at most once. For example, a target at code 2, ID 3
        // gains from a 524 table at code 3, ID 4, but not from one at code 4, ID 3.
        CraftSkillImprove CSI = new CraftSkillImprove();
        foreach(var CTC in CTCs)
        {
            if (CTC.CC != CC)
            {
                if (CTC.StuffID != 0)
                {
                    if (CTC.StuffSkills.Contains(522) && CTC.ItemCode == CC.ItemCode && CTC.ItemID != CC.ItemID)
                    {
                        CSI.PutAddIntoCSI(CTC);
                    }
                    else if (CTC.StuffSkills.Contains(523) && CTC.ItemID == CC.ItemID && CTC.ItemCode != CC.ItemCode)
                    {
                        CSI.PutAddIntoCSI(CTC);
                    }
                    else if (CTC.StuffSkills.Contains(524)
                        && CTC.ItemID >= CC.ItemID -1 && CTC.ItemID <= CC.ItemID+1
                        && CTC.ItemCode >= CC.ItemCode - 1 && CTC.ItemCode <= CC.ItemCode + 1)
                    {
                        CSI.PutAddIntoCSI(CTC);
                    }
                }

            }
            else
            {
                CSI.PutAddIntoCSI(CTC);
            }
        }
        return CSI;
    }

    public void ShareCraftEXP(CraftControl cc, int EXP, List<int> m_stuffskills)
    {
        // The skills passed in belong to the table that earned the EXP. 525 shares with tables of
        // the same ItemCode, 526 with the same ItemID, and 527 with tables within one step on
        // both. Each other table receives the full amount at most once, and the source table is
        // skipped. CTCs must already be built by ResetCraftTables.
        foreach(var m_CTC in CTCs)
        {
            if (m_CTC.CC != cc)
            {
                if (m_stuffskills.Contains(525) && m_CTC.ItemCode == cc.ItemCode)
                {
                    m_CTC.CC.GetEXP(EXP, true);
                }
                else if (m_stuffskills.Contains(526) && m_CTC.ItemID == cc.ItemID)
                {
                    m_CTC.CC.GetEXP(EXP, true);
                }
                else if (m_stuffskills.Contains(527)
                    && m_CTC.ItemID >= cc.ItemID - 1 && m_CTC.ItemID <= cc.ItemID + 1
                    && m_CTC.ItemCode >= cc.ItemCode - 1 && m_CTC.ItemCode <= cc.ItemCode + 1)
                {
                    m_CTC.CC.GetEXP(EXP, true);
                }
            }
        }
    }

    private void OnApplicationQuit()
    {
        // Setting AllowQuiting to true lets the next quit request go through instead of showing
        // the Quit panel again.
        if (AllowQuiting == false)
        {
            Application.CancelQuit();
            Quit.SetActive(true);
        }
    }
}
