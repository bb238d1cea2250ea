using UnityEngine;
using System.Collections.Generic;

public class MineAndTree : MonoBehaviour {
    public List<Sprite> Sprites;
    int i = 0;
    /// <summary>
    /// Each call shows the next sprite; index 0 is never shown by act, and calling past the last
    /// sprite throws.
    /// </summary>
    public void act() {
        i++;
        GetComponent<SpriteRenderer>().sprite = Sprites[i];
    }
}
