/*
 * Title screen controller. Start fills in missing PlayerPrefs defaults and opens the system
 * database. It reads the current slot's DecorationLock to pick the house sprite, shows the buttons
 * after two seconds, and applies localized text and music volume. StartButton hands control to
 * SlotChoose, and Setting.Close calls back into ChangeButtonText and ResetAudio. The system
 * database stays open until OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class StartControl : MonoBehaviour
{
	public GameObject ButtonCanvas, SlotCanvas, SettingUI;
	public MyDbpass_Sys DBsys;
	public List < Text > texts;
	public Setting sets;
	public SlotChoose SC;
	public SpriteRenderer house;
	public List < Sprite > sprites;
	public GameObject loading;
	public AudioSource BGmusic;
	public AudioSource Button;
	private void Start()
	{
		// WaitForSeconds in ShowButton runs on scaled time and would never finish if timeScale
		// were 0.
		Time.timeScale = 1f;
		if (!PlayerPrefs.HasKey("music"))
		{
			PlayerPrefs.SetFloat("music", 1f);
			PlayerPrefs.SetFloat("sfx", 1f);
		}
		if (!PlayerPrefs.HasKey("autosave"))
		{
			PlayerPrefs.SetInt("autosave", 1);
		}
		if (!PlayerPrefs.HasKey("rightdrag"))
		{
			PlayerPrefs.SetInt("rightdrag", 1);
		}
		if (!PlayerPrefs.HasKey("stafftalk"))
		{
			PlayerPrefs.SetInt("stafftalk", 1);
		}
		// A window smaller than 400x300 is reset to 640x480 windowed, the smallest entry in
		// Setting's list.
		if (Screen.width < 400 || Screen.height < 300)
		{
			Screen.SetResolution(640, 480, false);
		}
		if (!PlayerPrefs.HasKey("Player"))
		{
			PlayerPrefs.SetInt("Player", 0);
		}
		DBsys.ConnectDB();
		loading.SetActive(false);
		SC.DB.DBnameUser = SC.MyDBName[PlayerPrefs.GetInt("Player")];
		int n = 0;
		try
		{
			SC.DB.ConnectDB();
			if (!SC.DB.Exist("user_data", "DecorationLock", 0))
			{
				n = 0;
			}
			else
			{
				// Values above 3 are clamped to 3 so that sprites[n] stays in range, which means
				// sprites needs four entries. A missing row or an exception leaves n at 0.
				n = SC.DB.ReadInt("user_data", "DecorationLock", 0);
				if (n > 3)
				{
					n = 3;
				}
			}
				SC.DB.CloseDB();
		}
		catch
		{
			SC.DB.CloseDB();
		}
		house.sprite=sprites[n];
		StartCoroutine(ShowButton());
		ChangeButtonText();
		ResetAudio();
	}
	IEnumerator ShowButton()
	{
		yield return new WaitForSeconds(2);
		ButtonCanvas.SetActive(true);

	}
	public void StartButton()
	{
		ButtonCanvas.SetActive(false);
		SlotCanvas.SetActive(true);
		SlotCanvas.GetComponent < SlotChoose > ().Reset();
	}
	public void ExitButton()
	{
		Application.Quit();
	}
	private void OnDisable()
	{
		DBsys.CloseDB();
	}
	public void Setting()
	{
		SettingUI.SetActive(true);
	}
	public void ChangeButtonText()
	{

		int n = PlayerPrefs.GetInt("language");
		string languageName = AF.Language[n];
		texts[0].text = DBsys.ReadString("Language", languageName, 200);
			texts[1].text = DBsys.ReadString("Language", languageName, 201);
			texts[2].text = DBsys.ReadString("Language", languageName, 202);
	}
	public void PlayMusic(AudioSource ac)
	{
		ac.volume = PlayerPrefs.GetFloat("music");
		ac.Play();
	}
	public void ResetAudio()
	{
		BGmusic.volume = PlayerPrefs.GetFloat("music");
	}
	public void ButtonClick()
	{
		Button.volume = PlayerPrefs.GetFloat("sfx");
		Button.Play();
	}
}
