/*
 * Forwards a click to VoiceClicked on the linked NPCClass.
 */
using UnityEngine;

public class VoiceControl : MonoBehaviour {
	public NPCClass nc;

	public void Click(){
		nc.VoiceClicked ();
	}
}
