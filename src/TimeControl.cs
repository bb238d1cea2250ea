/*
 * Shows the game-speed picker with the sprite for the current Time.timeScale highlighted, and
 * hides it five seconds after it opens or the speed last changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TimeControl : MonoBehaviour {
	public List<GameObject> sprites;

	void OnEnable(){
		Reset();
		StopAllCoroutines();
		StartCoroutine(timertoClose());
	}
	public void Reset(){
		// Speed n highlights sprites[n-1], so timeScale 2 lights sprites[1]. The scale is
		// truncated to int, and a scale of 0 lights none.
		int i=(int)Time.timeScale-1;
		for(int j=0;j<sprites.Count;j++){
			if(j==i){
				sprites[j].GetComponent<SpriteOutline>().enabled=true;
			}else{
				sprites[j].GetComponent<SpriteOutline>().enabled=false;
			}
		}
	}
	public void SetSpeed(int i){
		Time.timeScale=i+1;
		AF.MC.currentspeed=i+1;
		Reset();
		StopAllCoroutines();
		StartCoroutine(timertoClose());
	}
	IEnumerator timertoClose(){
		// WaitForSeconds runs on scaled time, so at speed 3 the panel closes after about 1.7 real
		// seconds.
		yield return new WaitForSeconds(5.0f);
		gameObject.SetActive(false);
	}
}
