/*
 * Runs the new-game flow: a name and sex page, then a pet page, then a timed intro cutscene that
 * ends by loading the next scene. SelectSex writes the boss choice, the name and the starting
 * money to the user database and moves on to the pet page. SelectPet stores the pet and starts the
 * Stage coroutine. Stage drives everything with timed waits: it creates localized captions, moves
 * characters and sets flags that Update reads every frame to pan the map and fade the Stuff and
 * boss sprites. Either Stage finishing or Skip calls close, which closes the system database and
 * starts loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowControl : MonoBehaviour
{
    public Image Image;
    public List<GameObject> Boss, Particals;
    public List<Speak> CSs;
    public GameObject boss, Stuff;
    public GameObject Canvas,Text;
    public MyDbpass_Sys Sys;
    public MyDbpass_User User;
    /// <summary>
    /// Column key for NewGameLines, chosen from AF.Lang by the saved language index.
    /// </summary>
    string Lang;
    public GameObject map;
    /// <summary>
    /// Panning state shared by Update, SetMapMove and ResetMap; OldPosition and NewPosition only
    /// set the direction of each axis, not a distance.
    /// </summary>
    bool MapMove;
    Vector3 OldPosition, NewPosition;
    /// <summary>
    /// While this is true, Update pulls the map back to the origin and skips everything else,
    /// including the fades.
    /// </summary>
    bool Mapreset;
    /// <summary>
    /// Sprite fade flags that Stage sets and Update clears once alpha reaches 0 or 1.
    /// </summary>
    bool fade, show, showboss, fadeboss;
    /// <summary>
    /// Index into Boss, chosen in SelectSex; it stays 0 when neither SexFrame is active.
    /// </summary>
    int BossID;
    public List<GameObject> SexFrame;
    public InputField inputfield;
    public List<string> DBname;
    public List<GameObject> Pages;
    public List<Text> texts;
    public Petchoose PC;
    public AudioSource BGmusic, Button, Explore0, Explore1;
    public Text skipText;
    public GameObject Loading;
    // Use this for initialization
    void Start ()
    {
        // The saved language index picks both the line column key and the language name used for
        // the UI labels.
        int GL = PlayerPrefs.GetInt("language");
        Lang = AF.Lang[GL];
        string languageName = AF.Language[GL];
        // The system database is opened here and stays open through Stage until close shuts it.
        Sys.ConnectDB();
        User.DBnameUser = DBname[PlayerPrefs.GetInt("Player")];
        // Labels read consecutive Language rows starting at 209, so texts[i] shows row 209+i; for
        // example, three labels read rows 209, 210 and 211.
        for (int i = 0; i < texts.Count; i++)
        {
            texts[i].text = Sys.ReadString("Language", languageName, 209 + i);
        }
        skipText.text = Sys.ReadString("Language", languageName, 173);
        // The skip button's parent stays hidden until Stage begins.
        skipText.transform.parent.gameObject.SetActive(false);
        ResetAudio();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The reset branch returns at its end, so the Stuff and boss fades stall for as long as
        // the map is returning.
        if (Mapreset)
        {
            int X, Y;
            // Sign of target minus start on each axis; for example, moving from (32,-32) toward
            // zero gives X=-1 and Y=1, at 4 units per second on each axis.
            if (NewPosition.x > OldPosition.x)
                X = 1;
            else if (NewPosition.x == OldPosition.x)
                X = 0;
            else
                X = -1;
            if (NewPosition.y > OldPosition.y)
                Y = 1;
            else if (NewPosition.y == OldPosition.y)
                Y = 0;
            else
                Y = -1;
            map.transform.Translate(new Vector3(X, Y, 0) * 4 * Time.deltaTime);

            // Arrival means both axes are within 2 of the origin; the map is then snapped to
            // exactly zero.
            if (map.transform.position.x <= 2 && map.transform.position.x >= -2)
                if (map.transform.position.y <= 2 && map.transform.position.y >= -2)
                {
                    map.transform.position = Vector3.zero;
                    Mapreset = false;
                }
            return;
        }
        else if (MapMove)
        {
            int X, Y;
            if (NewPosition.x > OldPosition.x)
                X = 1;
            else if (NewPosition.x == OldPosition.x)
                X = 0;
            else
                X = -1;
            if (NewPosition.y > OldPosition.y)
                Y = 1;
            else if (NewPosition.y == OldPosition.y)
                Y = 0;
            else
                Y = -1;
            map.transform.Translate(new Vector3(X, Y, 0) * 4 * Time.deltaTime);

            // A single axis reaching ±32 is enough to end the leg, and SetMapMove then decides the
            // next target.
            if (map.transform.position.x <= -32 || map.transform.position.x >= 32 || map.transform.position.y <= -32 || map.transform.position.y >= 32)
            {
                MapMove = false;
                SetMapMove();
            }
        }
        // Fades change the Stuff sprite's alpha by 1 per second, so going from opaque to clear
        // takes about one second.
        if (fade)
        {
            Stuff.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 1) * Time.deltaTime;
            if (Stuff.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                // The final color is set outright so alpha lands exactly on 0 and the tint is
                // white for the next show.
                Stuff.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                fade = false;
            }
        }
        if (show)
        {
            Stuff.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 1) * Time.deltaTime;
            if (Stuff.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                Stuff.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                show = false;
            }
        }
        // Boss fades work the same way, but boss must already have been instantiated by Stage.
        if (showboss)
        {
            boss.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 1) * Time.deltaTime;
            if (boss.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                boss.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                showboss = false;
            }
        }
        if (fadeboss)
        {
            boss.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 1) * Time.deltaTime;
            if (boss.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                boss.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                fadeboss = false;
            }
        }
    }

    /// <summary>
    /// The whole intro is timed by waits: captions 0 to 7 every four seconds over the panning map,
    /// two Stuff walk-and-talk scenes, the boss scene, captions 8 to 11, then the exit animation
    /// and close.
    /// </summary>
    IEnumerator Stage()
    {
        skipText.transform.parent.gameObject.SetActive(true);
        CreateText(0);
        Particals[0].SetActive(true);
        // Panning starts with the first caption; ResetMap at caption 6 brings the map back to the
        // origin before the scenes.
        SetMapMove();
        yield return new WaitForSeconds(4);
        CreateText(1);
        yield return new WaitForSeconds(4);
        CreateText(2);
        yield return new WaitForSeconds(4);
        CreateText(3);
        yield return new WaitForSeconds(4);
        CreateText(4);
        yield return new WaitForSeconds(4);
        CreateText(5);
        yield return new WaitForSeconds(4);
        CreateText(6);
        ResetMap();
        yield return new WaitForSeconds(4);
        CreateText(7);
        yield return new WaitForSeconds(4);
        // Stuff's animator and mover are fetched once and reused; its Speak component is looked up
        // on each call instead.
        CharacterAnimator StuffCA = Stuff.GetComponent<CharacterAnimator>();
        Self_randommove StuffSR = Stuff.GetComponent<Self_randommove>();
        // Stuff walks slowly to y -150, glances left and right, then steps sideways to x 20 at
        // speed 2 and faces back.
        StuffCA.Animate_start(1, "back");
        StuffSR.speed = 0.5f;
        StuffSR.Move(new Vector3(5, -150, 0));
        yield return new WaitForSeconds(2);
        StuffCA.Animate_start(1, "left");
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "right");
        yield return new WaitForSeconds(1);
        StuffSR.speed = 2f;
        StuffSR.Move(new Vector3(20, -150, 0));
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "back");
        yield return new WaitForSeconds(0.5f);
        StuffCA.Animate_start(1, "BackIdle");
        yield return new WaitForSeconds(0.25f);
        // NewGameLines rows 12 to 17 are speech for the CSs speakers, while rows 0 to 11 are the
        // captions made by CreateText.
        CSs[0].Speaking(Sys.ReadString("NewGameLines", Lang, 12), 1, true, Canvas);
        yield return new WaitForSeconds(3);
        CSs[0].DestroySpeek();
        Stuff.GetComponent<Speak>().Speaking("...", 1, true, Canvas);
        yield return new WaitForSeconds(2);
        Stuff.GetComponent<Speak>().DestroySpeek();
        StuffCA.Animate_start(1, "left");
        StuffSR.Move(new Vector3(5, -150, 0));
        yield return new WaitForSeconds(0.5f);
        StuffCA.Animate_start(1, "back");
        fade = true;

        // The two-second wait lets the roughly one-second fade finish before Stuff is moved while
        // invisible.
        yield return new WaitForSeconds(2);
        // Stuff reappears 6 units below its next stop and walks up to it while show fades it in.
        Stuff.transform.position = new Vector3(5, -82, 0);
        StuffSR.Move(new Vector3(5, -76, 0));
        show = true;
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "BackIdle");
        CSs[0].DestroySpeek();
        Stuff.GetComponent<Speak>().Speaking("...", 1, true, Canvas);
        yield return new WaitForSeconds(2);
        Stuff.GetComponent<Speak>().DestroySpeek();
        StuffCA.Animate_start(1, "back");
        StuffSR.speed = 1f;
        // The second scene repeats the first pattern higher up, at y -23, with CSs[1] speaking row
        // 13.
        StuffSR.Move(new Vector3(5, -23, 0));
        yield return new WaitForSeconds(2);
        StuffCA.Animate_start(1, "left");
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "right");
        yield return new WaitForSeconds(1);
        StuffSR.speed = 2f;
        StuffSR.Move(new Vector3(20, -23, 0));
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "back");
        yield return new WaitForSeconds(0.5f);
        StuffCA.Animate_start(1, "BackIdle");
        yield return new WaitForSeconds(0.25f);
        CSs[1].Speaking(Sys.ReadString("NewGameLines", Lang, 13), 1, true, Canvas);
        yield return new WaitForSeconds(3);
        CSs[1].DestroySpeek();
        Stuff.GetComponent<Speak>().Speaking("...", 1, true, Canvas);
        yield return new WaitForSeconds(2);
        Stuff.GetComponent<Speak>().DestroySpeek();
        StuffCA.Animate_start(1, "left");
        StuffSR.Move(new Vector3(5, -23, 0));
        yield return new WaitForSeconds(0.5f);
        StuffCA.Animate_start(1, "back");
        fade = true;
        yield return new WaitForSeconds(1);
        // Each beat plays Explore0, waits a second in two halves, then plays a second sound, while
        // CSs[2] moves on through rows 14 to 17.
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        // Particals[3] starts with the first boss line and keeps running until the ending captions
        // stop it.
        Particals[3].SetActive(true);
        PlayAudio(Explore1);
        CSs[2].Speaking(Sys.ReadString("NewGameLines", Lang, 14), 1, true, Canvas);
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayAudio(Explore1);
        CSs[2].DestroySpeek();
        CSs[2].Speaking(Sys.ReadString("NewGameLines", Lang, 15), 1, true, Canvas);
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayAudio(Explore1);
        CSs[2].DestroySpeek();
        CSs[2].Speaking(Sys.ReadString("NewGameLines", Lang, 16), 1, true, Canvas);
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayAudio(Explore0);
        CSs[2].DestroySpeek();
        CSs[2].Speaking(Sys.ReadString("NewGameLines", Lang, 17), 1, true, Canvas);
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(1);
        CSs[2].DestroySpeek();
        Particals[1].SetActive(true);
        Particals[2].SetActive(true);
        // The boss comes from Boss[BossID] as picked in SelectSex and is spawned at Stuff's last
        // spot, fully transparent, so that showboss fades it in.
        boss = Instantiate(Boss[BossID], new Vector3(5, -23, 0), Quaternion.identity) as GameObject;
        boss.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        showboss = true;
        CharacterAnimator BossCA = boss.GetComponent<CharacterAnimator>();
        Self_randommove BossSR = boss.GetComponent<Self_randommove>();
        yield return new WaitForSeconds(1);
        BossCA.Animate_start(1, "surprise");
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayAudio(Explore0);
        BossCA.Animate_start(1, "front");
        BossSR.speed = 1f;
        BossSR.Move(new Vector3(5, -76, 0));
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        StuffCA.Animate_start(1, "front");
        // Stuff drops in 10 units above -23 and faces front while show fades it back in.
        Stuff.transform.position = new Vector3(5, -13, 0);
        StuffSR.Move(new Vector3(5, -23, 0));
        show = true;
        yield return new WaitForSeconds(1);
        PlayAudio(Explore1);
        StuffCA.Animate_start(1, "FrontIdle");
        BossCA.Animate_start(1, "FrontIdle");
        // fadeboss hides the boss over about a second; the boss then reappears at y -140 through
        // showboss and walks down.
        fadeboss = true;
        yield return new WaitForSeconds(1);
        PlayAudio(Explore0);
        StuffCA.Animate_start(1, "pose");
        yield return new WaitForSeconds(1);
        boss.transform.position = new Vector3(5, -140, 0);
        showboss = true;
        BossSR.Move(new Vector3(5, -150, 0));
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "front");
        StuffSR.Move(new Vector3(5, -76, 0));
        BossCA.Animate_start(1, "surprise");
        yield return new WaitForSeconds(1);
        BossCA.Animate_start(1, "front");
        // The boss leaves downward to y -268, and Stuff fades out a second later.
        BossSR.Move(new Vector3(5, -268, 0));
        yield return new WaitForSeconds(1);
        fade = true;

        // From here the cutscene goes back to captions, stopping each running particle system and
        // enabling Particals[4] and Particals[5].
        CreateText(8);
        Particals[0].GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds(4);
        Particals[4].SetActive(true);
        CreateText(9);
        Particals[1].GetComponent<ParticleSystem>().Stop();
        Particals[2].GetComponent<ParticleSystem>().Stop();
        Particals[3].GetComponent<ParticleSystem>().Stop();
        Particals[5].SetActive(true);
        yield return new WaitForSeconds(4);
        CreateText(10);
        // Stuff repeats the boss's exit path: it appears at -140, walks to -150, poses, then walks
        // off to -268.
        Stuff.transform.position = new Vector3(5, -140, 0);
        StuffSR.Move(new Vector3(5, -150, 0));
        show = true;
        StuffCA.Animate_start(1, "FrontIdle");
        yield return new WaitForSeconds(1);
        StuffCA.Animate_start(1, "pose");
        yield return new WaitForSeconds(2);
        StuffCA.Animate_start(1, "front");
        StuffSR.Move(new Vector3(5, -268, 0));
        yield return new WaitForSeconds(1);
        CreateText(11);
        yield return new WaitForSeconds(4);
        // Sets the exit bool on Image's animator; close follows four seconds later.
        Image.GetComponent<Animator>().SetBool("exit", true);
        yield return new WaitForSeconds(4);
        close();
    }

    void CreateText(int n)
    {
        // Any failure while building a caption is caught and logged with its row number, so Stage
        // keeps running even if a row is missing.
        try
        {
            int Game_Language = PlayerPrefs.GetInt("language");
            string Lines = Sys.ReadString("NewGameLines", Lang, n);
            GameObject g = Instantiate(Text, Vector3.zero, Quaternion.identity) as GameObject;
            g.transform.SetParent(Canvas.transform);
            g.GetComponent<Text>().text = Lines;
            // Language index 0 gets a font size of 20; other languages keep the prefab's size.
            if (Game_Language == 0)
                g.GetComponent<Text>().fontSize = 20;
        }
        catch
        {
            Debug.Log("New Game createText fail text number" + n);
        }
    }

    void SetMapMove()
    {
        // Corners are drawn only while NewPosition equals the map's current position; otherwise
        // the previous target is kept and only OldPosition is refreshed.
        OldPosition = map.transform.position;
        while (NewPosition == OldPosition)
        {
            switch (Random.Range(0, 4))
            {
                case 0: NewPosition = new Vector3(32, 32, 0); break;
                case 1: NewPosition = new Vector3(-32, 32, 0); break;
                case 2: NewPosition = new Vector3(32, -32, 0); break;
                case 3: NewPosition = new Vector3(-32, -32, 0); break;
            }
        }
        MapMove = true;
    }

    void ResetMap()
    {
        // Switches from corner panning to a return to the origin; the Mapreset branch of Update
        // does the move and the snap.
        MapMove = false;
        OldPosition = map.transform.position;
        NewPosition = Vector3.zero;
        Mapreset = true;
    }

    void close()
    {
        // This is the shared ending for Stage and Skip: it closes the system database, shows the
        // loading object, calls its Onload with "AF" and mutes the background music.
        Sys.CloseDB();
        Loading.SetActive(true);
        Loading.GetComponent<Loading>().Onload("AF");
        BGmusic.volume = 0;
    }

    public void SelectSex()
    {
        // An empty name returns before the user database is opened, so nothing is written.
        if (string.IsNullOrEmpty(inputfield.text))
            return;
        User.OpenDB();

        // SexFrame 0 is checked first; if neither frame is active, BOSS is not written and BossID
        // keeps its value.
        if (SexFrame[0].activeSelf == true)
        {
            User.WriteInt("user_data", "BOSS", 0, 0);
            BossID = 0;
        }
        else if (SexFrame[1].activeSelf == true)
        {
            User.WriteInt("user_data", "BOSS", 0, 1);
            BossID = 1;
        }
        User.WriteString("user_data", "PlayerName", 0, inputfield.text);
        // If the name did not persist, the method returns without advancing the page.
        if (!User.Exist("user_data", "PlayerName", 0))
        {
            User.CloseDB();
            return;
        }
        // Starting money is written only after the name is confirmed stored, and then the page
        // moves on to the pet choice.
        User.WriteInt("user_data", "money", 0, 0);
        Pages[0].SetActive(false);
        Pages[1].SetActive(true);
        User.CloseDB();
    }

    public void SelectPet()
    {
        // Stores PC.PetID, hides the pet page, sets the enter bool on the canvas animator and
        // starts Stage; Stage runs up to its first wait inside StartCoroutine, before CloseDB.
        User.OpenDB();
        User.WriteInt("user_data", "Pet", 0, PC.PetID);
        Pages[1].SetActive(false);
        Canvas.GetComponentInChildren<Animator>().SetBool("enter", true);
        StartCoroutine(Stage());
        User.CloseDB();
    }

    public void ResetAudio()
    {
        BGmusic.volume = PlayerPrefs.GetFloat("music");
    }

    public void ButtonClick()
    {
        Button.volume = PlayerPrefs.GetFloat("sfx");
        Button.Play();
    }

    public void PlayAudio(AudioSource AS)
    {
        // Each effect reads the saved sfx volume right before it plays.
        AS.volume = PlayerPrefs.GetFloat("sfx");
        AS.Play();
    }
    public void Skip()
    {
        // Stopping all coroutines ends Stage wherever it is; the fade and pan flags keep their
        // current values.
        StopAllCoroutines();
        close();
    }
}
