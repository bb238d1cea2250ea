/*
 * Plays a chest opening: act shows sprite 0, then Open plays a sound and steps through sprites 1,
 * 2 and 3 half a second apart, ending on the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chest_Adv : MonoBehaviour {
    public List<Sprite>Sprites;

    public void act() {
        GetComponent<SpriteRenderer>().sprite = Sprites[0];
        StartCoroutine(Open());
    }

    IEnumerator Open() {
        AF.MC.PlayAudioAdvanture(GetComponent<AudioSource>());
        GetComponent<SpriteRenderer>().sprite = Sprites[1];
        yield return new WaitForSeconds(0.5f);
        GetComponent<SpriteRenderer>().sprite = Sprites[2];
        yield return new WaitForSeconds(0.5f);
        GetComponent<SpriteRenderer>().sprite = Sprites[3];
    }

}
