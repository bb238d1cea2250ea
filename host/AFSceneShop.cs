// The game scene's shop floor: walls and floors, the stations and chests with their levels, the
// buttons over them, the boss, the staff, the customers and the pets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The shop floor, in world units around the screen's centre: the entrance at the bottom, the
	// customers' place 138 above it with the boss behind the counter, and four slots per station
	// kind.
	static readonly Vector3 AfEntrance = new Vector3(0, -150, 0);

	static List<Vector3> AfRow(float x, float y)
	{
		List<Vector3> row = new List<Vector3>();
		for (int i = 0; i < 4; i++)
			row.Add(new Vector3(x + 60 * i, y, 0));
		return row;
	}

	static void AfShopFloor(AfParts p)
	{
		EventControl ec = Obj("Events").AddComponent<EventControl>();
		ec.Positions = new List<Vector3> { AfEntrance };
		p.af.eventcontrol = ec;

		GameObject back = AfPanel("ShopBackground", p.canvas);
		p.ui.Shop_Background = new List<Image>();
		foreach (string n in new[] { "Wall", "Floor0", "Floor1", "Floor2", "Rug0", "Rug1", "Rug2", "Fence0", "Fence1" })
			p.ui.Shop_Background.Add(AfImage(n, back));

		ShopItemGenerator gen = Obj("ShopItems").AddComponent<ShopItemGenerator>();
		p.ui.ShopItemGenerator = gen.gameObject;
		gen.furnace = AfStations("Furnace", 0, "CraftItem");
		gen.forge = AfStations("Forge", 1, "CraftItem");
		gen.handwork = AfStations("Handwork", 2, "CraftItem");
		gen.magic = AfStations("Magic", 3, "CraftItem");
		gen.horse = AfStations("Horse", 4, "hay");
		gen.chest = new List<GameObject>();
		for (int lv = 1; lv <= 5; lv++)
			gen.chest.Add(AfChest(lv, p));
		gen.others = new List<GameObject> { AfScenery("Counter", false, p), AfScenery("Clock", true, p), AfScenery("Board", false, p) };
		gen.furnace_position = AfRow(-220, 110);
		gen.forge_position = AfRow(40, 110);
		gen.handwork_position = AfRow(-220, 10);
		gen.magic_position = AfRow(40, 10);
		gen.horse_position = AfRow(-220, -90);
		gen.chest_position = AfRow(60, -90);
		gen.Others_position = new List<Vector3> { new Vector3(0, 26, 0), new Vector3(-240, 150, 0), new Vector3(240, 150, 0) };

		// One button per station slot (kind * 4 + slot), moved onto the station when it is built,
		// then the boss's and the pet's.
		GameObject buttons = AfPanel("ShopButtons", p.canvas);
		p.ui.ShopItemButtons = new List<Button>();
		for (int i = 0; i < 24; i++)
		{
			ShopItemButton sib = AfPanel(AF.ItemName[i / 4] + (i % 4), buttons).AddComponent<ShopItemButton>();
			sib.ID = i;
			p.ui.ShopItemButtons.Add(AfClick(sib.gameObject, sib.click));
		}
		p.ui.ShopItemButtons.Add(AfButton("Boss", buttons, p.ui.ShowBossClicked).GetComponent<Button>());
		p.ui.ShopItemButtons[24].transform.position = gen.Others_position[0] + new Vector3(0, -18, 0);
		p.ui.ShopItemButtons.Add(AfButton("Pet", buttons, p.ui.PetOnClick).GetComponent<Button>());

		// The characters by ID: 0-1 the boss, 2-59 the staff, 100-163 the customers.
		p.item.Char_prefab = new List<GameObject>();
		for (int i = 0; i < 164; i++)
		{
			string n = i < 2 ? "Boss" : (i < 60 ? "Staff" : "Customer");
			GameObject c = i < 60 ? AfCharacter(n + i, i >= 2, p) : AfCustomer(n + i, p);
			p.item.Char_prefab.Add(EngineLoop.MakePrefab(c));
		}
		p.item.Pets_prefab = new List<GameObject>();
		for (int i = 0; i < 8; i++)
		{
			GameObject pet = AfCharacter("Pet" + i, false, p);
			PetAnimator pa = pet.AddComponent<PetAnimator>();
			pa.CA = pet.GetComponent<CharacterAnimator>();
			pa.PetOriginalPosition = new Vector3(-60, -130, 0);
			pa.horzontal = 30;
			pa.horzontalNumMax = 4;
			pa.vertical = 20;
			pa.verticalNumMax = 2;
			p.item.Pets_prefab.Add(EngineLoop.MakePrefab(pet));
		}
	}

	/// <summary>A character: its picture, its walks, the poses it plays and its motion.</summary>
	static GameObject Character(string name, params string[] poses)
	{
		GameObject g = AfSprite(name, null).gameObject;
		CharacterAnimator ca = g.AddComponent<CharacterAnimator>();
		ca.Sprite_front = Blanks(3);
		ca.Sprite_back = Blanks(3);
		ca.Sprite_left = Blanks(3);
		ca.Sprite_right = Blanks(3);
		ca.PoseNames = new List<string>(poses);
		ca.PoseSprites = Blanks(poses.Length);
		g.AddComponent<Self_randommove>();
		return g;
	}

	/// <summary>A character of the shop: its hands, speech bubble and shaking too; staff can be
	/// dragged between stations.</summary>
	static GameObject AfCharacter(string name, bool staff, AfParts p)
	{
		GameObject g = Character(name, "surprise", "pose", "laugh", "bad", "right_hand", "magic_start", "magic_end");
		CharacterAnimator ca = g.GetComponent<CharacterAnimator>();
		ca.LeftHandWeapon = AfHand("LeftHand", g, true);
		ca.RightHandWeapon = AfHand("RightHand", g, false);
		ca.LeftleftHandWeapon = AfHand("LeftLeftHand", g, true);
		AfSpeaker(g, p);
		g.AddComponent<Self_shaking>();
		g.AddComponent<SpriteOutline>().enabled = false;
		if (staff)
		{
			g.tag = "Player";
			g.AddComponent<BoxCollider2D>().size = new Vector2(16, 24);
			g.AddComponent<StuffDrag>().Dragable = true;
		}
		return g;
	}

	/// <summary>A customer, who speaks in a bubble of its own, kept under a hidden holder: clicking
	/// the bubble pays at once through its VoiceControl, which holds the customer's NPCClass (when the
	/// customer comes the game adds one more and takes the first, this one).</summary>
	static GameObject AfCustomer(string name, AfParts p)
	{
		GameObject g = AfCharacter(name, false, p);
		GameObject bubble = SpeechBubble("CustomerBubble", Obj("BubbleHolder", g));
		bubble.transform.parent.gameObject.SetActive(false);
		VoiceControl vc = bubble.AddComponent<VoiceControl>();
		vc.nc = g.AddComponent<NPCClass>();
		AfClick(bubble, vc.Click);
		g.GetComponent<CharacterSpeak>().Lines = bubble;
		return g;
	}

	/// <summary>Lets a character or thing say lines in bubbles.</summary>
	static void AfSpeaker(GameObject g, AfParts p)
	{
		CharacterSpeak cs = g.AddComponent<CharacterSpeak>();
		cs.Lines = p.bubble;
		cs.Canvas = p.bubbles;
	}

	/// <summary>A hand: it swings, and its child shows what it holds.</summary>
	static GameObject AfHand(string name, GameObject owner, bool left)
	{
		GameObject hand = Obj(name, owner);
		Weaponwave w = hand.AddComponent<Weaponwave>();
		w.left = left;
		SpriteRenderer item = AfSprite(name + "Item", hand);
		item.gameObject.AddComponent<SpriteOutline>().enabled = false;
		item.gameObject.AddComponent<AutoSorting>().MySprite = item;
		return hand;
	}

	/// <summary>The three levels of one station kind, each its own prefab.</summary>
	static List<GameObject> AfStations(string name, int code, string tag)
	{
		List<GameObject> levels = new List<GameObject>();
		for (int lv = 1; lv <= 3; lv++)
			levels.Add(EngineLoop.MakePrefab(AfStation(name + lv, code, tag)));
		return levels;
	}

	static GameObject AfStation(string name, int code, string tag)
	{
		GameObject g = AfSprite(name, null).gameObject;
		g.tag = tag;
		CraftControl cc = g.AddComponent<CraftControl>();
		cc.ItemCode = code;
		// LP: where the worker stands; its box catches a dragged worker (who hangs below the
		// pointer) and is switched on only while one is dragged.
		cc.LP = Obj(name + "LP", g);
		cc.LP.tag = "LP";
		cc.LP.transform.localPosition = new Vector3(0, -10, 0);
		BoxCollider2D box = cc.LP.AddComponent<BoxCollider2D>();
		box.size = new Vector2(50, 100);
		box.offset = new Vector2(0, -40);
		box.enabled = false;
		cc.bar = Obj(name + "Bar", g);
		cc.bar_rate = AfSprite(name + "BarRate", cc.bar).gameObject;
		cc.bar1 = Obj(name + "Bar1", g);
		cc.bar1_rate = AfSprite(name + "Bar1Rate", cc.bar1).gameObject;
		cc.AdvSuccess = AfSprite(name + "Success", g).gameObject;
		cc.AdvFailed = AfSprite(name + "Failed", g).gameObject;
		cc.display = AfSprite(name + "Display", g);
		cc.display.gameObject.AddComponent<SpriteOutline>().enabled = false;
		cc.Base = AfSprite(name + "Base", g).gameObject;
		cc.Base.SetActive(false);
		if (code == 4)
		{
			cc.bar.SetActive(false);
			cc.bar1.SetActive(false);
		}
		cc.AdvSuccess.SetActive(false);
		cc.AdvFailed.SetActive(false);
		switch (code)
		{
			case 0:
				FurnaceAnimator fa = g.AddComponent<FurnaceAnimator>();
				fa.LeftObject = AfPop(name + "Left", g);
				fa.RightObject = AfPop(name + "Right", g);
				fa.Partical = Obj(name + "Fire", g);
				fa.Partical.SetActive(false);
				fa.ASgrab = g.AddComponent<AudioSource>();
				fa.ASheavy = fa.ASgrab;
				fa.ASfire = fa.ASgrab;
				break;
			case 1:
				ForgeAnimator fo = g.AddComponent<ForgeAnimator>();
				fo.Partical0 = new Vector3(-8, 4, 0);
				fo.Partical1 = new Vector3(8, 4, 0);
				fo.heat = AfSprite(name + "Heat", g).gameObject;
				fo.harmer = new Sprite();
				fo.CraftGear = AfSprite(name + "Gear", g).gameObject;
				fo.Forge = g.AddComponent<AudioSource>();
				fo.Smoke = fo.Forge;
				break;
			case 2:
				CraftTableAnimator ct = g.AddComponent<CraftTableAnimator>();
				ct.Saw = AfSprite(name + "Saw", g).gameObject;
				ct.Saw_prefab = new Sprite();
				ct.Wood = AfSprite(name + "Wood", g).gameObject;
				ct.Box = AfPop(name + "Box", g);
				ct.Bottle = AfPop(name + "Bottle", g);
				ct.Bottle_prefab = new Sprite();
				ct.ASWood = g.AddComponent<AudioSource>();
				ct.ASGrab = ct.ASWood;
				ct.ASBuble = ct.ASWood;
				break;
			case 3:
				MagicAnimator ma = g.AddComponent<MagicAnimator>();
				ma.Partical0 = Obj(name + "Glow0", g);
				ma.Partical1 = Obj(name + "Glow1", g);
				ma.Partical0.SetActive(false);
				ma.Partical1.SetActive(false);
				ma.RotateCenter = Obj(name + "Center", g).transform;
				ma.RotateCenter.localPosition = new Vector3(0, 12, 0);
				ma.MagicDefult = Obj(name + "CrystalHome", g).transform;
				ma.MagicDefult.localPosition = new Vector3(10, 12, 0);
				ma.Crystal = AfSprite(name + "Crystal", g).gameObject;
				ma.Crystal.transform.localPosition = ma.MagicDefult.localPosition;
				ma.Crystal.AddComponent<Self_randommove>().RotateCenter = ma.RotateCenter;
				ma.Gear = AfSprite(name + "Gear", g).gameObject;
				ma.Gear.AddComponent<SpriteOutline>().enabled = false;
				ma.Gear.AddComponent<Self_randommove>().RotateCenter = ma.RotateCenter;
				ma.ASdrak = g.AddComponent<AudioSource>();
				ma.ASice = ma.ASdrak;
				ma.ASLongDark = ma.ASdrak;
				ma.ASFire = ma.ASdrak;
				break;
			case 4:
				HayAnimator ha = g.AddComponent<HayAnimator>();
				ha.horse_defult = new Vector3(14, 0, 0);
				ha.horse_goout = new Vector3(-60, -20, 0);
				ha.Stuff_goout = new Vector3(-60, -20, 0);
				ha.horse = AfSprite(name + "Pony", g).gameObject;
				ha.horse.transform.localPosition = ha.horse_defult;
				ha.horse.AddComponent<Self_randommove>();
				HorseAnimator hor = ha.horse.AddComponent<HorseAnimator>();
				hor.Sprite_left = Blanks(3);
				hor.Sprite_right = Blanks(3);
				hor.Sprite_front = Blanks(3);
				hor.speed = 0.25f;
				hor.horse1 = ha.horse.AddComponent<AudioSource>();
				ha.horse0 = g.AddComponent<AudioSource>();
				ha.horse1 = hor.horse1;
				AdvantureControl ac = g.AddComponent<AdvantureControl>();
				ac.StuffPosition_origin = new Vector3(-40, 0, 0);
				ac.StuffPosition_normal = new Vector3(60, 0, 0);
				ac.ItemLocations = new List<Vector3>();
				for (int i = 0; i < 13; i++)
					ac.ItemLocations.Add(new Vector3(20 + 40 * i, 0, 0));
				GameObject loot = AfSprite(name + "Loot", null).gameObject;
				loot.AddComponent<Self_localLerp>();
				ac.Item_prefab = EngineLoop.MakePrefab(loot);
				break;
		}
		return g;
	}

	/// <summary>A picture that pops in size when switched on (its Self_resize starts off).</summary>
	static GameObject AfPop(string name, GameObject parent)
	{
		GameObject g = AfSprite(name, parent).gameObject;
		g.AddComponent<Self_resize>().enabled = false;
		return g;
	}

	/// <summary>A storage chest of one level: it opens, talks now and then and shows when full.</summary>
	static GameObject AfChest(int level, AfParts p)
	{
		GameObject g = AfSprite("Chest" + level, null).gameObject;
		g.tag = "Chest";
		ChestOnclick co = g.AddComponent<ChestOnclick>();
		co.Sprites = Blanks(4);
		co.Full = AfSprite("Chest" + level + "Full", g).gameObject;
		co.Full.SetActive(false);
		g.AddComponent<AudioSource>();
		g.AddComponent<Self_resize>().enabled = false;
		AfSpeaker(g, p);
		return EngineLoop.MakePrefab(g);
	}

	/// <summary>Fixed furniture of the shop; the clock talks now and then.</summary>
	static GameObject AfScenery(string name, bool clock, AfParts p)
	{
		GameObject g = AfSprite(name, null).gameObject;
		if (clock)
		{
			AfSpeaker(g, p);
			g.AddComponent<ClockSpeakControl>();
		}
		return EngineLoop.MakePrefab(g);
	}
}
