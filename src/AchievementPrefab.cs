/*
 * Fills one achievement entry with its icon, its localized name and detail, and a status line. An
 * earned ID shows string 351. An unearned ID that has a counter shows current/target, using the
 * same stats and thresholds as the Set methods in Achievement, so a changed threshold must be
 * changed in both places. Any other ID, or any exception while reading, shows string 352.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPrefab : MonoBehaviour {
	public Image AchImage;
	public Text achname;
	public Text achdetail;
	public Text Finished;

	public void Reset(int ID){
		AchImage.sprite=AF.ach.AchIcon[ID];
		achname.text=AF.Sys.ReadString ("Achievement", "name" + AF.Lang [AF.LanguageSetting], ID);
		achdetail.text=AF.Sys.ReadString ("Achievement", "detail" + AF.Lang [AF.LanguageSetting], ID);

		// Earned means the key Key+ID exists in PlayerPrefs, which is the same test Achievement
		// uses.
		if (PlayerPrefs.HasKey (AF.ach.Key + ID.ToString ())) {
			Finished.text = AF.MC.GetString (351);
		} else {
			try{
				switch(ID){
				// IDs 0 to 3 compare the current money from AF.MC against targets from 10,000 up
				// to 10,000,000.
				case 0:
					Finished.text = AF.MC.getmoney ().ToString () + "/" + 10000.ToString ();
					break;
				case 1:
					Finished.text = AF.MC.getmoney ().ToString () + "/" + 100000.ToString ();
					break;
				case 2:
					Finished.text = AF.MC.getmoney ().ToString () + "/" + 1000000.ToString ();
					break;
				case 3:
					Finished.text = AF.MC.getmoney ().ToString () + "/" + 10000000.ToString ();
					break;
				// For example, with 37 items crafted, ID 41 shows "37/100".
				case 30:
					Finished.text = AF.ach.GetStatPullOut ().ToString () + "/" + 10.ToString ();
					break;
				case 31:
					Finished.text = AF.ach.GetStatPullOut ().ToString () + "/" + 100.ToString ();
					break;
				case 32:
					Finished.text = AF.ach.GetStatPullOut ().ToString () + "/" + 1000.ToString ();
					break;
				case 33:
					Finished.text = AF.ach.GetStatPullOut ().ToString () + "/" + 2000.ToString ();
					break;
				case 34:
					Finished.text = AF.ach.GetStatPullOut ().ToString () + "/" + 5000.ToString ();
					break;
				case 35:
					Finished.text = AF.ach.GetachAdv ().ToString () + "/" + 10.ToString ();
					break;
				case 36:
					Finished.text = AF.ach.GetachAdv ().ToString () + "/" + 100.ToString ();
					break;
				case 37:
					Finished.text = AF.ach.GetachAdv ().ToString () + "/" + 1000.ToString ();
					break;
				case 38:
					Finished.text = AF.ach.GetachAdv ().ToString () + "/" + 5000.ToString ();
					break;
				case 39:
					Finished.text = AF.ach.GetachAdv ().ToString () + "/" + 10000.ToString ();
					break;
				case 40:
					Finished.text = AF.ach.GetStatCraft ().ToString () + "/" + 10.ToString ();
					break;
				case 41:
					Finished.text = AF.ach.GetStatCraft ().ToString () + "/" + 100.ToString ();
					break;
				case 42:
					Finished.text = AF.ach.GetStatCraft ().ToString () + "/" + 1000.ToString ();
					break;
				case 43:
					Finished.text = AF.ach.GetStatCraft ().ToString () + "/" + 5000.ToString ()	;
					break;
				case 44:
					Finished.text = AF.ach.GetStatCraft ().ToString () + "/" + 10000.ToString ();
					break;
				case 45:
					Finished.text = AF.ach.GetAchFial ().ToString () + "/" + 1.ToString ();
					break;
				case 46:
					Finished.text = AF.ach.GetAchFial ().ToString () + "/" + 10.ToString ();
					break;
				case 47:
					Finished.text = AF.ach.GetAchFial ().ToString () + "/" + 100.ToString ();
					break;
				case 48:
					Finished.text = AF.ach.GetAchFial ().ToString () + "/" + 500.ToString ();
					break;
				case 49:
					Finished.text = AF.ach.GetAchFial ().ToString () + "/" + 1000.ToString ();
					break;
				case 71:
					Finished.text = AF.ach.GetStatPetMoney ().ToString () + "/" + 100.ToString ();
					break;
				case 72:
					Finished.text = AF.ach.GetStatPetMoney ().ToString () + "/" + 1000.ToString ();
					break;
				case 73:
					Finished.text = AF.ach.GetStatPetMoney ().ToString () + "/" + 10000.ToString ();
					break;

				// Covers every ID without numeric progress, such as 65 and 70, which depend on
				// other achievements.
				default:
					Finished.text=AF.MC.GetString(352);
					break;
				}
			}catch{
				Finished.text=AF.MC.GetString(352);
			}
		}
	}
}
