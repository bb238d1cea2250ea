/*
 * Makes a background light pulse and flicker. Its scale swings between 90% and 100% of the start
 * scale, while its alpha drifts toward a new random target within 0.1 of the starting alpha.
 */
using UnityEngine;

public class BG_light : MonoBehaviour {
	Vector3 OriginalScale;

	float lerp = 0;
	Vector3 OldScale;
	Vector3 NewScale;
	bool act=false;

	bool colorAct=false;
	float OriginA;
	float targetAlpha;
	SpriteRenderer SR;

	bool Upsize=false;

	void Start(){
		OriginalScale = transform.localScale;
		SR=GetComponent<SpriteRenderer> ();
		OriginA = SR.color.a;
		targetAlpha = OriginA;

		lerp = 0;
		act = false;
		colorAct = false;

		NewScale = OriginalScale;
		Upsize = false;

		ResetSize ();
		ResetColor ();
	}

	void ResetSize(){
		OldScale = NewScale;

		if (!Upsize) {
			NewScale = OriginalScale * 0.9f;
			Upsize = true;
		} else {
			NewScale = OriginalScale * 1f;
			Upsize = false;
		}
		act = true;
	}

	void ResetColor(){
		targetAlpha = OriginA+Random.Range (-0.1f, 0.1f);
		colorAct = true;
	}

	void Update(){
		if (act) {
			// lerp grows by 4 per second, so each swing lasts 0.25 seconds, after which ResetSize
			// reverses the direction.
			lerp += 4f * Time.deltaTime;
			transform.localScale = Vector3.Lerp (OldScale, NewScale, lerp);
			if (lerp >= 1) {
				act = false;
				lerp = 0;
				ResetSize ();
			}
		}
		if (colorAct) {
			if (targetAlpha > SR.color.a) {
				// Alpha moves 0.01 per second, so a change of 0.1 takes about ten seconds.
				SR.color += new Color (0, 0, 0, 0.01f * Time.deltaTime);
				if (SR.color.a >= targetAlpha) {
					colorAct = false;
					ResetColor ();
				}
			} else {
				SR.color -= new Color (0, 0, 0, 0.01f * Time.deltaTime);
				if (SR.color.a <= targetAlpha) {
					colorAct = false;
					ResetColor ();
				}
			}
		}
	}
}
