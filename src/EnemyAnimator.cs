/*
 * Drives an enemy's sprite animations as coroutines, drawing on a SpriteRenderer for ordinary
 * enemies or on a UI Image for BigBoss ones. Animate_start is the single entry point: it stops
 * whatever is running, undoes an unfinished attack lunge, and then starts the coroutine chosen by
 * name. Start begins the idle loop, which waits a random time, plays one of three random routines
 * and then restarts itself. The attack, skill and battle routines run once and leave their last
 * frame on screen. Ordinary enemies also switch on and colour an outline during attacks and
 * skills. The idle routines read indices up to 2 in the front, left and right lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyAnimator : MonoBehaviour
{

    public StuffClass MySC;
    /// <summary>
    /// Key used to read this enemy's magic value, which sets the colour of the skill outline.
    /// </summary>
    public int EnemyID;
    public List<Sprite> Sprite_front;
    public List<Sprite> Sprite_left;
    public List<Sprite> Sprite_right;
    public List<Sprite> Sprite_back;
    public List<Sprite> Sprite_skills;

    /// <summary>
    /// SR and SO are used only when BigBoss is false, and SI only when it is true.
    /// </summary>
    public SpriteRenderer SR;
    public Image SI;
    public SpriteOutline SO;

    /// <summary>
    /// Base step time for idle. The turn and pause steps also multiply it by speed, while the
    /// sweeping routine uses it alone.
    /// </summary>
    public float RegulatSpeed;

    /// <summary>
    /// Holds the iterator that Animate_start launches. Idle restarts itself as new coroutines that
    /// are never stored here, so stopping goes through StopAllCoroutines.
    /// </summary>
    private IEnumerator coroutine;

    // The attack's lunge left is still to be undone.
    private bool lunged;

    /// <summary>
    /// Switches every routine from SR to SI and leaves the outline untouched.
    /// </summary>
    public bool BigBoss;

    /// <summary>
    /// When set, idle shows a single front frame and ends instead of looping.
    /// </summary>
    public bool Mimico;

    /// <summary>
    /// Time scale written by each Animate_start call. Attack and skill steps wait speed times their
    /// own factor, so speed 0.5 halves the 1 s wind-up.
    /// </summary>
    public float speed = 1f;
    public bool SpecialSkill; // 假如有特殊技能序列帧，会播放技能序列帧

    // Use this for initialization
    void Start()
    {
        Animate_start(1f, "idle");
    }

    /// <summary>
    /// The speed argument is stored in the field before the new coroutine starts, so the routine
    /// reads the new value.
    /// </summary>
    public void Animate_start(float speed, string Animation)
    {
        this.speed = speed;
        // Stopping first keeps two coroutines from writing the sprite at once. It also moves the
        // enemy back if an attack was cut off mid-lunge.
        CloseCurrentCoroutine();

        switch (Animation)
        {
            case "idle":
                coroutine = AniIE_Idle();
                break;
            case "attack":
                coroutine = AniIE_attack();
                break;
            case "skill_start":
                coroutine = AniIE_skill_start();
                break;
            case "skill_end":
                coroutine = AniIE_skill_end();
                break;
            case "battle":
                coroutine = AniIE_battle();
                break;
        }

        StartCoroutine(coroutine);
    }

    IEnumerator AniIE_Idle()
    {
        if (Mimico)
        {
            // This branch never reaches the restart at the end of the method, so a Mimico stays on
            // this frame.
            SR.sprite = Sprite_front[0];
        }
        else
        {
            if (BigBoss)
            {
                SI.color = Color.black;
                SI.sprite = Sprite_front[1];
                // Random.Range with int arguments excludes the maximum, so wait is 2, 3 or 4. With
                // speed 1 and RegulatSpeed 0.25, a wait of 3 gives a 0.75 s pause.
                float wait = UnityEngine.Random.Range(2, 5);
                yield return new WaitForSeconds(speed * RegulatSpeed * wait);
                // idleID is 0, 1 or 2, choosing a turn-around, a blink or a left-to-right sweep
                // routine.
                int idleID = UnityEngine.Random.Range(0, 3);
                switch (idleID)
                {
                    //正常
                    case 0:
                        {
                            // Plays one to four full turns through front, left, back and right.
                            // Each facing is held speed × RegulatSpeed × 4 seconds, which is 1 s
                            // at speed 1 and RegulatSpeed 0.25.
                            int turnCount = UnityEngine.Random.Range(1, 5);
                            int delay = 4;
                            for (int i = 0; i < turnCount; i++)
                            {
                                SI.sprite = Sprite_front[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SI.sprite = Sprite_left[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SI.sprite = Sprite_back[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SI.sprite = Sprite_right[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                            }
                        }
                        break;

                    // 眨眼
                    case 1:
                        {
                            // Plays three or four blinks between front frames 2 and 0. These waits
                            // are a fixed 2 s and ignore both speed and RegulatSpeed.
                            int blinkCount = UnityEngine.Random.Range(3, 5);
                            for (int i = 0; i < blinkCount; i++)
                            {
                                SI.sprite = Sprite_front[2];
                                yield return new WaitForSeconds(2);
                                SI.sprite = Sprite_front[0];
                                yield return new WaitForSeconds(2);
                            }
                        }
                        break;
                    // 婴儿
                    case 2:
                        {
                            // Plays three or four sweeps through left 0–2, right 2–0, then front 2
                            // and 0. Each frame is held RegulatSpeed seconds, whatever speed is.
                            int i = UnityEngine.Random.Range(3, 5);
                            for (int n = 0; n < i; n++)
                            {
                                SI.sprite = Sprite_left[0];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_left[1];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_left[2];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_right[2];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_right[1];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_right[0];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SI.sprite = Sprite_front[2];
                                yield return new WaitForSeconds(RegulatSpeed);
                                SI.sprite = Sprite_front[0];
                                yield return new WaitForSeconds(RegulatSpeed);
                            }
                        }
                        break;
                }
            }
            else
            {
                // Runs the same sequence as the BigBoss branch, but writes to SR.
                SR.sprite = Sprite_front[1];
                float wait = UnityEngine.Random.Range(2, 5);
                yield return new WaitForSeconds(speed * RegulatSpeed * wait);
                int idleID = UnityEngine.Random.Range(0, 3);
                switch (idleID)
                {
                    //正常
                    case 0:
                        {
                            int turnCount = UnityEngine.Random.Range(1, 5);
                            int delay = 4;
                            for (int i = 0; i < turnCount; i++)
                            {
                                SR.sprite = Sprite_front[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SR.sprite = Sprite_left[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SR.sprite = Sprite_back[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                                SR.sprite = Sprite_right[1];
                                yield return new WaitForSeconds(speed * RegulatSpeed * delay);
                            }
                        }
                        break;

                    // 眨眼
                    case 1:
                        {
                            int blinkCount = UnityEngine.Random.Range(3, 5);
                            for (int i = 0; i < blinkCount; i++)
                            {
                                SR.sprite = Sprite_front[2];
                                yield return new WaitForSeconds(2);
                                SR.sprite = Sprite_front[0];
                                yield return new WaitForSeconds(2);
                            }
                        }
                        break;
                    // 婴儿
                    case 2:
                        {
                            int i = UnityEngine.Random.Range(3, 5);
                            for (int n = 0; n < i; n++)
                            {
                                SR.sprite = Sprite_left[0];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_left[1];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_left[2];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_right[2];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_right[1];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_right[0];
                                yield return new WaitForSeconds(RegulatSpeed);

                                SR.sprite = Sprite_front[2];
                                yield return new WaitForSeconds(RegulatSpeed);
                                SR.sprite = Sprite_front[0];
                                yield return new WaitForSeconds(RegulatSpeed);
                            }
                        }
                        break;
                }
            }
            // Restarting as a fresh coroutine keeps idle looping until the next Animate_start
            // stops all coroutines.
            StartCoroutine(AniIE_Idle());
        }
    }

    /// <summary>
    /// Lunges 2 units left and returns. If another animation starts during the half-second hold,
    /// CloseCurrentCoroutine moves the enemy back instead.
    /// </summary>
    IEnumerator AniIE_attack()
    {
        if (BigBoss)
        {
            SI.sprite = Sprite_left[1];
            // The wind-up frame is held speed seconds before the lunge.
            yield return new WaitForSeconds(speed * 1f);
            SI.sprite = Sprite_left[0];
            transform.position += new Vector3(-2, 0, 0);
            // Set straight after the move, so a stop during the hold below lets
            // CloseCurrentCoroutine step the enemy back.
            lunged = true;
            yield return new WaitForSeconds(speed * .5f);
            SI.sprite = Sprite_left[1];
            transform.position += new Vector3(2, 0, 0);
            // Cleared together with the return step, so the position is never restored twice.
            lunged = false;
        }
        else
        {
            SR.sprite = Sprite_left[1];
            yield return new WaitForSeconds(speed * 1f);
            SR.sprite = Sprite_left[0];
            transform.position += new Vector3(-2, 0, 0);
            lunged = true;

            // Only ordinary enemies show a red outline while lunged, and it is switched off again
            // on the return.
            SO.enabled = true;
            SO.color = Color.red;
            yield return new WaitForSeconds(speed * .5f);
            SR.sprite = Sprite_left[1];
            transform.position += new Vector3(2, 0, 0);
            lunged = false;
            SO.enabled = false;
        }
    }

    IEnumerator AniIE_skill_start()
    {
        // With SpecialSkill, each frame of Sprite_skills is shown for speed seconds in order and
        // the last one stays on screen. An empty list shows nothing and the routine ends at once.
        if (SpecialSkill)
        {
            for (int i = 0; i < Sprite_skills.Count; i++)
            {
                if (BigBoss)
                {
                    SI.sprite = Sprite_skills[i];
                }
                else
                {
                    SR.sprite = Sprite_skills[i];
                }

                yield return new WaitForSeconds(speed * 1f);
            }
        }
        else
        {
            if (BigBoss)
            {
                SI.sprite = Sprite_left[1];
                yield return new WaitForSeconds(speed * 1f);
                SI.sprite = Sprite_left[2];
            }
            else
            {
                SR.sprite = Sprite_left[1];
                yield return new WaitForSeconds(speed * 1f);
                SR.sprite = Sprite_left[2];
                SO.enabled = true;
                // The outline colour comes from the enemy's magic value. 0 gives white, and any
                // other value n picks MagicColor[n - 1] with each component divided by 255, so
                // magic 3 reads entry 2.
                int magic = AF.Sys.ReadInt("enemy", "magic", EnemyID);
                if (magic == 0)
                {
                    SO.color = Color.white;
                }
                else
                {
                    SO.color = AF.MagicColor[magic - 1] / 255f;
                }
            }
        }
    }

    /// <summary>
    /// Returns to the neutral left frame and, for ordinary enemies, hides the outline that skill
    /// start switched on. The final wait has no step after it.
    /// </summary>
    IEnumerator AniIE_skill_end()
    {
        if (BigBoss)
        {
            SI.sprite = Sprite_left[1];
        }
        else
        {
            SR.sprite = Sprite_left[1];
            SO.enabled = false;
        }
        yield return new WaitForSeconds(speed * 1f);
    }

    IEnumerator AniIE_battle()
    {
        // Plays the sound through this object's AudioSource, shows the neutral left-facing frame
        // and ends at once.
        AF.MC.PlayAudioAdvanture(GetComponent<AudioSource>());
        if (BigBoss)
        {
            SI.sprite = Sprite_left[1];
        }
        else
        {
            SR.sprite = Sprite_left[1];
        }

        yield break;
    }

    /// <summary>
    /// StopAllCoroutines also halts the self-restarted idle coroutines. The undo adds back the 2
    /// units that AniIE_attack moved left.
    /// </summary>
    private void CloseCurrentCoroutine()
    {
        StopAllCoroutines();
        if (lunged)
        {
            transform.position += new Vector3(2, 0, 0);
            lunged = false;
        }
    }
}
