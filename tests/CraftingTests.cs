/*
 * Drives the shop's crafting stations through the UI as a player would. Each test builds a saved
 * shop with Workshop, issues clicks through Do, advances the engine clock, and checks materials,
 * money, the queue rows in AF.User.CraftList and the gear rows in AF.User.Storage. Workshop has to
 * come first, because Play.Reload saves the edited AF.User and loads the AF scene again, and only
 * then do the station buttons clicked by name exist. Effects counts spawned work animations, and
 * RunUntil steps the clock until a condition holds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CraftingTests
{
	/// <summary>
	/// A stored gear row. Field 0 is the gear ID and field 8 the worker who made it; the tests
	/// expect 2 or 3 there after crafting or enchanting.
	/// </summary>
	const string Sword = "301,1,0,12,17,0,0,0,2,62";

	/// <summary>A new game played through its intro, then saved by the game as a shop past the
	/// tutorial with all four stations built (shop_item row 0: levels, then the workers by kind),
	/// Mira hired, recipes and materials, these storage rows, and loaded again.</summary>
	static void Workshop(string stations, params string[] storage)
	{
		Play.NewGame();
		AF.User.tutorial = 100;
		AF.User.money = 5000;
		AF.User.craftnumber = 4;
		AF.User.storage = 10;
		AF.User.ShopItem[0] = stations.Split(',').ToList();
		// Adds Mira as worker row 3. The fields follow the layout noted in FighterTests: the name,
		// then value/exp pairs, five skill slots and a skill lock.
		AF.User.Stuff[3] = new List<string> { "Mira", "50", "0", "8", "0", "10", "0", "15", "0", "9", "0", "12", "0", "999", "999", "999", "999", "999", "2" };
		foreach (int recipe in new[] { 201, 301, 501 })
			AF.MC.NewReceiptAvailable(recipe);
		// Material 1 at 40 is the count the recipe detail shows as "40/3". The other counts are
		// the starting points the furnace and enchanting tests subtract from.
		AF.User.Material[1] = 40;
		AF.User.Material[5] = 30;
		AF.User.Material[6] = 10;
		AF.User.Material[7] = 20;
		AF.User.Material[10] = 10;
		AF.User.Material[11] = 10;
		foreach (string row in storage)
			AF.User.Storage.Add(row.Split(',').ToList());
		// Saves these edits and loads the shop again, running 3 seconds before the first click.
		Play.Reload(3f);
	}

	static int Effects()
	{
		// Skips null entries and counts the live work-animation clones. A caller reads the count
		// before and after a stretch of time to get how many were spawned in between.
		return EngineLoop.Objects.Count(g => g != null && g.name == "ShopEffect(Clone)");
	}

	static void RunUntil(System.Func<bool> done)
	{
		// Steps the clock in 0.1-second ticks, capped at 300 ticks (30 seconds). A condition that
		// never comes true ends the loop instead of hanging, and the caller's later asserts then
		// fail.
		for (int i = 0; i < 300 && !done(); i++)
			EngineLoop.Run(0.1f);
	}

	[Fact]
	public void AnOrderAtTheWorkbenchIsMadeAndStored()
	{
		// Craft takes 11 gold and 3 of material 1 (40 → 37), and row 0 holds recipe 301 in field
		// 8. After 12 seconds the sword is in storage with worker 2 as its maker, and the row is
		// back to 0.
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		Do("click handwork0", "click Recipe(Clone)");
		Assert.Equal("Wooden Sword", Text("RecipeDetailName"));
		Assert.Equal("40/3", Text("Need0Count"));
		Do("click Craft");

		Assert.Equal(5000 - 11, AF.User.money);
		Assert.Equal(37, AF.User.Material[1]);
		Assert.Equal("301", AF.User.CraftList[0][8]);
		Assert.Equal("Wooden Sword", Text("CraftingName"));
		EngineLoop.Run(12f);
		Assert.Equal("301", AF.User.Storage.Single()[0]);
		Assert.Equal("2", AF.User.Storage[0][8]);
		Assert.Equal("0", AF.User.CraftList[0][8]);
		Assert.StartsWith("Tomas made", Text("Info"));
	}

	[Fact]
	public void ASlowWorkerGoesBackToTheWorkbenchWithoutAFault()
	{
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		// Sets field 5 of worker 2 to 0 and reloads, so the worker is slowed before the order is
		// placed.
		AF.User.Stuff[2][5] = "0";
		Play.Reload(3f);
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Swaps Console.Error for a StringWriter so any error written during the order is
		// captured. The finally block restores it even if a step throws, and an empty log is the
		// pass condition.
		System.Console.SetError(log);
		try
		{
			// The sword's one pass of work takes 10 seconds, the order 12.
			Do("click handwork0", "click Recipe(Clone)", "click Craft");
			RunUntil(() => AF.User.Storage.Count == 1);
		}
		finally
		{
			System.Console.SetError(stderr);
		}
		Assert.Equal("", log.ToString());
	}

	[Fact]
	public void TheCraftersBossSkillRaisesTheChanceOfTheTopLuckRoll()
	{
		Play.NewGame();
		AF.User.tutorial = 100;
		// At level 3 the test's comment gives about 1 roll in 20, which is some 100 of 2000.
		// Requiring more than 50 leaves room for random spread.
		AF.User.bossskills[2] = 3;
		// At level 3 about one roll in 20 is 1.7 or more.
		Assert.True(Enumerable.Range(0, 2000).Count(i => AF.fomula.LukRateCalculate(2) >= 1.7f) > 50);
	}

	[Fact]
	public void ATabListsTheRecipesOfItsKind()
	{
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		// Recipe(Clone) is the first recipe listed, so the detail name shows which tab's list is
		// drawn. Switching back to tab 0 checks that the list is drawn again.
		Do("click handwork0", "click RecipeTab1", "click Recipe(Clone)");
		Assert.Equal("Wooden Shield", Text("RecipeDetailName"));
		Do("click RecipeTab0", "click Recipe(Clone)");
		Assert.Equal("Wooden Sword", Text("RecipeDetailName"));
	}

	[Fact]
	public void ACancelledOrderGivesItsMaterialsBackAndTheQueueCloses()
	{
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		// Three orders take 3 each (40 → 31). The mouse action on queue slot 1 cancels that order
		// and returns its 3 (→ 34). The later order moves up, so rows 0 and 1 hold 301 and row 2
		// is empty.
		Do("click handwork0", "click Recipe(Clone)", "click Craft", "click Craft", "click Craft");
		Assert.Equal(31, AF.User.Material[1]);
		Do("mouse Queue1");

		Assert.Equal(34, AF.User.Material[1]);
		Assert.Equal(new[] { "301", "301", "0" }, new[] { 0, 1, 2 }.Select(r => AF.User.CraftList[r][8]));
	}

	[Fact]
	public void TheFurnaceSmeltsOreIntoIngots()
	{
		// Here worker 3 sits in a different station entry than in the workbench tests, and the
		// Info line later names Mira. One ingot order takes 2 of material 5 (30 → 28) and 1 of
		// material 1 (40 → 39).
		Workshop("1,1,1,1,0,1,3,0,0,0,0,0,0");
		Do("click furnace0", "click Recipe(Clone)", "click Craft");
		Assert.Equal(28, AF.User.Material[5]);
		Assert.Equal(39, AF.User.Material[1]);
		EngineLoop.Run(12f);

		// Smelted output goes to material 201, so the gear storage stays empty.
		Assert.True(AF.User.Material[201] >= 1);
		Assert.Empty(AF.User.Storage);
		Assert.StartsWith("Mira made", Text("Info"));
	}

	[Fact]
	public void GearMadeWhileTheStorageIsFullWaitsUntilThereIsRoom()
	{
		// Ten stored swords fill the capacity of 10 set in Workshop. The finished sword is held in
		// Temp[4], and the station's craft_rate is expected to stay at 1 while it waits.
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0", Enumerable.Repeat(Sword, 10).ToArray());
		Do("click handwork0", "click Recipe(Clone)", "click Craft", "wait 12");
		List<string> held = AF.User.Temp[4];
		Assert.Equal("301", held[0]);
		Assert.Equal(1f, Host.Find("handwork0").GetComponent<ShopItemButton>().CC.craft_rate);

		// Using an item from the chest frees a slot, and the held row then goes into storage,
		// clearing Temp[4]. The count stays at 10 with the held row last, compared on its first
		// ten fields, the length of a gear row.
		Do("click StationClose", "click chest0", "wait 2", "click ResultUse", "wait 1");
		Assert.Null(AF.User.Temp[4]);
		Assert.Equal(10, AF.User.Storage.Count);
		Assert.Equal(held.Take(10), AF.User.Storage[9]);
	}

	[Fact]
	public void TheEnchantingTableGivesStoredGearAnElement()
	{
		// Choosing Ice with ElementNext and crafting moves the stored sword into Temp[49] and
		// records 1002 in its field 10. It also takes 2 of material 11 (10 → 8) and 1 of material
		// 6 (10 → 9).
		Workshop("1,1,1,1,0,1,0,0,0,3,0,0,0", Sword);
		Do("click magic0", "click Recipe(Clone)", "click ElementNext");
		Assert.Equal("Ice", Text("ElementName"));
		Do("click Craft");
		Assert.Empty(AF.User.Storage);
		Assert.Equal(8, AF.User.Material[11]);
		Assert.Equal(9, AF.User.Material[6]);
		Assert.Equal("1002", AF.User.Temp[49][10]);
		// After 30 seconds the sword is back in storage with field 5 at 2 and field 8 changed from
		// 2 to 3, the enchanting worker, and Temp[49] is cleared.
		EngineLoop.Run(30f);

		List<string> gear = AF.User.Storage.Single();
		Assert.Equal(new[] { "301", "2", "3" }, new[] { gear[0], gear[5], gear[8] });
		Assert.Null(AF.User.Temp[49]);
		Assert.StartsWith("Mira enchanted", Text("Info"));
	}

	[Fact]
	public void ACancelledEnchantmentGivesBackTheGearAndBothMaterials()
	{
		// Two enchant orders empty the storage. Cancelling queue slot 1 returns that sword
		// unchanged along with its materials, leaving 8 of material 10 and 9 of material 6 from 10
		// each. Field 12 of queue row 1 is expected at 0.
		Workshop("1,1,1,1,0,1,0,0,0,3,0,0,0", Sword, Sword);
		Do("click magic0", "click Recipe(Clone)", "click Craft", "click Recipe(Clone)", "click Craft");
		Assert.Empty(AF.User.Storage);
		Do("mouse Queue1");

		Assert.Equal(Sword.Split(','), AF.User.Storage.Single());
		Assert.Equal(8, AF.User.Material[10]);
		Assert.Equal(9, AF.User.Material[6]);
		Assert.Equal("0", AF.User.CraftList[1][12]);
	}

	[Fact]
	public void AutoCraftingOrdersAgainOnceWithEachEmptyQueue()
	{
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		// Field 12 of queue row 10 is set to 1 before AutoCraft, and AutoCraft puts recipe 301
		// into that row.
		AF.User.CraftList[10][12] = "1";
		Do("click handwork0", "click Recipe(Clone)", "click AutoCraft");
		Assert.Equal("301", AF.User.CraftList[10][8]);
		EngineLoop.Run(9.5f);
		int first = Effects();
		RunUntil(() => AF.User.Storage.Count == 1);
		int before = Effects();
		// The first 9.5 seconds give one order's effect count. After the first sword lands, the
		// same span must spawn the same number, and the second order takes another 3 of material 1
		// (40 → 34).
		EngineLoop.Run(9.5f);

		// The next order runs one work animation, as the first did.
		Assert.Equal(first, Effects() - before);
		Assert.Equal(34, AF.User.Material[1]);
		RunUntil(() => AF.User.Storage.Count == 2);
		Assert.Equal(2, AF.User.Storage.Count);
	}

	[Fact]
	public void AWorkersCraftSkillSpeedsUpTheStation()
	{
		Workshop("1,1,1,1,0,1,0,0,2,0,0,0,0");
		// Puts 503 in skill slot 0 (field 13) and reloads. Without the skill the sword needs 12 /
		// 1.14 ≈ 10.5 seconds, so a sword in storage after 7.5 seconds shows the skill shortened
		// the time.
		AF.User.Stuff[2][13] = "503";
		Play.Reload(3f);
		Do("click handwork0", "click Recipe(Clone)", "click Craft");
		// Without the skill the sword takes 12 / 1.14 seconds.
		EngineLoop.Run(7.5f);
		Assert.Single(AF.User.Storage);
	}

	[Fact]
	public void AWorkerDraggedOntoABusyStationSwapsWithItsWorker()
	{
		Workshop("1,1,1,1,0,1,3,2,0,0,0,0,0");
		Do("click furnace0", "click Recipe(Clone)", "click Craft", "click StationClose", "wait 2");
		// Entries 6 and 7 hold workers 3 and 2. With a furnace order running, dragging worker 2
		// onto the furnace in move mode is expected to swap the two entries, leaving the furnace
		// on worker 2 and still crafting.
		Do("click MoveButton", "drag Staff2(Clone) Furnace1LP", "click MoveButton");

		Assert.Equal("2", AF.User.ShopItem[0][6]);
		Assert.Equal("3", AF.User.ShopItem[0][7]);
		CraftControl furnace = Host.Find("furnace0").GetComponent<ShopItemButton>().CC;
		Assert.Equal(2, furnace.StuffID);
		Assert.True(furnace.crafting);
		// The furnace starts over with one work animation: a spark as the first ore is taken and
		// one as the ingot comes out, before it is done.
		int before = Effects();
		EngineLoop.Run(8.5f);
		Assert.Equal(2, Effects() - before);
	}
}
