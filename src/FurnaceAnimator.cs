/*
 * Loops a smelting animation on the character from CraftControl.stuff for the gear in
 * CraftControl.GearID. reset starts work, which turns on a particle object and restarts itself
 * after each pass. For each material ID set in the gear's row, a pass plays a fetch, heat and
 * put-out sequence with sounds and particle bursts. close turns the particle object off, stops all
 * coroutines and returns the character to idle.
 */
using UnityEngine;
using System.Collections;

public class FurnaceAnimator : MonoBehaviour {

    public GameObject LeftObject;
    public GameObject RightObject;
    public GameObject Partical;

    public AudioSource ASgrab;
    public AudioSource ASheavy;
    public AudioSource ASfire;

    public void reset()
    {

        // Each call starts another work loop alongside any that are running; close stops them all.
        StartCoroutine(work());
    }

    public void close() // EXIT
    {
        Partical.SetActive(false);

        StopAllCoroutines();
        // The particle and coroutines are already stopped, so an exception from a missing
        // CraftControl or stuff is ignored without leaving the loop running.
        try
        {
            CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
            CA.Animate_start(1f, "idle");
        }
        catch
        {

        }
    }
    IEnumerator work()
    {
        Partical.SetActive(true);
        CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
        {
            int gearID = GetComponent<CraftControl>().GearID;
            // Each material step waits 10 seconds in total, so three set fields make a 30 second
            // pass.
            for (int i = 0; i < 3; i++)
            {
                // Fields 17, 19 and 21 hold material IDs; an empty field skips that step.
                if (!string.IsNullOrEmpty(AF.Sys.Gear[gearID][17+i*2]))
                {
                    // Back and get material
                    CA.Animate_start(1f, "back");
                    yield return new WaitForSeconds(1.0f);
                    CA.Animate_start(1f, "left");
                    yield return new WaitForSeconds(2.0f);
                    // Self_resize is switched on here and at the put-out step but is never
                    // switched off in this class.
                    LeftObject.GetComponent<Self_resize>().enabled = true;
                    AF.MC.PlayAudio(ASgrab);
                    CA.ItemGrabWave(1f, true, true, false, AF.item.GearList[int.Parse(AF.Sys.Gear[gearID][17 + i * 2])]);
                    yield return new WaitForSeconds(0.5f);
                    Instantiate(AF.item.Partical_Shop[1], CA.LeftleftHandWeapon.transform.GetComponentInChildren<SpriteRenderer>().transform.position, Quaternion.identity);
                    yield return new WaitForSeconds(1.0f);
                    // Back and hammer
                    CA.Animate_start(1.0f, "back");
                    AF.MC.PlayAudio(ASfire);
                    yield return new WaitForSeconds(2.0f);
                    CA.Animate_start(1f, "right");
                    yield return new WaitForSeconds(1f);
                    CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                    CA.ItemGrabWave(1f, true, false, false, AF.item.GearList[gearID]);
                    yield return new WaitForSeconds(0.5f);
                    Instantiate(AF.item.Partical_Shop[1], CA.LeftHandWeapon.transform.GetComponentInChildren<SpriteRenderer>().transform.position, Quaternion.identity);
                    yield return new WaitForSeconds(1.0f);
                    AF.MC.PlayAudio(ASheavy);
                    // Put out
                    RightObject.GetComponent<Self_resize>().enabled = true;
                    yield return new WaitForSeconds(1.0f);
                }
            }

        }

        // The loop restarts itself a frame later, so it waits even when no material field is set.
        yield return null;
        StartCoroutine(work());
    }
}
