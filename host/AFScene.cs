// The game scene: the databases and controls of one save, the shop floor, the interface panels, the
// adventure lanes and the prefabs and blank art they hand out. The parts are in AFScene*.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The objects of the game scene that the parts of its builder wire to each other.</summary>
	class AfParts
	{
		public AF af;
		public MyDbpass_Sys sys;
		public MyDbpass_User user;
		public MainControl mc;
		public ItemList item;
		public UI_shop ui;
		public GameObject canvas;
		public GameObject bubble;
		public GameObject bubbles;
		public GameObject saving;
	}

	static void AFScene()
	{
		// AF comes first: its OnEnable hands out the statics that every other script reads, after
		// the Awake of the two databases beside it has set their paths.
		GameObject game = Obj("Game");
		AfParts p = new AfParts();
		p.af = game.AddComponent<AF>();
		p.sys = game.AddComponent<MyDbpass_Sys>();
		p.sys.DBnameSys = "system.db";
		p.user = game.AddComponent<MyDbpass_User>();
		p.user.ScenceID = 2;
		p.item = game.AddComponent<ItemList>();
		p.af.usingSys = p.sys;
		p.af.usingUsers = p.user;
		p.af.usingItemlist = p.item;
		p.af.usingFomula = game.AddComponent<fomula>();
		p.af.usingStuffdbmanager = game.AddComponent<StuffDBmanager>();
		p.af.MYDBName = new List<string>(SaveSlots);
		game.AddComponent<AutoSave>();
		game.AddComponent<GCcollector>();
		game.AddComponent<UnderTestMode>();

		GameObject cam = Obj("MainCamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);

		p.mc = Obj("MainControl").AddComponent<MainControl>();
		p.af.MainControl = p.mc;
		p.mc.currentspeed = 1;
		p.mc.KC = new List<KeyCode> { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.B, KeyCode.A };
		p.mc.NPC = p.mc.gameObject.AddComponent<NPCmoveInAndTalk>();

		AudioControl audio = Obj("Audio").AddComponent<AudioControl>();
		p.af.usingAC = audio;
		audio.ASs = AfSounds(audio.gameObject, "ClickSound", "TabSound");
		audio.BGs = AfSounds(audio.gameObject, "ShopMusic0", "ShopMusic1");
		audio.AdvBGs = AfSounds(audio.gameObject, "AdvMusic0", "AdvMusic1", "AdvBossMusic", "AdvHiddenBossMusic");

		p.canvas = AfPanel("Canvas", null);
		p.ui = p.canvas.AddComponent<UI_shop>();
		p.af.Shop_UI = p.ui;
		p.bubble = EngineLoop.MakePrefab(SpeechBubble("Bubble", null));
		p.bubbles = AfPanel("Bubbles", p.canvas);

		AfShopFloor(p);
		AfHud(p);
		AfMenus(p);
		AfCraftPanel(p);
		AfStoragePanel(p);
		AfStaffPanels(p);
		AfAdventure(p);
		AfItems(p);
		// The windows that a right click or Escape closes, topmost first; 2 and 8 close through
		// their own scripts.
		p.ui.Windows = new List<GameObject>
		{
			p.mc.Overall_UI, p.ui.Skill_UI, p.ui.Gear_result, p.ui.ShopItemUpgrade, p.ui.Stuff_detail, p.ui.Stuff_Overview,
			p.ui.Craft_UI, p.ui.Mission_UI, p.ui.Advanture_result, p.ui.ShopUpgradeUI, p.ui.UI_material, p.ui.SpeedSet,
		};
	}

	/// <summary>An interface object (with a RectTransform), under a parent if one is given.</summary>
	static GameObject AfPanel(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<RectTransform>();
		return g;
	}

	static Text AfText(string name, GameObject parent)
	{
		return AfPanel(name, parent).AddComponent<Text>();
	}

	static Image AfImage(string name, GameObject parent)
	{
		Image i = AfPanel(name, parent).AddComponent<Image>();
		i.sprite = new Sprite();
		return i;
	}

	static SpriteRenderer AfSprite(string name, GameObject parent)
	{
		SpriteRenderer s = Obj(name, parent).AddComponent<SpriteRenderer>();
		s.sprite = new Sprite();
		return s;
	}

	/// <summary>Makes an object a button (with its picture) that calls these methods in turn; a null
	/// among them is left out.</summary>
	static Button AfClick(GameObject g, params UnityAction[] calls)
	{
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		foreach (UnityAction call in calls)
			if (call != null)
				b.onClick.AddListener(call);
		return b;
	}

	/// <summary>A button whose label is on the button itself.</summary>
	static Text AfButton(string name, GameObject parent, params UnityAction[] calls)
	{
		Text label = AfText(name, parent);
		AfClick(label.gameObject, calls);
		return label;
	}

	/// <summary>A button whose label is a child of it, named after it, for scripts that reach the
	/// button as the label's parent.</summary>
	static Text AfButtonLabel(string name, GameObject parent, params UnityAction[] calls)
	{
		GameObject g = AfPanel(name, parent);
		AfClick(g, calls);
		return AfText(name + "Label", g);
	}

	static List<AudioSource> AfSounds(GameObject parent, params string[] names)
	{
		List<AudioSource> list = new List<AudioSource>();
		foreach (string n in names)
			list.Add(Obj(n, parent).AddComponent<AudioSource>());
		return list;
	}

	static Scrollbar AfScrollbar(string name, GameObject parent)
	{
		return AfPanel(name, parent).AddComponent<Scrollbar>();
	}

	/// <summary>A speech bubble: its line of text (with its typing sound) and the end mark.</summary>
	static GameObject SpeechBubble(string name, GameObject parent)
	{
		GameObject g = AfPanel(name, parent);
		Text line = AfText("Speech", g);
		line.gameObject.AddComponent<AudioSource>();
		g.AddComponent<LineLocator>().Text = line.gameObject;
		Obj("End", g);
		return g;
	}

	/// <summary>The same prefab n times, for lists indexed by IDs that share one look.</summary>
	static List<GameObject> AfRepeat(GameObject prefab, int n)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < n; i++)
			list.Add(prefab);
		return list;
	}
}
