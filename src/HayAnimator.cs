/*
 * Runs a two-part animation around a craft slot: reset sends the horse and the CraftControl's
 * stuff object walking out to the right, and close brings them back. Both stop every running
 * coroutine first, so starting one sequence cancels the other partway through. The outgoing run
 * zeroes craft_rate, sets crafting, locks dragging and hands off to AdvantureControl.Reset after
 * two seconds. The return run unparents and restores the stuff, walks both back only if the horse
 * is away from home, then idles them and unlocks dragging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HayAnimator : MonoBehaviour
{
    /// <summary>
    /// horse_defult is the horse's home offset from this object, and the exit target adds
    /// horse_goout to it: with this object at the origin, home (2,0,0) and goout (10,0,0) send the
    /// horse to (12,0,0). Stuff_goout is an offset from LP's position instead.
    /// </summary>
    public Vector3 horse_defult, horse_goout, Stuff_goout;
    public GameObject horse;
    public AudioSource horse0, horse1;
    
    public void reset()
    {
        StopAllCoroutines();
        StartCoroutine(work());
    }

    public void close()
    {
        StopAllCoroutines();
        StartCoroutine(BacktoPlace());
    }

    IEnumerator work()
    {
        AF.MC.PlayAudio(horse0);
        GetComponent<CraftControl>().craft_rate = 0;
        GetComponent<CraftControl>().crafting = true;
        GameObject Stuff = GetComponent<CraftControl>().stuff;
        HorseAnimator HA = horse.GetComponent<HorseAnimator>();
        Self_randommove SR = horse.GetComponent<Self_randommove>();
        HA.Horse_act("right");
        Stuff.GetComponent<CharacterAnimator>().Animate_start(1, "right");
        // Dragging stays locked until BacktoPlace turns it back on.
        Stuff.GetComponent<StuffDrag>().Dragable = false;
        Stuff.GetComponent<Self_randommove>().speed = 1;
        Stuff.GetComponent<Self_randommove>().Move(GetComponent<CraftControl>().LP.transform.position + Stuff_goout);
        SR.speed = 1;
        SR.Move(transform.position + horse_defult + horse_goout);
        yield return new WaitForSeconds(2);
        GetComponent<AdvantureControl>().Reset();
        // Only the stuff's moves are cleared here; the horse keeps walking toward its exit target.
        Stuff.GetComponent<Self_randommove>().FalseAllMoves();
    }

    IEnumerator BacktoPlace()
    {
        GameObject Stuff = GetComponent<CraftControl>().stuff;
        Stuff.GetComponent<SpriteOutline>().enabled = false;
        Stuff.transform.parent = null;
        Stuff.GetComponent<CharacterAnimator>().RenewSpritesLayer("players", 1);
        Stuff.GetComponent<SpriteRenderer>().color = Color.white;
        // Snapping to the exit spot makes the return walk start where work sent the stuff, even if
        // close interrupted work early.
        Stuff.transform.position = Stuff_goout + GetComponent<CraftControl>().LP.transform.position;
        HorseAnimator HA = horse.GetComponent<HorseAnimator>();
        Self_randommove SR = horse.GetComponent<Self_randommove>();
        // Unity's Vector3 inequality ignores tiny float differences. A horse already at home skips
        // both one-second waits and goes straight to idle.
        if (horse.transform.position != transform.position + horse_defult)
        {
            HA.Horse_act("left");
            Stuff.GetComponent<Self_randommove>().speed = 1;
            Stuff.GetComponent<Self_randommove>().Move(GetComponent<CraftControl>().LP.transform.position);
            SR.speed = 1;
            SR.Move(transform.position + horse_defult);
            Stuff.GetComponent<CharacterAnimator>().Animate_start(1, "left");
            yield return new WaitForSeconds(1);
            AF.MC.PlayAudio(horse1);
            yield return new WaitForSeconds(1);
        }
        Stuff.GetComponent<Self_randommove>().FalseAllMoves();
        Stuff.GetComponent<StuffDrag>().Dragable = true;
        Stuff.GetComponent<CharacterAnimator>().Animate_start(1, "idle");
        SR.FalseAllMoves();
        HA.Horse_act("idle");
        Stuff.GetComponent<StuffDrag>().LocateStuff(Stuff.GetComponent<StuffDrag>().Onuse);
    }
}
