// The game scene's screen furniture and menus: money and news line, the main buttons and their
// "new" marks, the move and speed controls, the tutorial and message dialogs, the achievement
// pop-up and list, the shop window (stations, decorations, boss skills), the missions, the
// materials, the pause menu with its quit question and the settings.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void AfHud(AfParts p)
	{
		UI_shop ui = p.ui;
		GameObject hud = AfPanel("Hud", p.canvas);
		ui.money = AfText("Money", hud);
		ui.Info = AfText("Info", hud);

		// The main buttons, in the order UI_shop.tutorial unlocks them by index.
		ui.MyGameobjects = new List<GameObject>
		{
			AfButton("PauseButton", hud, ui.ButtonPurse).gameObject,
			AfButton("MaterialsButton", hud, ui.ButtonMaterial).gameObject,
			AfButton("StaffButton", hud, ui.ButtonStuff).gameObject,
			AfButton("BookButton", hud, ui.ButtonEnemy).gameObject,
			AfButton("ShopButton", hud, ui.ButtonShop).gameObject,
			AfButton("MissionButton", hud, ui.ButtonMission).gameObject,
			AfButton("AdventureButton", hud, ui.GotoAdvanture).gameObject,
		};
		ui.button_move = AfButton("MoveButton", hud, ui.DragModeStart).gameObject;
		ui.moveSprite = ui.button_move.GetComponent<Image>();
		ui.movesIcon = Blanks(2);
		ui.Stuff_new = AfImage("StaffNew", ui.MyGameobjects[2]).gameObject;
		ui.Book_new = AfImage("BookNew", ui.MyGameobjects[3]).gameObject;
		ui.Shop_new = AfImage("ShopNew", ui.MyGameobjects[4]).gameObject;
		ui.Mission_new = AfImage("MissionNew", ui.MyGameobjects[5]).gameObject;
		ui.Advanture_new = AfImage("AdventureNew", ui.MyGameobjects[6]).gameObject;
		ui.Move_new = AfImage("MoveNew", ui.button_move).gameObject;

		// The clock opens the speed picker, which closes itself after five seconds.
		ui.Clock = AfButton("ClockButton", hud, ui.ShowClock).gameObject;
		ui.SpeedSet = AfPanel("Speed", hud);
		ui.tc = ui.SpeedSet.AddComponent<TimeControl>();
		ui.tc.sprites = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			int speed = i;
			GameObject b = AfButton("Speed" + (i + 1), ui.SpeedSet, () => ui.tc.SetSpeed(speed)).gameObject;
			GameObject mark = AfSprite("Speed" + (i + 1) + "Picture", b).gameObject;
			mark.AddComponent<SpriteOutline>().enabled = false;
			ui.tc.sprites.Add(mark);
		}
		ui.SpeedSet.SetActive(false);

		p.saving = AfImage("Saving", hud).gameObject;
		p.saving.SetActive(false);
		ui.Save = p.saving;
		p.user.Save = p.saving;
		p.af.gameObject.GetComponent<AutoSave>().save = p.saving;

		GameObject coin = AfSprite("PetCoin", null).gameObject;
		coin.AddComponent<AudioSource>();
		ui.PetCoin = EngineLoop.MakePrefab(coin);
		GameObject plus = AfText("ItemPlus", null).gameObject;
		plus.AddComponent<Self_moveup>();
		AfSprite("ItemPlusIcon", plus).gameObject.AddComponent<SpriteOutline>().enabled = false;
		ui.ItemPlusPrefab = EngineLoop.MakePrefab(plus);

		// The tutorial page, with a question before it is closed for good.
		TutorUI tutor = AfPanel("Tutorial", p.canvas).AddComponent<TutorUI>();
		ui.Tutor_UI = tutor.gameObject;
		p.mc.Tutor = tutor;
		tutor.TutorText = AfText("TutorialText", tutor.gameObject);
		ui.Tutor_UI_text = tutor.TutorText;
		tutor.leftB = AfButton("TutorialBack", tutor.gameObject, () => tutor.ResetTutor(-1)).GetComponent<Button>();
		tutor.rightB = AfButton("TutorialNext", tutor.gameObject, () => tutor.ResetTutor(1)).GetComponent<Button>();
		AfButton("TutorialClose", tutor.gameObject, tutor.ShowWarning);
		tutor.Warning = AfPanel("TutorialCloseAsk", tutor.gameObject);
		AfText("TutorialCloseQuestion", tutor.Warning).text = "Close the tutorial?";
		AfButton("TutorialCloseYes", tutor.Warning, tutor.Close).text = "Yes";
		AfButton("TutorialCloseNo", tutor.Warning, tutor.CloseWarning).text = "No";
		tutor.Warning.SetActive(false);

		// The message dialog of MainControl.ShowOverallUI; its button closes it.
		UI_overall overall = AfPanel("Message", p.canvas).AddComponent<UI_overall>();
		p.mc.Overall_UI = overall.gameObject;
		overall.title = AfText("MessageTitle", overall.gameObject);
		overall.main = AfText("MessageText", overall.gameObject);
		overall.button = AfButton("MessageOK", overall.gameObject, () => overall.gameObject.SetActive(false));
		overall.gameObject.SetActive(false);

		// The achievement pop-up, shown and hidden through its animator's "Show": its card is on
		// screen while "Show" is on, as the game's slide-in animation has it.
		Achievement ach = AfPanel("AchievementPopup", p.canvas).AddComponent<Achievement>();
		AfShownWhile shown = ach.gameObject.AddComponent<AfShownWhile>();
		shown.animator = ach.gameObject.AddComponent<Animator>();
		shown.card = AfPanel("AchievementCard", ach.gameObject);
		shown.card.SetActive(false);
		ach.steam = ach.gameObject.AddComponent<Steam>();
		ach.Icon = AfImage("AchievementIcon", shown.card);
		ach.text_name = AfText("AchievementName", shown.card);
		ach.text_detail = AfText("AchievementText", shown.card);
		ach.AchIcon = Blanks(131);
		p.af.usingach = ach;
		p.mc.Achieve = ach;
	}

	static void AfMenus(AfParts p)
	{
		UI_shop ui = p.ui;

		// The shop window: stations and chests to buy, decorations, and the boss's skills.
		ShopUpgradeUI shop = AfPanel("ShopWindow", p.canvas).AddComponent<ShopUpgradeUI>();
		ui.ShopUpgradeUI = shop.gameObject;
		shop.tabs = new List<Button>();
		string[] tabs = { "ShopTabStations", "ShopTabDecorations", "ShopTabSkills" };
		for (int i = 0; i < tabs.Length; i++)
		{
			int tab = i;
			shop.tabs.Add(AfButton(tabs[i], shop.gameObject, () => shop.SetTab(tab)).GetComponent<Button>());
		}
		AfButton("ShopClose", shop.gameObject, shop.close);
		shop.Frames = new List<GameObject> { AfBuyFrame(shop.gameObject), AfDecorationFrame(shop.gameObject), AfBossSkillFrame(shop.gameObject) };
		foreach (GameObject f in shop.Frames)
			f.SetActive(false);
		shop.gameObject.SetActive(false);

		// The missions, by kind in tabs, each card with its hand-in and hint buttons.
		ui.Mission_UI = AfPanel("Missions", p.canvas);
		MissionDisplay md = AfPanel("MissionList", ui.Mission_UI).AddComponent<MissionDisplay>();
		md.UI_Mission = ui.Mission_UI;
		md.Scrollbar = AfScrollbar("MissionScroll", ui.Mission_UI).gameObject;
		md.Buttons = new List<Button>();
		string[] kinds = { "Story", "Requests" };
		for (int i = 0; i < 2; i++)
		{
			int tab = i;
			Text label = AfButton("MissionTab" + i, ui.Mission_UI, () => md.Reset(tab));
			label.text = kinds[i];
			md.Buttons.Add(label.GetComponent<Button>());
		}
		AfButton("MissionClose", ui.Mission_UI, md.Close);
		GameObject card = AfPanel("MissionCard", null);
		Mission m = card.AddComponent<Mission>();
		m.MissionName = AfText("MissionName", card);
		m.MissionDetail = AfText("MissionDetail", card);
		m.Reward = AfText("MissionReward", card);
		m.Value = AfText("MissionProgress", card);
		m.Time = AfText("MissionTime", card);
		m.Character = AfImage("MissionGiver", card);
		Text deliver = AfButton("Deliver", card, m.Deliver);
		deliver.text = "Deliver";
		m.deliver = deliver.GetComponent<Button>();
		AfButton("MissionHint", card, m.ShowDetail).text = "Hint";
		md.prefab = EngineLoop.MakePrefab(card);
		ui.Mission_UI.SetActive(false);

		// The materials in stock, one row each.
		DisplayAllMaterial mats = AfPanel("Materials", p.canvas).AddComponent<DisplayAllMaterial>();
		ui.UI_material = mats.gameObject;
		mats.Scrollbar = AfScrollbar("MaterialScroll", mats.gameObject).gameObject;
		mats.scrollRect = mats.gameObject.AddComponent<ScrollRect>();
		AfButton("MaterialsClose", mats.gameObject, mats.Close);
		GameObject row = AfPanel("MaterialRow", null);
		MaterialPrefab mp = row.AddComponent<MaterialPrefab>();
		mp.material = AfImage("MaterialPicture", row);
		mp.name = AfText("MaterialName", row);
		mp.number = AfText("MaterialCount", row);
		mats.prefab = EngineLoop.MakePrefab(row);
		mats.gameObject.SetActive(false);

		// The pause menu: resume, save, settings, and back to the title or out, after a question.
		Purse purse = AfPanel("Pause", p.canvas).AddComponent<Purse>();
		ui.Purse_UI = purse.gameObject;
		purse.AS = p.af.gameObject.GetComponent<AutoSave>();
		purse.save = p.saving;
		AfButton("Resume", purse.gameObject, purse.Resume).text = "Resume";
		AfButton("SaveGame", purse.gameObject, purse.Save).text = "Save";
		AfButton("Settings", purse.gameObject, purse.Setting).text = "Settings";
		AfButton("ToTitle", purse.gameObject, () => purse.ActAsk(0)).text = "To title";
		AfButton("ExitGame", purse.gameObject, () => purse.ActAsk(1)).text = "Exit";
		purse.SaveCom = AfPanel("SaveDone", purse.gameObject);
		purse.SaveText = AfText("SaveText", purse.SaveCom);
		purse.SaveFinish = AfImage("SaveFinish", purse.SaveCom).gameObject;
		QuitAsk ask = AfPanel("QuitAsk", p.canvas).AddComponent<QuitAsk>();
		ask.purse = purse;
		ask.texts = new List<Text>
		{
			AfText("QuitQuestion", ask.gameObject),
			AfButton("QuitYes", ask.gameObject, ask.Yes),
			AfButton("QuitNo", ask.gameObject, ask.No),
		};
		ask.gameObject.SetActive(false);
		purse.Ask = ask.gameObject;
		p.mc.Quit = ask.gameObject;
		purse.SettingUI = AfSettings(p);
		ui.UI_setting = purse.SettingUI;
		purse.gameObject.SetActive(false);
	}

	/// <summary>The stations (rows 0-4) and chests (rows 5-8) for sale.</summary>
	static GameObject AfBuyFrame(GameObject parent)
	{
		GameObject f = AfPanel("ShopStations", parent);
		Shop_item_purchase sip = f.AddComponent<Shop_item_purchase>();
		sip.Scrollbar = AfScrollbar("ShopStationsScroll", f).gameObject;
		sip.Descriptions = new List<Text>();
		sip.Prices = new List<Text>();
		sip.Buttons = new List<Button>();
		sip.Displays = new List<Image>();
		for (int i = 0; i < 9; i++)
		{
			int id = i;
			string n = "Buy" + (i < 5 ? AF.ItemName[i] : AF.ItemName[5] + (i - 5));
			sip.Descriptions.Add(AfText(n + "Text", f));
			Text price = AfButtonLabel(n, f, () => sip.Purchase(id));
			sip.Prices.Add(price);
			sip.Buttons.Add(price.transform.parent.GetComponent<Button>());
			if (i >= 5)
				sip.Displays.Add(AfImage(n + "Picture", f));
		}
		return f;
	}

	/// <summary>Eight decoration places (wall, three floors, three rugs, fence), each with four
	/// groups of two choices that later missions unlock.</summary>
	static GameObject AfDecorationFrame(GameObject parent)
	{
		GameObject f = AfPanel("ShopDecorations", parent);
		f.AddComponent<Shop_decoration>().Scrollbar = AfScrollbar("ShopDecorationsScroll", f).gameObject;
		string[] places = { "Wall", "Floor0", "Floor1", "Floor2", "Rug0", "Rug1", "Rug2", "Fence" };
		for (int d = 0; d < places.Length; d++)
		{
			DecorationDisplay dd = AfPanel(places[d] + "Choices", f).AddComponent<DecorationDisplay>();
			dd.DecoID = d;
			dd.Onuse = new Sprite();
			dd.Offuse = new Sprite();
			List<GameObject>[] groups = new List<GameObject>[4];
			for (int gi = 0; gi < 4; gi++)
			{
				groups[gi] = new List<GameObject>();
				for (int k = 0; k < 2; k++)
				{
					int flat = gi * 2 + k;
					GameObject choice = AfButton(places[d] + "Deco" + flat, dd.gameObject, () => dd.Click(flat)).gameObject;
					AfImage("new", choice);
					groups[gi].Add(choice);
				}
			}
			dd.Decoration0 = groups[0];
			dd.Decoration1 = groups[1];
			dd.Decoration2 = groups[2];
			dd.Decoration3 = groups[3];
		}
		return f;
	}

	/// <summary>The boss's skills: rows 0-4 show skills 4, 0, 1, 2, 3, then skill 5 and the busy
	/// day.</summary>
	static GameObject AfBossSkillFrame(GameObject parent)
	{
		GameObject f = AfPanel("ShopSkills", parent);
		Shop_Boss_skills bs = f.AddComponent<Shop_Boss_skills>();
		bs.Scrollbar = AfScrollbar("ShopSkillsScroll", f).gameObject;
		bs.Skill_name = new List<Text>();
		bs.Skill_detail = new List<Text>();
		bs.Price = new List<Text>();
		int[] skill = { 4, 0, 1, 2, 3, 5, 6 };
		for (int i = 0; i < 7; i++)
		{
			int id = skill[i];
			bs.Skill_name.Add(AfText("BossSkill" + i + "Name", f));
			bs.Skill_detail.Add(AfText("BossSkill" + i + "Text", f));
			bs.Price.Add(AfButtonLabel("LearnSkill" + i, f, () => bs.Purchase(id)));
		}
		return f;
	}

	/// <summary>The settings panel of the game, with the achievement list behind one of its
	/// buttons.</summary>
	static GameObject AfSettings(AfParts p)
	{
		Setting set = SettingsPanel("SettingsPanel", p.canvas, p.sys, null);
		GameObject panel = set.gameObject;
		set.texts[5] = AfButton("AchievementsButton", panel, set.AchievementOpen);

		DisplayAllAchievements list = AfPanel("Achievements", p.canvas).AddComponent<DisplayAllAchievements>();
		list.Parent = list.gameObject;
		list.Scrollbar = AfScrollbar("AchievementScroll", list.gameObject).gameObject;
		list.Scrollbar.SetActive(false);
		AfButton("AchievementsClose", list.gameObject, list.Close);
		GameObject entry = AfPanel("AchievementRow", null);
		AchievementPrefab ap = entry.AddComponent<AchievementPrefab>();
		ap.AchImage = AfImage("AchievementRowIcon", entry);
		ap.achname = AfText("AchievementRowName", entry);
		ap.achdetail = AfText("AchievementRowText", entry);
		ap.Finished = AfText("AchievementRowState", entry);
		list.prefab = EngineLoop.MakePrefab(entry);
		list.gameObject.SetActive(false);
		set.Achievement = list.gameObject;
		return panel;
	}
}

/// <summary>Keeps a card on screen while an animator's bool "Show" is on, for pop-ups that the game
/// slides in and out through their animation.</summary>
class AfShownWhile : MonoBehaviour
{
	public Animator animator;
	public GameObject card;

	void Update()
	{
		card.SetActive(animator.GetBool("Show"));
	}
}
