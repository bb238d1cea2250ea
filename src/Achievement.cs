/*
 * Shows achievement popups and keeps the stat counters that unlock them, all stored in
 * PlayerPrefs. An achievement counts as earned once the key Key+ID exists. GetNewAchievement sets
 * that key and shows the popup, and ShowAchievement queues any ID that arrives while a popup is on
 * screen. AchievementWait hides the popup after three seconds through CloseAchievement, which
 * shows the next queued ID a second later. The Set methods add to a counter and pass each reached
 * threshold to AF.MC.UnlockAchievement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Achievement : MonoBehaviour{
	
	public List<Sprite> AchIcon;

	public Image Icon;

	public Text text_name;
	public Text text_detail;

	/// <summary>
	/// Prefix of the PlayerPrefs keys that mark earned achievements, e.g. ID 5 gives "ACHPE5";
	/// AchievementPrefab reads the same keys.
	/// </summary>
	public string Key="ACHPE";

	/// <summary>
	/// IDs waiting for the popup while another one is shown, in arrival order.
	/// </summary>
	private List<int> Waiting=new List<int>();

	private bool showing=false;

	public Steam steam;

	public bool GetDragonAchievement(){
		return false;
	}

	public void GetNewAchievement(int ID){
		if (!PlayerPrefs.HasKey (Key + ID.ToString ())) {
			// Only the presence of the key is ever checked, so the stored 0 carries no meaning.
			PlayerPrefs.SetInt (Key + ID.ToString (), 0);
			ShowAchievement (ID);
			// A queued ID gets its 3 seconds when CloseAchievement shows it.
			if (!Waiting.Contains (ID))
				StartCoroutine (AchievementWait ());
		}
		// The group checks run even for an ID already earned. When 61 to 64 are all earned, 65 is
		// granted; when 66 to 69 are, 70 is. The recursive calls end because 65 and 70 fall in
		// neither inner range.
		if (ID >= 61 && ID <= 69) {
			if (ID >= 61 && ID <= 64) {
				if (PlayerPrefs.HasKey (Key + 61.ToString ())) {
					if (PlayerPrefs.HasKey (Key + 62.ToString ())) {
						if (PlayerPrefs.HasKey (Key + 63.ToString ())) {
							if (PlayerPrefs.HasKey (Key + 64.ToString ())) {
								GetNewAchievement (65);
							}
						}
					}
				}
			}
			if (ID >= 66 && ID <= 69)
				if (PlayerPrefs.HasKey (Key + 66.ToString ())) {
					if (PlayerPrefs.HasKey (Key + 67.ToString ())) {
						if (PlayerPrefs.HasKey (Key + 68.ToString ())) {
							if (PlayerPrefs.HasKey (Key + 69.ToString ())) {
								GetNewAchievement (70);
							}
						}
					}
				}
		}
	}

	//是否正在显示成就
	//true-显示
	//false-待机状态

	public void ShowAchievement(int ID){
		if (showing) {
			Waiting.Add (ID);
			return;
		}
		showing = true;

		// AchIcon is indexed by ID, so it needs an entry for every ID shown. The text comes from
		// the Achievement table, in column "name" or "detail" plus the language suffix, e.g.
		// "name_en" for LanguageSetting 0.
		Icon.sprite=AchIcon[ID];
		//尝试输出成就
		text_name.text=AF.Sys.ReadString("Achievement","name"+AF.Lang [AF.LanguageSetting],ID);
		text_detail.text=AF.Sys.ReadString("Achievement","detail"+AF.Lang [AF.LanguageSetting],ID);

		GetComponent<Animator>().SetBool("Show",true);
	}

	IEnumerator AchievementWait(){
		yield return new WaitForSeconds(3);
		StartCoroutine(CloseAchievement());
	}

	IEnumerator CloseAchievement(){
		GetComponent<Animator>().SetBool("Show",false);
		showing=false;
		// Only the first queued ID is taken, and the break ends the loop before the enumerator
		// moves on over the list that Remove just changed.
		foreach (int i in Waiting) {
			Waiting.Remove (i);
			yield return new WaitForSeconds(1);
			ShowAchievement (i);
			StartCoroutine (AchievementWait ());
			break;
		}
	}

	/// <summary>
	/// Every threshold reached is passed on each call, not just the one newly crossed: a total of
	/// 150 calls UnlockAchievement for both 40 and 41.
	/// </summary>
	public void SetStatCraft(int changeValue){
		int newValue = PlayerPrefs.GetInt ("AchCraft")+changeValue;
		PlayerPrefs.SetInt ("AchCraft", newValue);
		if (newValue >= 10) {
			AF.MC.UnlockAchievement (40);
		}
		if (newValue >= 100) {
			AF.MC.UnlockAchievement (41);
		}
		if (newValue >= 1000) {
			AF.MC.UnlockAchievement (42);
		}
		if (newValue >= 5000) {
			AF.MC.UnlockAchievement (43);
		}
		if (newValue >= 10000) {
			AF.MC.UnlockAchievement (44);
		}
	}

	public void SetStatPetMoney(int changeValue){
		int newValue = PlayerPrefs.GetInt ("AchPetMoney")+changeValue;
		PlayerPrefs.SetInt ("AchPetMoney", newValue);
		if (newValue >= 100) {
			AF.MC.UnlockAchievement (71);
		}
		if (newValue >= 1000) {
			AF.MC.UnlockAchievement (72);
		}
		if (newValue >= 10000) {
			AF.MC.UnlockAchievement (73);
		}
	}

	/// <summary>
	/// Stores the given amount as it is instead of adding it to the stored value.
	/// </summary>
	public void SetStatMoney(int Value){
		int newValue = Value;
		PlayerPrefs.SetInt ("AchMoney", newValue);
		if (newValue >= 10000) {
			AF.MC.UnlockAchievement (0);
		}
		if (newValue >= 100000) {
			AF.MC.UnlockAchievement (1);
		}
		if (newValue >= 1000000) {
			AF.MC.UnlockAchievement (2);
		}
		if (newValue >= 10000000) {
			AF.MC.UnlockAchievement (3);
		}
	}

	public void setPullout(int value){
		int newValue = PlayerPrefs.GetInt ("AchPullout")+value;
		PlayerPrefs.SetInt ("AchPullout", newValue);
		if (newValue >= 10) {
			AF.MC.UnlockAchievement (30);
		}
		if (newValue >= 100) {
			AF.MC.UnlockAchievement (31);
		}
		if (newValue >= 1000) {
			AF.MC.UnlockAchievement (32);
		}
		if (newValue >= 2000) {
			AF.MC.UnlockAchievement (33);
		}
		if (newValue >= 5000) {
			AF.MC.UnlockAchievement (34);
		}
	}

	public void SetachAdv(int value){
		int newValue = PlayerPrefs.GetInt ("AchAdv")+value;
		PlayerPrefs.SetInt ("AchAdv", newValue);
		if (newValue >= 10) {
			AF.MC.UnlockAchievement (35);
		}
		if (newValue >= 100) {
			AF.MC.UnlockAchievement (36);
		}
		if (newValue >= 1000) {
			AF.MC.UnlockAchievement (37);
		}
		if (newValue >= 5000) {
			AF.MC.UnlockAchievement (38);
		}
		if (newValue >= 10000) {
			AF.MC.UnlockAchievement (39);
		}
	}

	public void SetAchfail(int value){
		int newValue = PlayerPrefs.GetInt ("AchFailed")+value;
		PlayerPrefs.SetInt ("AchFailed", newValue);
		if (newValue >= 1) {
			AF.MC.UnlockAchievement (45);
		}
		if (newValue >= 10) {
			AF.MC.UnlockAchievement (46);
		}
		if (newValue >= 100) {
			AF.MC.UnlockAchievement (47);
		}
		if (newValue >= 500) {
			AF.MC.UnlockAchievement (48);
		}
		if (newValue >= 1000) {
			AF.MC.UnlockAchievement (49);
		}
	}

	//GetSomething

	public int GetStatPullOut(){
		return PlayerPrefs.GetInt ("AchPullout");
	}

	public int GetStatCraft(){
		return PlayerPrefs.GetInt ("AchCraft");
	}

	public int GetStatPetMoney(){
		return PlayerPrefs.GetInt ("AchPetMoney");
	}

	public int GetachAdv(){
		return PlayerPrefs.GetInt ("AchAdv");
	}

	public int GetAchFial(){
		return PlayerPrefs.GetInt ("AchFailed");
	}
}
