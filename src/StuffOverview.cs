/*
 * Shows one stuff display page at a time through DS and disables the chosen page's button. Closing
 * hides Stuff_new and, at tutorial step 9, shows tutor UI 23.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StuffOverview : MonoBehaviour {
	public DisplayStuffs DS;
	public int CurrentDisplay;
	
	public List<Button> btns;
	
	public void Reset(int i){
		CurrentDisplay = i;
		foreach(Button b in btns){
			b.interactable=true;
		}
		btns[i].interactable=false;
		DS.Display(i);
	}
	
	public void close(){
		AF.UI_s.Stuff_new.SetActive(false);
		if(AF.User.tutorial==9){
			AF.MC.SetTutorUI(23);
		}
		
		this.gameObject.SetActive(false);
	}
}
