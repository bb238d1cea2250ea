// The title scene: the house, the three title buttons, the save-slot list with its delete dialog,
// the settings panel and the loading screen, around one system database.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The three save slots, the same names in every scene that opens one.</summary>
	static readonly string[] SaveSlots = { "save0.db", "save1.db", "save2.db" };

	static void TitleScene()
	{
		MyDbpass_Sys sys = Obj("SysDB").AddComponent<MyDbpass_Sys>();
		sys.DBnameSys = "system.db";
		MyDbpass_User user = Obj("UserDB").AddComponent<MyDbpass_User>();

		StartControl sc = Obj("Title").AddComponent<StartControl>();
		sc.DBsys = sys;
		sc.BGmusic = Obj("TitleMusic", sc.gameObject).AddComponent<AudioSource>();
		sc.Button = Obj("ClickSound", sc.gameObject).AddComponent<AudioSource>();
		sc.house = Obj("House").AddComponent<SpriteRenderer>();
		sc.sprites = Blanks(4);
		// The town map drifting behind the house, and the light over it.
		AfSprite("TitleMap", null).gameObject.AddComponent<MapSelfMove>();
		AfSprite("TitleLight", null).gameObject.AddComponent<BG_light>();

		// The title buttons, shown by StartControl two seconds in.
		sc.ButtonCanvas = Obj("TitleButtons");
		sc.texts = new List<Text>
		{
			MenuButton("StartButton", sc.ButtonCanvas, sc.ButtonClick, sc.StartButton),
			MenuButton("SettingButton", sc.ButtonCanvas, sc.ButtonClick, sc.Setting),
			MenuButton("ExitButton", sc.ButtonCanvas, sc.ButtonClick, sc.ExitButton),
		};
		sc.ButtonCanvas.SetActive(false);

		// The save slots, with the delete dialog over them.
		SlotChoose slots = Obj("Slots").AddComponent<SlotChoose>();
		GameObject list = slots.gameObject;
		sc.SlotCanvas = list;
		sc.SC = slots;
		slots.SC = sc;
		slots.DB = user;
		slots.DBsys = sys;
		slots.MyDBName = new List<string>(SaveSlots);
		slots.SlotNames = new List<Text>();
		slots.ButtonText0 = new List<Text>();
		slots.ButtonText1 = new List<Text>();
		for (int i = 0; i < 3; i++)
		{
			int id = i;
			slots.SlotNames.Add(MenuText("Slot" + i + "Name", list));
			slots.ButtonText0.Add(MenuButton("Slot" + i + "Start", list, sc.ButtonClick, () => slots.StartGame(id)));
			slots.ButtonText1.Add(MenuButton("Slot" + i + "Delete", list, sc.ButtonClick, () => slots.Delete(id)));
		}
		slots.ButtonText0.Add(MenuButton("SlotsBack", list, sc.ButtonClick, slots.Return));
		SaveDelete ask = Obj("DeleteAsk", list).AddComponent<SaveDelete>();
		ask.SC = slots;
		ask.texts = new List<Text>
		{
			MenuText("DeleteText", ask.gameObject),
			MenuButton("DeleteYes", ask.gameObject, sc.ButtonClick, ask.Yes),
			MenuButton("DeleteNo", ask.gameObject, sc.ButtonClick, ask.No),
		};
		slots.Choose = ask.gameObject;
		ask.gameObject.SetActive(false);
		list.SetActive(false);

		// The settings panel; Credits is the fixed label of its fifth text.
		Setting set = SettingsPanel("Settings", null, sys, sc.ButtonClick);
		sc.SettingUI = set.gameObject;
		sc.sets = set;
		slots.sets = set;
		set.SC = sc;

		sc.loading = slots.Loading = LoadingScreen();
	}

	/// <summary>The loading screen (hidden): a caption, a bar that fills and a changing picture.</summary>
	static GameObject LoadingScreen()
	{
		Loading l = Obj("Loading").AddComponent<Loading>();
		l.LoadText = MenuText("LoadText", l.gameObject);
		GameObject bar = Obj("LoadBar", l.gameObject);
		bar.AddComponent<RectTransform>();
		l.bar = bar.AddComponent<Image>();
		l.Slame = Obj("LoadPicture", l.gameObject).AddComponent<Image>();
		l.slamesprites = Blanks(4);
		l.gameObject.SetActive(false);
		return l.gameObject;
	}

	/// <summary>A label.</summary>
	static Text MenuText(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	/// <summary>A button that calls these methods in turn when clicked; its label is on the same object.</summary>
	static Text MenuButton(string name, GameObject parent, params UnityAction[] calls)
	{
		Text label = MenuText(name, parent);
		AfClick(label.gameObject, calls);
		return label;
	}

	/// <summary>The settings panel (hidden), its texts in the order of their Language rows (190..197),
	/// the fifth the Credits button; the panel itself hides the resolution row and the right-drag
	/// switch. Each of its buttons calls click first, where there is one (the title's click sound).</summary>
	static Setting SettingsPanel(string name, GameObject parent, MyDbpass_Sys sys, UnityAction click)
	{
		Setting set = AfPanel(name, parent).AddComponent<Setting>();
		GameObject panel = set.gameObject;
		set.Sys = sys;
		GameObject row = AfPanel("ResolutionRow", panel);
		Text credits = AfButton("CreditButton", panel, click, set.CreditButton);
		credits.text = "Credits";
		set.texts = new List<Text>
		{
			AfText("SettingTitle", panel),
			AfText("LanguageLabel", panel),
			AfText("MusicLabel", panel),
			AfText("SfxLabel", panel),
			AfText("ResolutionLabel", row),
			credits,
			AfButton("DefaultButton", panel, click, set.Default),
			AfButton("ConfirmButton", panel, click, set.Confirm),
		};
		set.language = MenuDropdown("Language", panel, "English", "简体中文", "繁體中文", "日本語");
		set.language.onValueChanged.AddListener(v => set.ChangeLanguage());
		set.Music = AfScrollbar("MusicBar", panel);
		set.SFX = AfScrollbar("SfxBar", panel);
		set.Resolution = MenuDropdown("Resolution", row);
		set.Resolution.onValueChanged.AddListener(v => set.ChangeResolution());
		set.SwitchButtonTexts = new List<Text>
		{
			AfButton("AutosaveSwitch", panel, click, set.setprefabAutosave),
			AfButton("RightDragSwitch", panel, click, set.setprefabRightDrag),
			AfButton("StaffTalkSwitch", panel, click, set.setprefabStafftalk),
		};
		set.autosave = AfImage("AutosaveCheck", set.SwitchButtonTexts[0].gameObject);
		set.rightdrag = AfImage("RightDragCheck", set.SwitchButtonTexts[1].gameObject);
		set.stafftalk = AfImage("StaffTalkCheck", set.SwitchButtonTexts[2].gameObject);
		AfButton("SettingClose", panel, click, set.Close).text = "X";
		set.Credit = AfPanel("Credits", panel);
		AfButton("CreditClose", set.Credit, click, () => set.Credit.SetActive(false)).text = "X";
		set.Credit.SetActive(false);
		panel.SetActive(false);
		return set;
	}

	/// <summary>A drop-down list showing its choice in a label on the same object.</summary>
	static Dropdown MenuDropdown(string name, GameObject parent, params string[] options)
	{
		Dropdown d = Obj(name, parent).AddComponent<Dropdown>();
		d.captionText = d.gameObject.AddComponent<Text>();
		foreach (string o in options)
			d.options.Add(new Dropdown.OptionData(o));
		d.RefreshShownValue();
		return d;
	}

	/// <summary>Blank pictures standing for art.</summary>
	static List<Sprite> Blanks(int n)
	{
		List<Sprite> list = new List<Sprite>();
		for (int i = 0; i < n; i++)
			list.Add(new Sprite());
		return list;
	}
}
