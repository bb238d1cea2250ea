/*
 * Loops a forging animation on the character from CraftControl.stuff while pulsing the alpha of a
 * heat sprite. reset starts the work coroutine, which starts the pulse, hammers three times, and
 * shows the finished gear tinted red. work then starts itself again. Update moves heatvalue
 * between 0 and 1 through the cold and overheat flags. close stops every coroutine, leaves the
 * heat sprite opaque and still, and returns the character to idle.
 */
using UnityEngine;
using System.Collections;

public class ForgeAnimator : MonoBehaviour {
    public Vector3 Partical0;
    public Vector3 Partical1;

    public GameObject heat;
    public Sprite harmer;
    public GameObject CraftGear;

    bool cold;
    bool overheat;
    float heatvalue;

    public AudioSource Forge;
    public AudioSource Smoke;

    /// <summary>
    /// Each call starts another work coroutine; only close stops them.
    /// </summary>
    public void reset()
    {
        StartCoroutine(work());
    }

    void Update()
    {
        // At 0.3 per second, a full swing from 1 to 0 or back takes about 3.3 seconds; with both
        // flags false the value holds still.
        if (cold == true)//cold
        {
            heatvalue -= 0.3f * Time.deltaTime;
            if (heatvalue <= 0)
            {
                heatvalue = 0;
                cold = false;
                overheat = true;
            }
        }
        else if (overheat == true)//overheat
        {
            heatvalue += 0.3f * Time.deltaTime;
            if (heatvalue >= 1)
            {
                cold = true;
                overheat = false;
                heatvalue = 1;
            }
        }

        heat.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, heatvalue);
    }

    public void close()
    {
        cold = false;
        overheat = false;
        heatvalue = 1;
        StopAllCoroutines();
        CraftGear.SetActive(false);
        // Any exception here is swallowed, so close still finishes when CraftControl or its stuff
        // is absent.
        try
        {
            CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
            CA.LeftHandWeapon.GetComponentInChildren<SpriteRenderer>().color = Color.white;
            CA.LeftleftHandWeapon.GetComponentInChildren<SpriteRenderer>().sortingOrder = CA.GetComponent<SpriteRenderer>().sortingOrder;
            CA.Animate_start(1.0f, "idle");

        }
        catch
        {

        }
    }

    IEnumerator work()
    {
        heatvalue = 1;
        cold = true;

        CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();

        int gearID = GetComponent<CraftControl>().GearID;
        CraftGear.GetComponent<SpriteRenderer>().sprite = AF.item.GearList[gearID];
        CraftGear.SetActive(false);
        CA.Animate_start(1.0f, "front");

        yield return new WaitForSeconds(1.0f);

        CA.Animate_start(1.0f, "left");
        CraftGear.SetActive(true);
        CA.LeftleftHandWeapon.GetComponentInChildren<SpriteRenderer>().sortingOrder = 5;

        // Three strikes of 2 seconds each, within a 12 second cycle before work restarts.
        for (int i=0;i<3;i++)
        {
            CA.ItemGrabWave(1f, true, true, true, harmer);
            yield return new WaitForSeconds(1.0f);
            AF.MC.PlayAudio(Forge);
            Instantiate(AF.item.Partical_Shop[3], Partical0 + transform.position, Quaternion.identity);
            yield return new WaitForSeconds(1.0f);
        }


        CA.LeftleftHandWeapon.GetComponentInChildren<SpriteRenderer>().sortingOrder = CA.GetComponent<SpriteRenderer>().sortingOrder; // reset sorting order.
        CraftGear.SetActive(false);

        CA.Animate_start(1f, "front");
        yield return new WaitForSeconds(2f);
        CA.Animate_start(1f, "right");
        yield return new WaitForSeconds(1f);
        CA.LeftHandWeapon.GetComponentInChildren<SpriteOutline>().enabled = false;
        CA.ItemGrabWave(1f, true, false, true, AF.item.GearList[gearID]);
        // The red tint stays until close sets the colour back to white.
        CA.LeftHandWeapon.GetComponentInChildren<SpriteRenderer>().color = Color.red;
        yield return new WaitForSeconds(1f);
        Instantiate(AF.item.Partical_Shop[4], Partical1 + transform.position, Quaternion.identity);
        AF.MC.PlayAudio(Smoke);
        yield return new WaitForSeconds(1f);

        // The new run sets heatvalue to 1 and cold to true again, so the heat pulse restarts with
        // every cycle.
        StartCoroutine(work());
    }

}
