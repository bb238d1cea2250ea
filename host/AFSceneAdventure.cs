// The game scene's adventure page (four lanes, one per stable, above the shop until it is shown),
// the adventure result window, and the asset lists of AF.item with their prefabs: encounters,
// backgrounds, effects, sounds and blank pictures.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void AfAdventure(AfParts p)
	{
		UI_shop ui = p.ui;
		// The page is moved off screen rather than set inactive, so UI_advanture on it stays
		// enabled while the shop is shown.
		UI_advanture ua = AfPanel("Adventure", p.canvas).AddComponent<UI_advanture>();
		GameObject page = ua.gameObject;
		// The one page object goes into two UI_shop fields, Adv_UI and Advanture, so both refer to
		// the same object.
		ui.Adv_UI = page;
		ui.Advanture = page;
		// Screen.height is read once here, so the page sits one screen height above the origin as
		// the screen measured at build time.
		page.transform.position = new Vector3(0, Screen.height, 0);
		ua.Hint = AfText("AdventureHint", page);
		AfButton("BackToShop", page, ui.GotoShop);
		// Four null slots make ACs indexable by lane, 0 to 3, before any control is put in them.
		ua.ACs = new List<AdvantureControl> { null, null, null, null };
		ua.AdvantureBase = new List<GameObject>();
		ua.Advanture = new List<GameObject>();
		ua.Info = new List<Text>();
		ua.Button_text = new List<Text>();
		ua.Mission_text = new List<Text>();
		ua.HPbar0 = new List<GameObject>();
		ua.HPbar1 = new List<GameObject>();
		ua.ItemLocator = new List<GameObject>();
		ua.BGsLocator = new List<GameObject>();
		ua.Images0 = new List<GameObject>();
		ua.Images1 = new List<GameObject>();
		ua.WinsLight = new List<GameObject>();
		ua.LoseLight = new List<GameObject>();
		// Each pass adds exactly one entry to every per-lane list, so index i in any of them names
		// the same lane.
		for (int i = 0; i < 4; i++)
		{
			// The lambda below captures this copy; capturing i itself would share the loop
			// variable, and all four buttons would call CallAdvantureResult(4).
			int lane = i;
			string n = "Lane" + i;
			ua.Images0.Add(AfImage(n + "Back", page).gameObject);
			ua.Images1.Add(AfImage(n + "Frame", page).gameObject);
			GameObject b = Obj(n + "Base", page);
			// Lanes step down by 80 units: lanes 0 to 3 sit at y = 120, 40, -40 and -120.
			b.transform.localPosition = new Vector3(0, 120 - 80 * i, 0);
			ua.AdvantureBase.Add(b);
			// Ground and Loot hang under the lane's base and move with it; the other lane parts
			// hang under page or run.
			ua.BGsLocator.Add(Obj(n + "Ground", b));
			ua.ItemLocator.Add(Obj(n + "Loot", b));
			GameObject run = AfPanel(n + "Run", page);
			ua.Advanture.Add(run);
			ua.Info.Add(AfText(n + "Info", run));
			ua.Button_text.Add(AfButtonLabel(n + "Result", run, () => ua.CallAdvantureResult(lane)));
			Text end = AfText(n + "End", run);
			end.gameObject.AddComponent<Outline>();
			end.gameObject.AddComponent<MissionFianal>();
			end.gameObject.SetActive(false);
			ua.Mission_text.Add(end);
			ua.HPbar0.Add(AfSprite(n + "StaffHP", Obj(n + "StaffHPBar", run)).gameObject);
			ua.HPbar1.Add(AfSprite(n + "EnemyHP", Obj(n + "EnemyHPBar", run)).gameObject);
			// The bar's parent is hidden, not the sprite, so showing the holder later brings the
			// sprite back without touching it.
			ua.HPbar0[i].transform.parent.gameObject.SetActive(false);
			ua.HPbar1[i].transform.parent.gameObject.SetActive(false);
			ua.WinsLight.Add(AfImage(n + "Won", run).gameObject);
			ua.LoseLight.Add(AfImage(n + "Lost", run).gameObject);
			ua.WinsLight[i].SetActive(false);
			ua.LoseLight[i].SetActive(false);
			// Run is hidden after its children are built; they keep their own active flags, so the
			// end text, bars and lights stay off even once run is shown.
			run.SetActive(false);
		}

		// The result of one run: the staff member's growth and what was brought back.
		AdvantureResult ar = AfPanel("AdventureResult", p.canvas).AddComponent<AdvantureResult>();
		ui.Advanture_result = ar.gameObject;
		GameObject r = ar.gameObject;
		// This is the very list the loop filled, not a copy.
		ar.Advantures = ua.Advanture;
		ar.StuffPhoto = AfSprite("ResultStaffPicture", r);
		ar.StuffName = AfText("ResultStaffName", r);
		ar.Attribute = new List<Text>();
		ar.AttributeExp = new List<Image>();
		ar.AttributeAdd = new List<Text>();
		ar.LevelUps = new List<Image>();
		// The four lists grow together, so index 0 is HP in each of them and index 5 is LUK.
		foreach (string a in new[] { "HP", "STR", "DEX", "INT", "VIT", "LUK" })
		{
			ar.Attribute.Add(AfText("Result" + a, r));
			ar.AttributeExp.Add(AfImage("Result" + a + "Exp", r));
			ar.AttributeAdd.Add(AfText("Result" + a + "Up", r));
			ar.LevelUps.Add(AfImage("Result" + a + "LevelUp", r));
		}
		ar.ItemResult = AfText("ResultFinds", r);
		GameObject find = AfPanel("ResultFind", null);
		// ItemResultShowName must exist before its ShowInfo can be handed to AfClick, which puts
		// the Image and Button on find itself.
		AfClick(find, find.AddComponent<ItemResultShowName>().ShowInfo);
		// This picture is a child, separate from the Image that AfClick put on the button.
		AfImage("Image", find);
		ar.itemPrefab = EngineLoop.MakePrefab(find);
		AfButton("ResultOK", r, ar.close);
		AfButton("ResultAgain", r, ar.RestartMission);
		r.SetActive(false);
	}

	static void AfItems(AfParts p)
	{
		ItemList it = p.item;
		it.GearList = Blanks(1130);
		it.GearCode = Blanks(12);
		it.Skills = Blanks(600);
		it.Character = Blanks(164);
		it.Enemys = Blanks(100);
		it.Food = Blanks(3);
		it.Raise = Blanks(4);
		it.sprite_unknow = new Sprite();
		it.Walls = Blanks(8);
		it.Floor0 = Blanks(8);
		it.Floor1 = Blanks(8);
		it.Floor2 = Blanks(8);
		it.Rug = Blanks(8);
		it.fence0 = Blanks(8);
		it.fence1 = Blanks(8);

		// Enemies by ID: 0 and 1 are the mimics, 77-79 the great bosses drawn on the interface
		// (79 stands for 178).
		it.Enemy_prefab = new List<GameObject>();
		// Flags come from the index alone: i = 1 is a mimic, i = 78 a big boss with EnemyID 78, i
		// = 79 a big boss with EnemyID 178.
		for (int i = 0; i < 80; i++)
		{
			GameObject e = AfEncounter("Enemy" + i, "enemy");
			EnemyAnimator ea = e.AddComponent<EnemyAnimator>();
			ea.EnemyID = i == 79 ? 178 : i;
			ea.Mimico = i < 2;
			ea.BigBoss = i >= 77;
			ea.RegulatSpeed = 0.25f;
			// AfEncounter built this object through AfSprite, so this finds that SpriteRenderer.
			ea.SR = e.GetComponent<SpriteRenderer>();
			ea.SI = AfImage("Enemy" + i + "Big", e);
			ea.SO = e.AddComponent<SpriteOutline>();
			// The outline is on the prefab but starts switched off.
			ea.SO.enabled = false;
			ea.Sprite_front = Blanks(3);
			ea.Sprite_left = Blanks(3);
			ea.Sprite_right = Blanks(3);
			ea.Sprite_back = Blanks(3);
			ea.Sprite_skills = Blanks(3);
			it.Enemy_prefab.Add(EngineLoop.MakePrefab(e));
		}
		it.Mine = new List<GameObject>();
		it.Tree = new List<GameObject>();
		// One pass makes a mine and a tree, so Mine[i] and Tree[i] are built alike for each i from
		// 0 to 9.
		for (int i = 0; i < 10; i++)
		{
			GameObject mine = AfEncounter("Mine" + i, "mine");
			mine.AddComponent<MineAndTree>().Sprites = Blanks(3);
			it.Mine.Add(EngineLoop.MakePrefab(mine));
			GameObject tree = AfEncounter("Tree" + i, "tree");
			tree.AddComponent<MineAndTree>().Sprites = Blanks(3);
			it.Tree.Add(EngineLoop.MakePrefab(tree));
		}
		it.Chest = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject chest = AfEncounter("TreasureChest" + i, "chest");
			chest.AddComponent<Chest_Adv>().Sprites = Blanks(4);
			it.Chest.Add(EngineLoop.MakePrefab(chest));
		}
		GameObject food = AfEncounter("Food", "food");
		food.AddComponent<FoodID>();
		it.Food_prefab = EngineLoop.MakePrefab(food);

		GameObject ground = AfSprite("Ground", null).gameObject;
		ground.AddComponent<Image>();
		ground.AddComponent<BGself_change>().Sprites = Blanks(2);
		// AfRepeat adds one prefab reference 51 times, so every entry of BGs is the same object.
		it.BGs = AfRepeat(EngineLoop.MakePrefab(ground), 51);
		// AfEffect already returns a prefab; all eight entries are that one prefab, as with the
		// effect and sound lists below.
		it.ParticalAdvantureBG = AfRepeat(AfEffect("AreaWeather"), 8);

		GameObject status = AfSprite("Status", null).gameObject;
		status.AddComponent<Self_SizeUpFade>();
		Self_showstatus ss = status.AddComponent<Self_showstatus>();
		ss.StatusSprites = Blanks(35);
		ss.Icons = new List<SpriteRenderer>();
		// The five icons are children of the status object, so they follow it as it moves or
		// scales.
		for (int i = 0; i < 5; i++)
			ss.Icons.Add(AfSprite("StatusIcon" + i, status));
		it.Status_prefab = EngineLoop.MakePrefab(status);
		GameObject miss = AfSprite("Miss", null).gameObject;
		miss.AddComponent<Self_moveLerp>();
		it.Miss = EngineLoop.MakePrefab(miss);
		it.Hit = AfEffect("Hit");
		GameObject damage = AfText("Damage", null).gameObject;
		damage.AddComponent<Outline>();
		damage.AddComponent<Self_moveLerp>();
		it.Damage = EngineLoop.MakePrefab(damage);
		GameObject grow = AfText("Grow", null).gameObject;
		grow.AddComponent<Self_moveup>();
		// The grow prefab is a Text that holds a second Text child named "Text".
		AfText("Text", grow);
		it.AttributeAdd = EngineLoop.MakePrefab(grow);
		it.CoinPartical = AfEffect("Coins");
		it.Shock = AfEffect("Shock");

		it.Partical_Shop = AfRepeat(AfEffect("ShopEffect"), 7);
		it.Partical_Advanture = AfRepeat(AfEffect("AdventureEffect"), 68);
		it.AudioShop = AfRepeat(AfEffect("ShopSound"), 7);
		it.AudioAdvanture = AfRepeat(AfEffect("AdventureSound"), 6);
	}

	/// <summary>Something met on an adventure lane, found by its tag; it shakes when hit.</summary>
	static GameObject AfEncounter(string name, string tag)
	{
		// Unity accepts only tags defined in the project's tag settings, so each tag passed here
		// must be defined there.
		GameObject g = AfSprite(name, null).gameObject;
		g.tag = tag;
		g.AddComponent<Self_shaking>();
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>A passing effect: a blank picture with its sound.</summary>
	static GameObject AfEffect(string name)
	{
		GameObject g = AfSprite(name, null).gameObject;
		g.AddComponent<AudioSource>();
		// The scene object g is not returned; callers get what MakePrefab hands back.
		return EngineLoop.MakePrefab(g);
	}
}
