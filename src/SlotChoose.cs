/*
 * Save-slot screen with three slots, each a separate user database named in MyDBName. Reset
 * connects to each slot in turn and labels it with the stored player name or an empty-slot text.
 * Delete opens the SaveDelete dialog, whose Yes calls DeleteFromDB. StartGame stores the slot
 * under "Player" and loads AF when a player name exists, otherwise NewGame. One DB object serves
 * every slot, so each use sets DBnameUser before ConnectDB and closes the connection afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class SlotChoose : MonoBehaviour
{
	public MyDbpass_User DB;
	public List < Text > SlotNames, ButtonText0, ButtonText1;
	public List < string > MyDBName;
	public MyDbpass_Sys DBsys;
	public Setting sets;
	public StartControl SC;
	public GameObject Choose;
	public GameObject Loading;
	public void Reset()
	{
		int n = PlayerPrefs.GetInt("language");
		string languageName = AF.Language[n];
		for (int i = 0; i < 3; i++)
		{
			DB.DBnameUser = MyDBName[i];
			DB.ConnectDB();
			// Row 344 is set first so the label still has text if the lookups below throw, because
			// the empty catch leaves it unchanged.
			SlotNames[i].text = DBsys.ReadString("Language", languageName, 344);
			try
			{
				if (DB.Exist("user_data", "PlayerName", 0))
				{
					SlotNames[i].text = DB.ReadString("user_data", "PlayerName", 0).ToString();
				}
				else
				{
					SlotNames[i].text = DBsys.ReadString("Language", languageName, 203);
				}
			}
			catch
			{

			}
			DB.CloseDB();
			ButtonText0[i].text = DBsys.ReadString("Language", languageName, 204);
			ButtonText1[i].text = DBsys.ReadString("Language", languageName, 205);
		}
		// This label sits outside the slot loop at index 3, so ButtonText0 needs at least four
		// entries.
		ButtonText0[3].text = DBsys.ReadString("Language", languageName, 202);
	}
	public void Delete(int ID)
	{
		Choose.SetActive(true);
		int n = PlayerPrefs.GetInt("language");
		string languageName = AF.Language[n];
		Choose.GetComponent < SaveDelete > ().reset(ID, DBsys.ReadString("Language", languageName, 206), DBsys.ReadString("Language", languageName, 207), DBsys.ReadString("Language", languageName, 208));
	}
	public void DeleteFromDB(int ID)
	{
		DB.DBnameUser = MyDBName[ID];
		DB.ConnectDB();
		DB.DeleteAlltables();
		DB.CloseDB();
		Reset();
	}
	public void StartGame(int ID)
	{
		DB.DBnameUser = MyDBName[ID];
		DB.ConnectDB();
		if (DB.Exist("user_data", "PlayerName", 0))
		{
			PlayerPrefs.SetInt("Player", ID);
			Loading.SetActive(true);
			Loading.GetComponent < Loading > ().Onload("AF");
		}
		else
		{
			PlayerPrefs.SetInt("Player", ID);
			Loading.SetActive(true);
			Loading.GetComponent < Loading > ().Onload("NewGame");
		}
		DB.CloseDB();
	}
	public void Return()
	{
		SC.ButtonCanvas.SetActive(true);
		gameObject.SetActive(false);
	}
}
