/*
 * Animates a weapon swing or a shield push for a fixed time scaled by speed, and defalt returns
 * the object to its rest pose.
 */
using UnityEngine;
using System.Collections;

public class Weaponwave : MonoBehaviour {
	private float speed;
	bool action;
	public bool left;

	public bool shield;
	public Vector3 WeaponPosition;
	public Vector3 ShieldPosition;

	void Awake(){
		action = false;
	}

	public void act(float inputspeed){
		speed = inputspeed;
		action = true;
		// Stopping all coroutines cancels any pending timer, so a new swing gets its full time.
		StopAllCoroutines ();
		StartCoroutine (timer ());
	}

	public void defalt(){
		StopAllCoroutines ();
		if (shield) {
			transform.localRotation = Quaternion.identity;
			transform.localPosition = ShieldPosition;
			action = false;
			return;
		}
		transform.localRotation = Quaternion.identity;
		transform.localPosition = WeaponPosition;
		action = false;
	}

	void Update(){
		if (action) {
			if (shield) {
				if (left) {
					// A shield moves 5 units per second times speed, which is about one unit over
					// a swing, and it stays where it ends.
					transform.Translate (-5 * Time.deltaTime * speed, 0, 0);
				} else {
					transform.Translate (5 * Time.deltaTime * speed, 0, 0);
				}
				return;
			}
			if (left) {
				// 450 degrees per second times speed, over 0.2/speed seconds, turns 90 degrees at
				// any speed; with speed 2, that is 900 degrees per second for 0.1 seconds.
				transform.Rotate (0, 0, 450 * Time.deltaTime * speed);
			} else {
				transform.Rotate (0, 0, -450 * Time.deltaTime * speed);
			}
		}
	}

	IEnumerator timer(){
		yield return new WaitForSeconds (0.2f/speed);
		action = false;
		if (shield) {

		} else {
			// The final angle is snapped to 90 or -90 so that frame timing does not leave it short
			// or over.
			if (left) {
				transform.localRotation = Quaternion.Euler (0, 0, 90);
			} else {
				transform.localRotation = Quaternion.Euler (0, 0, -90);

			}
		}
	}
}
