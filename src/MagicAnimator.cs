/*
 * Plays a looping magic-crafting show. reset starts work, which animates the stuff character and
 * moves the crystal and a gear sprite through timed swings. It then circles the crystal at rising
 * speed while the gear outline flashes random colors, hides the gear and restarts itself. The loop
 * runs until close stops every coroutine and returns the particles, gear, crystal and the
 * character's weapon color to rest. One pass lasts about 25 seconds of waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagicAnimator : MonoBehaviour
{
    public GameObject Partical0, Partical1, Crystal;
    /// <summary>
    /// RotateCenter is the pivot: the crystal and gear swing 16 units left and right of it along x.
    /// MagicDefult is the crystal's resting spot.
    /// </summary>
    public Transform RotateCenter, MagicDefult;
    public GameObject Gear;
    public AudioSource ASdrak,ASice,ASLongDark,ASFire;

    public void reset()
    {
        StartCoroutine(work());
    }

    public void close()
    {
        StopAllCoroutines();
        Partical0.SetActive(false);
        Partical1.SetActive(false);
        Gear.SetActive(false);
        Crystal.GetComponent<Self_randommove>().FalseAllMoves();
        Crystal.transform.position = MagicDefult.position;
        // The resets above run before this block, so an exception from a missing stuff, animator
        // or weapon renderer is swallowed without undoing them.
        try
        {
            CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
            CA.LeftHandWeapon.GetComponentInChildren<SpriteRenderer>().color = Color.white;
            CA.Animate_start(1, "idle");
        }
        catch { }
        
    }

    IEnumerator work()
    {
        // Hidden again here so the first pass starts from the same state that later passes end in.
        Gear.SetActive(false);
        Partical0.SetActive(false);
        Partical1.SetActive(false);
        Self_randommove SR = Crystal.GetComponent<Self_randommove>();
        CharacterAnimator CA = GetComponent<CraftControl>().stuff.GetComponent<CharacterAnimator>();
        CA.Animate_start(1, "front");
        yield return new WaitForSeconds(1);
        SR.speed = 0.2f;
        SR.Move(RotateCenter.position);
        CA.Animate_start(2, "front");
		AF.MC.PlayAudio(ASdrak);
        yield return new WaitForSeconds(4);
        CA.Animate_start(0.8f,"front");    
        SR.speed = 1;
        SR.Move(RotateCenter.position - new Vector3(16, 0, 0));
        yield return new WaitForSeconds(1);
		AF.MC.PlayAudio(ASFire);
        Partical0.SetActive(true);
        SR.speed = 1;
        SR.Move(RotateCenter.position + new Vector3(16, 0, 0));
        yield return new WaitForSeconds(1);
		AF.MC.PlayAudio(ASFire);
        Partical1.SetActive(true);
        yield return new WaitForSeconds(2);
        Gear.SetActive(true);
		AF.MC.PlayAudio(ASice);
        // Temp[GearID][0] is parsed as the GearList index, so "3" shows GearList[3]. A non-numeric
        // string makes int.Parse throw, which ends the loop.
        Gear.GetComponent<SpriteRenderer>().sprite = AF.item.GearList[int.Parse(AF.User.Temp[GetComponent<CraftControl>().GearID][0])];
        Gear.GetComponent<SpriteOutline>().enabled = false;
        Self_randommove SRR = Gear.GetComponent<Self_randommove>();
        // Cleared before the teleport so no move left over from a previous pass pulls the gear
        // away.
        SRR.FalseAllMoves();
        Gear.transform.position = RotateCenter.position - new Vector3(16, 0, 0);
        Instantiate(AF.item.Partical_Shop[1], Gear.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2);
        // Crystal and gear trade sides twice, two seconds per swap, before the crystal starts
        // circling.
        SR.speed = 1;
        SR.Move(RotateCenter.position - new Vector3(16, 0, 0));
        SRR.speed = 1;
        SRR.Move(RotateCenter.position + new Vector3(16, 0, 0));
        yield return new WaitForSeconds(2);
        SR.speed = 1;
        SR.Move(RotateCenter.position + new Vector3(16, 0, 0));
        SRR.speed = 1;
        SRR.Move(RotateCenter.position - new Vector3(16, 0, 0));
        yield return new WaitForSeconds(2);
        // The spin rate doubles each phase, from -65 to -130 to -260 degrees per second, while the
        // flash interval drops from one second to half a second.
        SR.degreesPerSecond = -65;
        SR.MoveCircle();
        SRR.speed = 1;
        SRR.Move(RotateCenter.position);       
        yield return new WaitForSeconds(1);
        AF.MC.PlayAudio(ASLongDark);
        Gear.GetComponent<SpriteOutline>().enabled = true;
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(1);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(1);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(1);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        CA.Animate_start(0.5f, "front"); 		
        SR.degreesPerSecond = -130;
        SR.MoveCircle();
		
		AF.MC.PlayAudio(ASLongDark);
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        CA.Animate_start(0.25f, "front");
        SR.degreesPerSecond = -260;
        SR.MoveCircle();
		
		AF.MC.PlayAudio(ASLongDark);
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();
        yield return new WaitForSeconds(0.5f);
        Gear.GetComponent<SpriteOutline>().color = RandomColor();

        Instantiate(AF.item.Partical_Shop[1], Gear.transform.position, Quaternion.identity);        
        Gear.SetActive(false);
        SR.speed = 1;
        SR.Move(MagicDefult.position);
        CA.Animate_start(1, "front");
        Partical0.SetActive(false);
        Partical1.SetActive(false);
        yield return new WaitForSeconds(2);

        // Starting a fresh coroutine repeats the whole pass while this one finishes, so no nesting
        // builds up across loops.
        StartCoroutine(work());
    }

    /// <summary>
    /// Random.Range with int bounds excludes 6, so one of MagicColor[0..5] is picked. Dividing by
    /// 255 turns 0–255 components, alpha included, into Color's 0–1 range: 255,128,0,255 becomes
    /// 1,0.502,0,1.
    /// </summary>
    Color RandomColor()
    {
        Color temp = new Color();
        int rnd = 0;
        rnd = Random.Range(0, 6);
        temp = AF.MagicColor[rnd] / 255.0f;
        return temp;
    }

}
