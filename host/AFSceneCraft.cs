// The game scene's station window (its queue, recipe tabs and recipes, the worker, the chosen gear
// or element, and for the stable the adventure areas), the station upgrade window, and the storage
// grid with the gear result panel beside it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the station window, its upgrade window and their sub-panels; every part stays active
	/// while its children are built and is hidden at the end of the method.
	/// </summary>
	static void AfCraftPanel(AfParts p)
	{
		UI_shop ui = p.ui;
		CraftUIControl cu = AfPanel("Station", p.canvas).AddComponent<CraftUIControl>();
		GameObject w = cu.gameObject;
		ui.Craft_UI = w;
		cu.text_title = AfText("StationName", w);
		cu.Shop_item = AfSprite("StationPicture", w);
		// AfButtonLabel returns the label, so UpgradeButton holds the Text child, not the Button.
		cu.UpgradeButton = AfButtonLabel("StationUpgrade", w, cu.ShowShopItemUpgradeUI);
		AfButton("StationClose", w, cu.close);

		// The queue: what is being made (frame 0) and what waits; a waiting order is taken back by
		// pressing on its frame.
		cu.CraftUIthings = AfPanel("CraftThings", w);
		cu.GearName = AfText("CraftingName", cu.CraftUIthings);
		cu.waitingBar = AfPanel("CraftProgress", w);
		cu.Bar = AfImage("CraftProgressBar", cu.waitingBar);
		cu.CraftingFrame = new List<GameObject>();
		cu.CraftingGear = new List<SpriteRenderer>();
		// Each of the nine frames knows its place through MyID = i; AfPanel adds no Button to
		// them, so any press is left to CraftingGearOnclick.
		for (int i = 0; i < 9; i++)
		{
			GameObject frame = AfPanel("Queue" + i, cu.CraftUIthings);
			frame.AddComponent<CraftingGearOnclick>().MyID = i;
			SpriteRenderer gear = AfSprite("Queue" + i + "Gear", frame);
			// Each queue picture carries an outline that starts switched off.
			gear.gameObject.AddComponent<SpriteOutline>().enabled = false;
			cu.CraftingFrame.Add(frame);
			cu.CraftingGear.Add(gear);
		}
		cu.CraftTab = new List<GameObject>();
		cu.CraftTab_sprite = new List<SpriteRenderer>();
		for (int i = 0; i < 11; i++)
		{
			// The button is made with no calls because CraftTabOnclick must exist before its
			// Onclick can be added as a listener.
			GameObject tab = AfButton("RecipeTab" + i, cu.CraftUIthings).gameObject;
			CraftTabOnclick cto = tab.AddComponent<CraftTabOnclick>();
			cto.Order = i;
			tab.GetComponent<Button>().onClick.AddListener(cto.Onclick);
			cu.CraftTab.Add(tab);
			cu.CraftTab_sprite.Add(AfSprite("RecipeTab" + i + "Picture", tab));
		}
		DisplayAvailableGear recipes = AfPanel("Recipes", cu.CraftUIthings).AddComponent<DisplayAvailableGear>();
		cu.AvailableGearDisplay = recipes;
		recipes.Buttons = new List<GameObject>();
		recipes.Scrollbar = AfScrollbar("RecipeScroll", cu.CraftUIthings).gameObject;
		// The recipe prefab is built with no parent and handed to DisplayAvailableGear as its
		// prefab.
		GameObject recipe = AfPanel("Recipe", null);
		DisplayingGearButton rb = recipe.AddComponent<DisplayingGearButton>();
		AfClick(recipe, rb.DisplayGearDetail);
		rb.Child = AfImage("RecipePicture", recipe).gameObject;
		rb.Auto = AfImage("RecipeAuto", recipe);
		rb.Highlight = AfImage("RecipeChosen", recipe);
		// The highlight starts hidden, so a new recipe button does not look chosen.
		rb.Highlight.gameObject.SetActive(false);
		recipes.prefab = EngineLoop.MakePrefab(recipe);

		// The worker of the station.
		ui.Craft_stuff = AfPanel("Worker", w);
		cu.CraftStuff = AfSprite("WorkerPicture", ui.Craft_stuff);
		cu.StuffName = AfText("WorkerName", ui.Craft_stuff);
		cu.Attribute = new List<Text>();
		// The worker has five attributes and no HP, so STR is index 0 here but index 1 in the
		// adventure result lists.
		foreach (string a in new[] { "STR", "DEX", "INT", "VIT", "LUK" })
			cu.Attribute.Add(AfText("Worker" + a, ui.Craft_stuff));
		cu.Cost = AfText("WorkerCost", ui.Craft_stuff);
		cu.StuffDetail = AfButtonLabel("WorkerDetail", ui.Craft_stuff, cu.Button_StuffDetail);
		cu.Raise = AfImage("WorkerRaise", ui.Craft_stuff);
		cu.StuffExplain = AfText("WorkerNote", ui.Craft_stuff);
		cu.Signs = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			// A per-pass copy for the lambda; with i itself every sign would call
			// ShowSignTutor(6).
			int sign = i;
			cu.Signs.Add(AfButton("WorkerSign" + i, ui.Craft_stuff, () => cu.ShowSignTutor(sign)).gameObject);
		}

		// The chosen recipe or gear: what it is, what it needs, and the order buttons.
		ui.Craft_gear = AfPanel("RecipeDetail", w);
		GameObject g = ui.Craft_gear;
		cu.GearSprite = AfSprite("RecipeDetailPicture", g);
		// GearInfo is indexed by position: 0 name, 1 text, 2 grow, 3 the skill button's label, 4
		// cost, 5 hands, 6 price.
		cu.GearInfo = new List<Text>
		{
			AfText("RecipeDetailName", g),
			AfText("RecipeDetailText", g),
			AfText("RecipeDetailGrow", AfPanel("RecipeDetailGrowRow", g)),
			AfButtonLabel("RecipeDetailSkill", g, cu.ShowSkillInfo),
			AfText("RecipeDetailCost", g),
			AfText("RecipeDetailHands", g),
			AfText("RecipeDetailPrice", g),
		};
		cu.SkillImage = AfImage("RecipeDetailSkillPicture", g);
		cu.Material = new List<Text>();
		cu.MaterialNeed = new List<Text>();
		cu.MaterialDis = new List<SpriteRenderer>();
		for (int i = 0; i < 3; i++)
		{
			int slot = i;
			// Only the picture sits inside the need button; the name and count Texts hang under g,
			// beside it.
			GameObject need = AfButton("Need" + i, g, () => cu.DisplayMaterialResource(slot)).gameObject;
			cu.MaterialDis.Add(AfSprite("Need" + i + "Picture", need));
			cu.Material.Add(AfText("Need" + i + "Name", g));
			cu.MaterialNeed.Add(AfText("Need" + i + "Count", g));
		}
		// AfButtonLabel returns the label, so its parent is the button object stored here; the
		// same holds for AutoButton.
		cu.CraftButton = AfButtonLabel("Craft", g, cu.PutThingIntoCraftList).transform.parent.gameObject;
		cu.AutoButton = AfButtonLabel("AutoCraft", g, cu.SetAuto).transform.parent.gameObject;
		Element el = AfPanel("Element", g).AddComponent<Element>();
		cu.element = el.gameObject;
		el.display = AfText("ElementName", el.gameObject);
		// The arrows step the shown element by -1 or +1.
		AfButton("ElementBack", el.gameObject, () => el.Button_DisplayElement(-1));
		AfButton("ElementNext", el.gameObject, () => el.Button_DisplayElement(1));

		// The stable: the eight areas, the assist item, and the chosen area's enemies and finds.
		cu.AdvantureUIthings = AfPanel("AdventureThings", w);
		GameObject a2 = cu.AdvantureUIthings;
		cu.Advanture_text = new List<Text> { AfText("AreasTitle", a2), AfText("AreasNote", a2) };
		cu.Advanture_display = new List<Image>();
		// Advanture_display gets the eight area pictures at indexes 0 to 7; the assist item
		// picture added after the loop is index 8.
		for (int i = 0; i < 8; i++)
		{
			int area = i;
			GameObject b = AfButton("Area" + i, a2, () => cu.Button_AdvantureDetail(area)).gameObject;
			SelfDisplayAdvanturePic pic = b.AddComponent<SelfDisplayAdvanturePic>();
			// AdvCode takes the area's index, the same number the button's lambda passes through
			// the copied area.
			pic.AdvCode = i;
			pic.MyImage = AfImage("Area" + i + "Picture", b);
			pic.BGs = Blanks(3);
			pic.Lock = new Sprite();
			cu.Advanture_display.Add(pic.MyImage);
		}
		cu.Advanture_display.Add(AfImage("AssistItemPicture", a2));
		AfButton("AssistItem", a2, cu.ButtonAdvantureAssistItem);
		AfButton("AssistItemOff", a2, cu.ButtonAdvantureAssistItemTakeOff);

		ui.Craft_Advanture = AfPanel("Area", w);
		GameObject ad = ui.Craft_Advanture;
		// Advanture_text goes on from the two texts above: 2 is AreaName, 3 AreaLevel, 4 the
		// GoAdventure label and 5 AssistItemName.
		cu.Advanture_text.Add(AfText("AreaName", ad));
		cu.Advanture_text.Add(AfText("AreaLevel", ad));
		cu.Advanture_text.Add(AfButtonLabel("GoAdventure", ad, cu.GotoAdvanture));
		// AssistItemName hangs under a2, not under the Area panel, though its index follows the
		// Area texts.
		cu.Advanture_text.Add(AfText("AssistItemName", a2));
		// Index 4 is the GoAdventure label, so its parent is that button; moving the Add calls
		// above would change what AdvButton0 gets.
		cu.AdvButton0 = cu.Advanture_text[4].transform.parent.gameObject;
		cu.AdvButton1 = AfButton("GoAdventureAuto", ad, cu.GotoAdvantureAuto).gameObject;
		cu.NewAvailebleAdvanture = AfImage("AreaNewLevel", ad).gameObject;
		foreach (int change in new[] { -1, 1 })
		{
			// A negative change makes "AreaEasier" and a positive one "AreaHarder"; the listener
			// is added after the component exists.
			Button_AdvantureLevelSwitch ls = AfButton(change < 0 ? "AreaEasier" : "AreaHarder", ad).gameObject.AddComponent<Button_AdvantureLevelSwitch>();
			ls.valueChange = change;
			ls.GetComponent<Button>().onClick.AddListener(ls.click);
		}
		// Seven enemy pictures are flagged enemy = true and fourteen find pictures enemy = false.
		cu.Advanture_enemy = AfFinds("AreaEnemy", 7, true, ad);
		cu.Advanture_material = AfFinds("AreaFind", 14, false, ad);

		ui.Craft_stuff.SetActive(false);
		ui.Craft_gear.SetActive(false);
		ui.Craft_Advanture.SetActive(false);
		cu.AdvantureUIthings.SetActive(false);
		// The window is hidden last, after its sub-panels, so each sub-panel has its own flag off
		// when the window is shown.
		w.SetActive(false);

		// The upgrade of the open station to its next level.
		ShopItemUpgrade up = AfPanel("StationUpgradeWindow", p.canvas).AddComponent<ShopItemUpgrade>();
		ui.ShopItemUpgrade = up.gameObject;
		up.Name = AfText("UpgradeName", up.gameObject);
		up.Detail = AfText("UpgradeText", up.gameObject);
		up.Display = AfImage("UpgradePicture", up.gameObject);
		// The upgrade button gets no calls here because ShopItemUpgrade_button does not exist yet;
		// its click is wired two lines below.
		up.Price = AfButtonLabel("Upgrade", up.gameObject);
		up.UpgradeButton = up.Price.transform.parent.gameObject.AddComponent<ShopItemUpgrade_button>();
		up.Price.transform.parent.GetComponent<Button>().onClick.AddListener(up.UpgradeButton.click);
		// Closing hides the upgrade window directly, with no script method in between.
		AfButton("UpgradeClose", up.gameObject, () => up.gameObject.SetActive(false));
		up.gameObject.SetActive(false);
	}

	/// <summary>Pictures of an area's enemies or finds, each in a button that tells what it is.</summary>
	static List<Image> AfFinds(string name, int n, bool enemy, GameObject parent)
	{
		// Each picture sits inside a button whose ID component gets the enemy flag; the listener
		// is added once ID exists.
		List<Image> list = new List<Image>();
		for (int i = 0; i < n; i++)
		{
			GameObject b = AfButton(name + i, parent).gameObject;
			ID id = b.AddComponent<ID>();
			id.enemy = enemy;
			b.GetComponent<Button>().onClick.AddListener(id.ShowDetail);
			list.Add(AfImage(name + i + "Picture", b));
		}
		return list;
	}

	static void AfStoragePanel(AfParts p)
	{
		UI_shop ui = p.ui;
		// The gear result: one piece of gear or a material, with what can be done with it.
		ui.Gear_result = AfPanel("GearResult", p.canvas);
		// The background is added first; UGUI draws later siblings on top, so it stays behind the
		// result panel.
		AfImage("Background", ui.Gear_result);
		CraftResult cr = AfPanel("Result", ui.Gear_result).AddComponent<CraftResult>();
		GameObject r = cr.gameObject;
		cr.titleText = AfText("ResultTitle", AfPanel("ResultTitleBar", r));
		cr.Display = AfSprite("ResultPicture", r);
		cr.Display.gameObject.AddComponent<SpriteOutline>().enabled = false;
		cr.hand = AfText("ResultHands", r);
		cr.GearName = AfText("ResultName", r);
		cr.GearATK = AfText("ResultAttack", r);
		cr.GearMATK = AfText("ResultMagic", r);
		cr.Grow = AfText("ResultGrow", AfPanel("ResultGrowRow", r));
		cr.Skill = AfButtonLabel("ResultSkill", r, cr.ShowSkillInfo);
		cr.SkillSprite = AfImage("ResultSkillPicture", r);
		cr.SkillExp = AfText("ResultSkillExp", r);
		cr.Detail = AfText("ResultText", r);
		cr.Price = AfText("ResultPrice", r);
		cr.Crafter = AfText("ResultCrafter", r);
		// Two action buttons; the method returns the label Text, so Button and Button1 hold the
		// labels.
		cr.Button = AfButtonLabel("ResultUse", r, cr.ButtonClicked);
		cr.Button1 = AfButtonLabel("ResultUse2", r, cr.SecondButtonClicked);
		AfButton("ResultClose", r, cr.Close);

		// The storage grid: a sort button, the gear, then empty places up to the storage size.
		ui.Storage = AfPanel("Storage", p.canvas);
		DisplayStorage ds = AfPanel("StorageGrid", ui.Storage).AddComponent<DisplayStorage>();
		// The result panel keeps the storage display it was opened from.
		cr.DS = ds;
		ds.Buttons = new List<GameObject>();
		ds.Scrollbar = AfScrollbar("StorageScroll", ui.Storage).gameObject;
		ds.Sprite_null = new Sprite();
		// The slot prefab has an Image of its own from AfClick plus the MyImage child, a
		// SpriteRenderer child for the gear, and hidden Auto and Highlight marks.
		GameObject slot = AfPanel("StorageSlot", null);
		DisplayingGearButton sb = slot.AddComponent<DisplayingGearButton>();
		AfClick(slot, sb.DisplayGearResult);
		sb.Child = AfSprite("StorageSlotGear", slot).gameObject;
		sb.Child.AddComponent<SpriteOutline>().enabled = false;
		sb.MyImage = AfImage("StorageSlotPicture", slot);
		sb.Auto = AfImage("StorageSlotAuto", slot);
		sb.Auto.gameObject.SetActive(false);
		sb.Highlight = AfImage("StorageSlotChosen", slot);
		sb.Highlight.gameObject.SetActive(false);
		ds.prefab = EngineLoop.MakePrefab(slot);
		// The sort control is its own prefab, handed to the storage display apart from the slot
		// prefab.
		GameObject sort = AfPanel("Sort", null);
		Sort so = sort.AddComponent<Sort>();
		AfClick(sort, so.Resort);
		ds.SortButton = EngineLoop.MakePrefab(sort);
		// Both windows start hidden; the storage grid's contents are built later by DisplayStorage
		// from the two prefabs.
		ui.Storage.SetActive(false);
		ui.Gear_result.SetActive(false);
	}
}
