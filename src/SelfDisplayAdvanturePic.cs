/*
 * Shows an adventure picture. If AF.User.Advanture has an entry at AdvCode*4, a random background
 * from BGs pans back and forth; otherwise the Lock sprite is shown centred and still.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelfDisplayAdvanturePic : MonoBehaviour {
    public Image MyImage;
    public List<Sprite> BGs;

    private bool act;
    private bool right;
    private float t;

    public int AdvCode;
    public Sprite Lock;

    void OnEnable() {
        if (AF.User.Advanture[(AdvCode* 4)] != null) {
            MyImage.sprite = BGs[Random.Range(0, BGs.Count)];
            act = true;
            right = true;
            t = 0;
        } else {
            MyImage.sprite = Lock;
            MyImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// t bounces between 0 and 1. It moves 0.05 per second within 0.2 of either end and 0.1 per
    /// second in the middle, so one sweep takes 4 + 6 + 4 = 14 seconds. The image's x follows t
    /// from 96 to -94.
    /// </summary>
    void Update() {
        
        if (act) {
            if (right) {
                if (t >= 0.8f || t <= 0.2f) {
                    t += 0.05f * Time.deltaTime;
                } else {
                    t += 0.1f * Time.deltaTime;
                }
                if (t >= 1) {
                    t = 1;
                    right = false;
                }

            } else {
                if (t <= 0.2f || t >= 0.8f) {
                    t -= 0.05f * Time.deltaTime;
                } else {
                    t -= 0.1f * Time.deltaTime;
                }
                if (t <= 0) {
                    t = 0;
                    right = true;
                }

            }

            MyImage.GetComponent<RectTransform>().localPosition = Vector3.Lerp(new Vector3(96, -8, 0), new Vector3(-94, -8, 0), t);


        }
        
    }
}
