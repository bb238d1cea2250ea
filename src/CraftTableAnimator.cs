/*
 * Plays a looping crafting animation at a table for the worker held in CraftControl.stuff. reset
 * starts the work coroutine, which steps through the gear's materials with timed grabs, saw
 * strokes, particles and sounds, then restarts itself. close stops all coroutines on this
 * component and returns the worker to idle. It ignores any exception, such as a missing
 * CraftControl, stuff or CharacterAnimator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CraftTableAnimator : MonoBehaviour
{
    public GameObject Saw;
    public Sprite Saw_prefab;
    public GameObject Wood;
    public GameObject Box;
    public GameObject Bottle;
    public Sprite Bottle_prefab;
    public AudioSource ASWood, ASGrab, ASBuble;
    public void reset()
    {
        // Each call starts another work loop, and only close stops them.
        StartCoroutine(work());
    }
	
	public void close()
    {
        StopAllCoroutines();
        try
        {
            CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
            CA.Animate_start(1, "idle");
        }
        catch
        {

        }

    }

    /// <summary>
    /// For each of up to three materials in gear columns 17, 19 and 21, the worker grabs it, saws
    /// three times, then takes a bottle. Empty entries are skipped.
    /// </summary>
    IEnumerator work()
    {
        // The worker and GearID are read at the start of each pass, so a changed GearID takes
        // effect on the next loop.
        CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
        int gearID = GetComponent<CraftControl>().GearID;
        for (int i = 0; i < 3; i++)
        {
            // Each filled material entry takes about 10 seconds: 3.5 to grab, 1 to turn, 3 for the
            // saw strokes and 2.5 for the bottle. With all three filled, one pass lasts about 30
            // seconds.
            if (!string.IsNullOrEmpty(AF.Sys.Gear[gearID][17 + i * 2]))
            {
                CA.Animate_start(1, "front");
                yield return new WaitForSeconds(1);
                
                //get material
                Box.GetComponent<Self_resize>().enabled = true;
                AF.MC.PlayAudio(ASGrab);
                yield return new WaitForSeconds(1);
                CA.ItemGrabWave(1, true, true, false, AF.item.GearList[int.Parse(AF.Sys.Gear[gearID][17 + i * 2])]);
                yield return new WaitForSeconds(0.5f);
                Instantiate(AF.item.Partical_Shop[1], CA.LeftleftHandWeapon.transform.GetComponentInChildren<SpriteRenderer>().transform.position, Quaternion.identity);
                yield return new WaitForSeconds(1);

                //use material in saw
                CA.Animate_start(1, "left");
                yield return new WaitForSeconds(1);
                // The table's saw is hidden while the worker waves Saw_prefab, and it is shown
                // again after the three strokes.
                Saw.SetActive(false);
                for (int j = 0; j < 3; j++)
                {
                    AF.MC.PlayAudio(ASWood);
                    CA.ItemGrabWave(0.5f, true, true, true, Saw_prefab);
                    Instantiate(AF.item.Partical_Shop[6], Wood.transform.position, Quaternion.identity);
                    yield return new WaitForSeconds(1);
                }
                Saw.SetActive(true);

                //get bottle
                CA.Animate_start(1, "right");
                Bottle.GetComponent<Self_resize>().enabled = true;
                yield return new WaitForSeconds(1);
                // The outline on the held item is turned off before the bottle grab, and the
                // bubble particle is spawned at the left-hand item.
                CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
                CA.ItemGrabWave(1, true, false, false, Bottle_prefab) ;
                AF.MC.PlayAudio(ASBuble);
                Instantiate(AF.item.Partical_Shop[5], CA.LeftHandWeapon.transform.GetComponentInChildren<SpriteRenderer>().transform.position, Quaternion.identity);
                yield return new WaitForSeconds(1.5f);
            }

        }
        // The routine restarts itself, a frame later, to loop until close stops all coroutines.
        yield return null;
        StartCoroutine(work());
    }
}
