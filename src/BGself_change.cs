/*
 * Cycles the attached Image through Sprites every half second, starting over from the first after
 * the last, until Close stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BGself_change : MonoBehaviour {
    public List<Sprite> Sprites;
	// Use this for initialization
	void Start () {
        StartCoroutine(SpritesSwap());
	}

    IEnumerator SpritesSwap() {
        for (int i = 0; i < Sprites.Count;i++ )
        {
            gameObject.GetComponent<Image>().sprite = Sprites[i];
            yield return new WaitForSeconds(0.5f);
        }
        // Each pass starts a fresh coroutine instead of looping, so the cycle runs on
        // indefinitely.
        StartCoroutine(SpritesSwap());
    }

    public void Close(){
         StopAllCoroutines();
     }
}
