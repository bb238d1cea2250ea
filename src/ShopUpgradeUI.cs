/*
 * Switches the upgrade shop between tabbed frames, showing one frame at a time with its own tab
 * button disabled. Closing or disabling hides every frame and the Shop_new object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUpgradeUI : MonoBehaviour {

	public List<GameObject> Frames; 
	public List<Button> tabs; 
	
	public void Reset(){
		if(AF.User.tutorial==0){
			
			AF.MC.SetTutorUI(2);
			AF.MC.SetTutorUI(1);
		}
	
		SetTab(0);
	}
	
	public void SetTab(int i){
		foreach (GameObject g in Frames){
			g.SetActive(false);
		}
		foreach(Button b in tabs){
			b.interactable=true;
		}
		Frames[i].SetActive(true);
		tabs[i].interactable=false;
		int tut=AF.User.tutorial;
		// In tutorial steps 0, 2 and 3, tab 1 stays locked whichever tab was chosen, because this
		// check runs after the tab loop.
		if (tut==0 || tut==2 || tut==3) {
			tabs [1].interactable = false;
		}
	}
	
	public void close(){
		foreach (GameObject g in Frames){
			g.SetActive(false);
		}
		AF.UI_s.Shop_new.SetActive(false);
		this.gameObject.SetActive(false);
	}
	
	void OnDisable(){
		foreach (GameObject g in Frames){
			g.SetActive(false);
		}
		AF.UI_s.Shop_new.SetActive(false);
	}
}
