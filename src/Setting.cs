/*
 * Settings panel backed by PlayerPrefs. Reset loads the stored language, volumes and resolution
 * into the controls and localizes labels through Sys.ReadString. The three toggle methods flip
 * their flags at once, while Confirm writes language, resolution and volumes and then calls Close.
 * Close refreshes the StartControl's button text and audio; if the resolution index changed, it
 * resizes the screen and reloads the Start scene. Calls into AF sit inside empty catch blocks, so
 * the panel continues when they throw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Setting : MonoBehaviour
{
	public Dropdown language;
	public Dropdown Resolution;
	public Scrollbar Music, SFX;
	public List < Text > texts;
	public MyDbpass_Sys Sys;
	public GameObject Credit;
	public StartControl SC;
	public Image autosave, rightdrag, stafftalk;
	public List < Text > SwitchButtonTexts;
	private int OldResolution;
	public GameObject Achievement;
	/// <summary>
	/// Each row holds a width and a height. resolutions.Length counts all elements, so Length / 2
	/// is the row count, 6. The dropdown adds one more option after these rows, so index 6 selects
	/// native full screen in Close.
	/// </summary>
	int[,] resolutions = new int[,]
	{
		{
			640,
			480
		},
		{
			800,
			600
		},
		{
			1024,
			768
		},
		{
			1280,
			720
		},
		{
			1280,
			960
		},
		{
			1920,
			1080
		},
	};

	private void OnEnable()
	{
		
		Resolution.transform.parent.gameObject.SetActive(false);
		try
		{
			if (AF.MC)
			{
				Resolution.transform.parent.gameObject.SetActive(false);
			}
		}
		catch
		{
		 }
		// Controls are reloaded from PlayerPrefs each time the panel is enabled, so edits that
		// were never stored are dropped.
		Reset();
	}
	public void Reset()
	{
		Resolution.transform.parent.gameObject.SetActive(false);
		rightdrag.transform.parent.gameObject.SetActive(false);
		int n = PlayerPrefs.GetInt("language");
		// Close compares the stored index against this snapshot to decide whether to resize and
		// reload.
		OldResolution = PlayerPrefs.GetInt("fullScreen");
		float musicVolume = PlayerPrefs.GetFloat("music");
		float sfxVolume = PlayerPrefs.GetFloat("sfx");
		Music.value = musicVolume;
		SFX.value = sfxVolume;
		language.value = n;
		string languageName = AF.Language[n];
		texts[0].text = Sys.ReadString("Language",  languageName, 190);
		texts[1].text = Sys.ReadString("Language", languageName, 191);
		texts[2].text = Sys.ReadString("Language",  languageName, 192);
		texts[3].text = Sys.ReadString("Language",  languageName, 193);
		texts[4].text = Sys.ReadString("Language", languageName, 194);
		// texts[5] gets row 353 when AF.MC is true and row 195 only when reading it throws. When
		// it is false, the text is left as it was.
		try
		{
			if (AF.MC)
			{
				texts[5].text = Sys.ReadString("Language", languageName, 353);
			}
		}
		catch {
			texts[5].text = Sys.ReadString("Language", languageName, 195);
		}
			texts[6].text = Sys.ReadString("Language",  languageName, 196);
		texts[7].text = Sys.ReadString("Language",  languageName, 197);
		try
		{
			SwitchButtonTexts[0].text = Sys.ReadString("Language", languageName, 332);
			SwitchButtonTexts[1].text = Sys.ReadString("Language", languageName, 333);
			SwitchButtonTexts[2].text = Sys.ReadString("Language", languageName, 345);
		}
		catch  { }
		// Options are cleared and rebuilt so that repeated Reset or ChangeLanguage calls never
		// duplicate entries. Row 199 supplies the label of the final, full-screen entry.
		Resolution.options.Clear();
		for (int i = 0; i < (resolutions.Length / 2); i++)
		{
			Resolution.options.Add(new Dropdown.OptionData()
			{
				text = resolutions[i, 0].ToString() + "x" + resolutions[i, 1].ToString()
			});
		}
		Resolution.options.Add(new Dropdown.OptionData()
		{
			text = Sys.ReadString("Language",  languageName, 199) 
		});
		Resolution.value = OldResolution;
		Resolution.RefreshShownValue();
		// These three calls share one try block, so an exception in SetRightDrag also skips the
		// autosave and stafftalk indicators.
		try
		{
			SetRightDrag();
			SetAutoSave();
			SetStaffTalk();
		}
		catch  {

		}
	}
	public void ChangeLanguage()
	{
		// The language is stored at once, before Confirm, so labels switch immediately. Here AF.MC
		// is read outside a try, so an exception from it leaves this method instead of falling
		// back to row 195.
		PlayerPrefs.SetInt("language", language.value);
		int n = PlayerPrefs.GetInt("language");
		string languageName = AF.Language[n];
		texts[0].text = Sys.ReadString("Language", languageName, 190);
		texts[1].text = Sys.ReadString("Language", languageName, 191);
		texts[2].text = Sys.ReadString("Language", languageName, 192);
		texts[3].text = Sys.ReadString("Language", languageName, 193);
		texts[4].text = Sys.ReadString("Language", languageName, 194);
		texts[5].text = Sys.ReadString("Language", languageName, AF.MC ? 353 : 195);
		texts[6].text = Sys.ReadString("Language", languageName, 196);
		texts[7].text = Sys.ReadString("Language", languageName, 197);
		try
		{
			SwitchButtonTexts[0].text = Sys.ReadString("Language", languageName, 332);
			SwitchButtonTexts[1].text = Sys.ReadString("Language", languageName, 333);
			SwitchButtonTexts[2].text = Sys.ReadString("Language", languageName, 345);
		}
		catch { }
		Resolution.options.Clear();
		for (int i = 0; i < (resolutions.Length / 2); i++)
		{
			Resolution.options.Add(new Dropdown.OptionData()
			{
				text = resolutions[i, 0].ToString() + "x" + resolutions[i, 1].ToString()
			});
		}
		Resolution.options.Add(new Dropdown.OptionData()
		{
			text = Sys.ReadString("Language", languageName, 199)
		});
		Resolution.value = PlayerPrefs.GetInt("fullScreen");
		Resolution.RefreshShownValue();
	}
	/// <summary>
	/// Restores the first-run language and volumes using the same system-language mapping as
	/// LogoMenu, then shows them through Reset. Resolution and the three toggles keep their stored
	/// values.
	/// </summary>
	public void Default()
	{
		switch (Application.systemLanguage.ToString())
		{
			case ("Chinese"):
				PlayerPrefs.SetInt("language", 1);
				break;
			case ("ChineseSimplified"):
				PlayerPrefs.SetInt("language", 1);
				break;
			case ("ChineseTraditional"):
				PlayerPrefs.SetInt("language", 2);
				break;
			case ("English"):
				PlayerPrefs.SetInt("language", 0);
				break;
			case ("Japanese"):
				PlayerPrefs.SetInt("language", 3);
				break;
			default:
				PlayerPrefs.SetInt("language", 0);
				break;
		}
		PlayerPrefs.SetFloat("music", 1f);
		PlayerPrefs.SetFloat("sfx", 1f);
		Reset();
	}
	public void Confirm()
	{
		PlayerPrefs.SetInt("language", language.value);
		PlayerPrefs.SetInt("fullScreen", Resolution.value);
		
		PlayerPrefs.SetFloat("music", Music.value);
		PlayerPrefs.SetFloat("sfx", SFX.value);
		
		Close();
	}
	public void Close()
	{
		try {
			SC.ChangeButtonText();
			SC.ResetAudio();
			// Example: OldResolution is 2 and the new index is 6, the appended entry, so n equals
			// 6 and the screen goes full screen at the monitor's current size. An index of 3 sets
			// a 1280x720 window instead. An exception from ChangeButtonText or ResetAudio skips
			// this step.
			if (PlayerPrefs.GetInt("fullScreen") != OldResolution)
			{

				int n = PlayerPrefs.GetInt("fullScreen");
				if (n == (resolutions.Length / 2))
				{
					Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
				}
				else
				{
					Screen.SetResolution(resolutions[n, 0], resolutions[n, 1], false);
				}
				SceneManager.LoadScene("Start");
			}
		}
		catch
		{

		}
		try
		{
			AF.LanguageSetting = PlayerPrefs.GetInt("language");
			// Switching Purse_UI off and on again re-runs the disable and enable callbacks of its
			// components.
			AF.UI_s.Purse_UI.SetActive(false);
			AF.UI_s.Purse_UI.SetActive(true);
			AF.AC.ResetAudio();
		}
		catch
		{

		}
		gameObject.SetActive(false);
	}
	public void CreditButton()
	{
		Credit.SetActive(true);
	}
	/// <summary>
	/// The index is stored as soon as the selection changes, so Close applies it even when reached
	/// without Confirm.
	/// </summary>
	public void ChangeResolution()
	{
		PlayerPrefs.SetInt("fullScreen", Resolution.value);
	}
	/// <summary>
	/// The indicator shows when the stored flag is nonzero. A missing key reads as 0 and hides it.
	/// </summary>
	public void SetRightDrag()
	{
		if(PlayerPrefs.GetInt("rightdrag")==0)
		{
			rightdrag.gameObject.SetActive(false);
		}
		else
		{
			rightdrag.gameObject.SetActive(true);
		}
	}
	public void SetAutoSave()
	{
		if (PlayerPrefs.GetInt("autosave") == 0)
		{
			autosave.gameObject.SetActive(false);
		}
		else
		{
			autosave.gameObject.SetActive(true);
		}
	}
	public void SetStaffTalk()
	{
		if (PlayerPrefs.GetInt("stafftalk") == 0)
		{
			stafftalk.gameObject.SetActive(false);
		}
		else
		{
			stafftalk.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Toggles the flag between 0 and 1 and refreshes its indicator. Any nonzero value becomes 0.
	/// </summary>
	public void setprefabAutosave()
	{
		if (PlayerPrefs.GetInt("autosave") == 0)
		{
			PlayerPrefs.SetInt("autosave",1);
		}
		else
		{
			PlayerPrefs.SetInt("autosave", 0);
		}
		SetAutoSave();
	}
	public void setprefabRightDrag()
	{
		if (PlayerPrefs.GetInt("rightdrag") == 0)
		{
			PlayerPrefs.SetInt("rightdrag", 1);
		}
		else
		{
			PlayerPrefs.SetInt("rightdrag", 0);
		}
		SetRightDrag();
	}
	public void setprefabStafftalk()
	{
		if (PlayerPrefs.GetInt("stafftalk") == 0)
		{
			PlayerPrefs.SetInt("stafftalk", 1);
		}
		else
		{
			PlayerPrefs.SetInt("stafftalk", 0);
		}
		SetStaffTalk();
	}
	public void AchievementOpen()
	{
		Achievement.SetActive(true);
	}

}
