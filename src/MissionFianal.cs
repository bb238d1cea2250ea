/*
 * Animates a text label into view: Reset sets scale 5, alpha 0 (white minus full alpha) and a wide
 * outline, then Update shrinks it, fades it in and narrows the outline every frame until full
 * opacity snaps it to its final state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFianal : MonoBehaviour {
	private bool animating=false;
	public void Reset(){
		animating = false;
		GetComponent<RectTransform>().localScale = new Vector2(5, 5);
		GetComponent<Text> ().color = Color.white-new Color(0, 0, 0,1);
		GetComponent<Outline>().effectDistance=new Vector2(14,14);
		animating = true;

	}

	void Update () {
		if (!animating) {
			return;
		}
		GetComponent<RectTransform>().localScale = new Vector2(GetComponent<RectTransform>().localScale.x-4*Time.deltaTime,GetComponent<RectTransform>().localScale.y-4*Time.deltaTime);
		Text txt = GetComponent<Text> ();
		txt.color = txt.color+new Color (0, 0, 0, 1)*Time.deltaTime;
		Outline otl = GetComponent<Outline> ();
		otl.effectDistance = otl.effectDistance - new Vector2 (12,12)*Time.deltaTime;
		// Alpha rises at 1 per second, so the effect lasts about one second, and scale 5 minus 4
		// per second ends near 1 when the snap sets it exactly.
		if (GetComponent<Text> ().color.a >= 1) {
			GetComponent<RectTransform>().localScale = new Vector2(1,1);
			GetComponent<Text> ().color = Color.white;
			GetComponent<Outline>().effectDistance=new Vector2(2,2);
			animating = false;
		}
	}
}
