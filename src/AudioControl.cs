/*
 * Plays UI sounds and switches the background music between shop and adventure tracks. SetAudio
 * picks a track index, and ResetAudio pauses every music source before playing the chosen one at
 * half the stored "music" volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioControl : MonoBehaviour {

	public List<AudioSource> ASs;
	public List<AudioSource> BGs;
	public List<AudioSource> AdvBGs;

	public int AdvAudioChoice;
	public int ShopAudioChoice;

	/// <summary>
	/// ASs[0] is the click sound and ASs[1] the tab sound; each is moved to the given position
	/// before it plays.
	/// </summary>
	public void ButtonClick(Vector3 Position){
		ASs [0].gameObject.transform.position = Position;
		AF.MC.PlayAudio (ASs [0]);
	}

	public void TabSwitch(Vector3 Position){
		ASs [1].gameObject.transform.position = Position;
		AF.MC.PlayAudio (ASs [1]);
	}

	void OnEnable(){
		ShopAudioChoice = 0;
		SetAudio ("AdvNormal");
		ResetAudio();
	}

	public void ResetAudio(){
		CloseAllMusic ();
		if (AF.OnAdvanturePage) {
			AdvBGs [AdvAudioChoice].volume = PlayerPrefs.GetFloat ("music")/2;
			AdvBGs [AdvAudioChoice].Play ();
		}else{
			BGs [ShopAudioChoice].volume = PlayerPrefs.GetFloat ("music")/2;
			BGs [ShopAudioChoice].Play ();
		}
	}

	public void SetAudio(string s){
		switch(s){
		case "easy":
			ShopAudioChoice = 0;
			break;
		case "hard":
			ShopAudioChoice = 1;
			break;
		case "AdvNormal":
			// The integer Range excludes its upper bound, so the normal adventure track is 0 or 1.
			AdvAudioChoice = Random.Range (0, 2);
			break;
		case "AdvBoss":
			AdvAudioChoice = 2;
			break;
		case "AdvHiddenBoss":
			AdvAudioChoice = 3;
			break;
		default:
			break;
		}
		ResetAudio ();
	}

	public void CloseAllMusic(){
		foreach (AudioSource A in BGs) {
			A.Pause ();
		}
		foreach (AudioSource A in AdvBGs) {
			A.Pause ();
		}
	}
		
	/// <summary>
	/// The first boss entry above zero decides: 78 or 178 picks the hidden-boss track, and any
	/// other value keeps or sets track 2. With no positive entry, a boss track goes back to a
	/// normal one.
	/// </summary>
	public void ResetAdvantureAudio(){
		foreach (int B in AF.UI_s.Adv_UI.GetComponent<UI_advanture>().boss) {
			if (B == 78 || B==178) {
				SetAudio ("AdvHiddenBoss");
				return;
			}
			if (B > 0) {
				if (AdvAudioChoice == 2) {
					return;
				}
				SetAudio ("AdvBoss");
				return;
			}
		}
		if (AdvAudioChoice < 2) {
			return;
		}
		SetAudio ("AdvNormal");
	}
}
