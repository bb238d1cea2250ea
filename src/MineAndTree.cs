/*
 * Each act call moves the SpriteRenderer to the next entry in Sprites, so the first call shows
 * index 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MineAndTree : MonoBehaviour {
    public List<Sprite> Sprites;
    int spriteIndex = 0;
    public void act() {
        spriteIndex++;
        GetComponent<SpriteRenderer>().sprite = Sprites[spriteIndex];
    }
}
