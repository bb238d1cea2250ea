using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog of the pause menu. Reset(0) asks before going back to the title, Reset(1) before
/// quitting the game; texts are the question and the two button labels.
/// </summary>
public class QuitAsk : MonoBehaviour {
	public List<Text> texts;
	public Purse purse;
	private int choice;

	/// <summary>
	/// Shown without Reset (MainControl.OnApplicationQuit), the dialog asks about quitting; ActAsk's
	/// Reset right after enabling it overrides this.
	/// </summary>
	void OnEnable(){
		Reset(1);
	}
	public void Reset(int i){
		choice=i;
		texts[0].text=AF.MC.GetString(359+i);
		texts[1].text=AF.MC.GetString(207);
		texts[2].text=AF.MC.GetString(208);
	}
	public void Yes(){
		gameObject.SetActive(false);
		if(choice==0){
			purse.Quit();
		}else{
			purse.Exit();
		}
	}
	public void No(){
		gameObject.SetActive(false);
	}
}
