/*
 * Drives the game through its own screens with Play's Do steps ("click", "drag", "wait") and
 * checks the saved AF.User values and the texts shown for adventure runs, area levels, the staff
 * list, gear, skills, the bestiary and the end of the tutorial. Each test starts from Stable,
 * which builds one save state and reloads it. RunUntil then advances EngineLoop until a run ends
 * or a window opens. UI objects are found by name through Host.Find and Text, and "#2" picks the
 * second of several objects with one name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class AdventureTests
{
	/// <summary>A new game played through its intro, then saved by the game as a shop past the
	/// tutorial (shop_item row 0: station levels, then the workers by kind; Tomas on the stable),
	/// Tomas with this health, his wooden sword and Double Strike, Mira hired, the Quiet Woods and
	/// the Old Ruins open, and loaded again.</summary>
	static void Stable(string stations = "0,0,0,0,1,1,0,0,0,0,2,0,0", string hp = "300", int tutorial = 100, System.Action more = null)
	{
		Play.NewGame();
		AF.User.tutorial = tutorial;
		AF.User.money = 5000;
		AF.User.storage = 10;
		// The stations string becomes row 0 one value per entry, so column 10 holds the "2" that
		// the staff tests read and change.
		AF.User.ShopItem[0] = stations.Split(',').ToList();
		AF.User.Stuff[2][1] = hp;
		AF.User.Stuff[2][13] = "0";
		// The fourth and fifth values, 12 and 17, are what the gear window later shows as "ATK
		// 12-17".
		AF.User.Onuse[10] = "301,1,0,12,17,0,0,0,2,62".Split(',').ToList();
		AF.User.StuffSkill[0] = Enumerable.Repeat("0", 58).ToList();
		AF.User.Stuff[3] = new List<string> { "Mira", "50", "0", "8", "0", "10", "0", "15", "0", "9", "0", "12", "0", "999", "999", "999", "999", "999", "2" };
		// Area 28 is the Easy level behind the Area7 button and 29 is its harder level, so Area7
		// starts with just these two levels open.
		foreach (int area in new[] { 0, 28, 29 })
			AF.MC.UnlockAdvanture(area);
		if (more != null)
			more();
		// The tests work on the state as loaded back, not on the values set in memory above.
		Play.Reload(3f);
	}

	static void RunUntil(System.Func<bool> done)
	{
		// At most 1200 steps of half a second each, so a condition gets 600 seconds of game time
		// before the assert below fails the test.
		for (int i = 0; i < 1200 && !done(); i++)
			EngineLoop.Run(0.5f);
		Assert.True(done());
	}

	static bool ResultShown()
	{
		return Host.Find("AdventureResult") != null;
	}

	[Fact]
	public void ARunInTheWoodsEndsInSuccessAndBringsItsFindsHome()
	{
		Stable();
		// A copy, because Material is changed in place when the finds come home.
		int[] before = (int[])AF.User.Material.Clone();
		Do("click horse0", "click Area0", "click GoAdventure", "wait 3");
		Assert.True(AF.User.money < 5000);
		Assert.Equal("Setting out!", Text("Lane0Info"));

		RunUntil(() => Text("Lane0End") == "Success!");
		Do("click Lane0Result");
		RunUntil(ResultShown);
		Do("click ResultOK");

		// Column 0 of an area's row counts its finished runs.
		Assert.Equal("1", AF.User.Advanture[0][0]);
		Assert.True(AF.User.Material.Sum() > before.Sum());
		// Stone, iron ore and crystal come only from rock veins here: each find counts under
		// its own column, which the area panel reveals.
		for (int m = 3; m <= 5; m++)
			Assert.Equal(AF.User.Material[m + 1] - before[m + 1], int.Parse(AF.User.Advanture[0][1 + m]));
	}

	[Fact]
	public void TheLevelOfAnAreaGoesNoHigherThanItsOpenLevels()
	{
		Stable();
		// Area7 opens at its lowest open level, and two clicks on AreaHarder go only one step up,
		// since 28 and 29 are the only levels open for it.
		Do("click horse0", "click Area7");
		Assert.Equal("Easy", Text("AreaLevel"));
		Do("click AreaHarder", "click AreaHarder");
		Assert.Equal("Normal", Text("AreaLevel"));
		Assert.Equal(1, AF.User.advchoice[7]);
		Do("click AreaEasier");
		Assert.Equal("Easy", Text("AreaLevel"));
	}

	[Fact]
	public void ARecalledStaffMemberStopsAndTheResultOpens()
	{
		Stable();
		// Opening Lane0Result 12 seconds in, while the run still goes, calls the staff member
		// back.
		Do("click horse0", "click Area0", "click GoAdventure", "wait 12", "click Lane0Result");
		RunUntil(ResultShown);

		Assert.Equal("Tomas pulled out of the adventure.", Text("Lane0Info"));
		// The asserts read the stable button's CC before and after the result closes: the run
		// state is cleared only on ResultOK.
		Assert.True(Host.Find("horse0").GetComponent<ShopItemButton>().CC.craft_rate < 1f);
		Do("click ResultOK");
		Assert.Null(Host.Find("Lane0Run"));
		Assert.False(Host.Find("horse0").GetComponent<ShopItemButton>().CC.crafting);
	}

	[Fact]
	public void SettingOutAgainFromTheResultPaysAndRunsTheSameArea()
	{
		Stable();
		Do("click horse0", "click Area7", "click GoAdventure");
		// The price of one run, read from the drop in money from 5000.
		int cost = 5000 - AF.User.money;
		Do("wait 5", "click Lane0Result");
		RunUntil(ResultShown);
		Do("click ResultAgain");

		// Again pays once more, so two runs cost twice the price in total.
		Assert.Equal(5000 - 2 * cost, AF.User.money);
		Assert.Equal("1", AF.User.Advanture[28][0]);
		Do("wait 3");
		Assert.Equal("Setting out!", Text("Lane0Info"));
		Assert.Equal(28, Host.Find("horse0").GetComponent<ShopItemButton>().CC.GetComponent<AdvantureControl>().AdvID);
	}

	[Fact]
	public void AnUnarmedStaffMemberFallsAndTheFindsAreLost()
	{
		// At this step of the tutorial the ruins' guardian always waits at the end.
		Stable(hp: "60", tutorial: 99);
		// Takes gear slot 0 off staff row 2, Tomas, so he goes out unarmed with 60 health.
		Do("click StaffButton", "click StaffRowDetail#2", "click Gear0Off", "click StaffDetailClose", "click StaffClose");
		int[] before = (int[])AF.User.Material.Clone();
		Do("click horse0", "click Area7", "click AreaHarder", "click GoAdventure");

		RunUntil(() => Text("Lane0End") == "Failed...");
		Do("click Lane0Result");
		RunUntil(ResultShown);

		Assert.Equal("Failed... all the loot was lost.", Text("ResultFinds"));
		// Nothing from a lost run reaches the materials.
		Assert.Equal(before, AF.User.Material);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AGoldStableKeepsAboutHalfTheFindsOfALostRun(bool auto)
	{
		// Entry 4 of the stations is 3 here instead of 1.
		Stable("0,0,0,0,3,1,0,0,0,0,2,0,0", hp: "60", tutorial: 99);
		AF.MC.AdvantureAuto = auto;
		Do("click StaffButton", "click StaffRowDetail#2", "click Gear0Off", "click StaffDetailClose", "click StaffClose");
		Do("click horse0", "click Area7", "click AreaHarder", auto ? "click GoAdventureAuto" : "click GoAdventure");
		RunUntil(() => Text("Lane0End") == "Failed...");
		// A long run's worth of wood in the pack when it falls.
		List<int> pack = Host.Find("horse0").GetComponent<ShopItemButton>().CC.GetComponent<AdvantureControl>().Inventory;
		// Each 1 in the pack counts as one of material 1, so the 400 added should bring home
		// between 150 and 260, about half, whether or not the run is auto.
		pack.AddRange(Enumerable.Repeat(1, 400));
		int before = AF.User.Material[1];
		if (auto)
			RunUntil(() => AF.User.Advanture[29][0] == "1");
		else
		{
			Do("click Lane0Result");
			RunUntil(ResultShown);
		}

		Assert.InRange(AF.User.Material[1] - before, 150, 260);
	}

	[Fact]
	public void WithAutoAdventuresOnARunEndsAndTheNextSetsOutByItself()
	{
		Stable();
		// MainControl's key sequence turns this on.
		AF.MC.AdvantureAuto = true;
		Do("click horse0", "click Area0", "click GoAdventureAuto");
		int cost = 5000 - AF.User.money;

		RunUntil(() => AF.User.Advanture[0][0] == "1");
		// Money has fallen past the first run's price, so the next run has paid by itself.
		Assert.True(AF.User.money < 5000 - cost);
		Do("wait 3");
		Assert.Equal("Setting out!", Text("Lane0Info"));
		Assert.False(ResultShown());
	}

	[Fact]
	public void TheStaffListSortsByNameStatsOrWorkplace()
	{
		Stable();
		Do("click StaffButton");
		// By name Mira comes first. STR puts Tomas first, INT puts Mira first, and by work the row
		// shows Tomas at the Stable.
		Assert.Equal(new[] { "Mira", "Tomas" }, new[] { Text("StaffRowName#1"), Text("StaffRowName#2") });
		Do("click SortBySTR");
		Assert.Equal(new[] { "Tomas", "Mira" }, new[] { Text("StaffRowName#1"), Text("StaffRowName#2") });
		Do("click SortByINT");
		Assert.Equal("Mira", Text("StaffRowName#1"));
		Do("click SortByWork");
		Assert.Equal(new[] { "Tomas", "Stable" }, new[] { Text("StaffRowName#1"), Text("StaffRowPlace#1") });
	}

	[Fact]
	public void RestTakesAWorkerOffTheStableButNotWhileAway()
	{
		Stable();
		Do("click horse0", "click Area0", "click GoAdventure", "wait 3", "click StaffButton", "click StaffRowWork#2");
		// While Tomas is away, Rest leaves stable column 10 at "2"; after the run it toggles the
		// column between "0" and "2".
		Assert.Equal("2", AF.User.ShopItem[0][10]);
		Assert.Equal("Stable", Text("StaffRowPlace#2"));

		Do("click StaffClose", "click Lane0Result");
		RunUntil(ResultShown);
		Do("click ResultOK", "click StaffButton", "click StaffRowWork#2");
		Assert.Equal("0", AF.User.ShopItem[0][10]);
		Assert.Equal("Not working", Text("StaffRowPlace#2"));
		Do("click StaffRowWork#2");
		Assert.Equal("2", AF.User.ShopItem[0][10]);
	}

	[Fact]
	public void AWorkerDraggedOntoTheStableWorksThere()
	{
		Stable("1,0,0,0,1,1,2,0,0,0,0,0,0");
		Do("click MoveButton", "drag Staff2(Clone) Horse1LP", "click MoveButton");

		// The drag moves the worker's "2" from column 6 to column 10 of the stations row.
		Assert.Equal(new[] { "0", "2" }, new[] { AF.User.ShopItem[0][6], AF.User.ShopItem[0][10] });
		Do("click horse0");
		Assert.Equal("Tomas", Text("WorkerName"));
	}

	[Fact]
	public void GearTakenOffGoesToStorageAndCanBePutBackOn()
	{
		Stable();
		Do("click StaffButton", "click StaffRowDetail#2");
		Assert.Contains("Wooden Sword", Text("Gear0Name"));
		Do("click Gear0Off");
		Assert.Null(AF.User.Onuse[10]);
		// The piece taken off goes to storage whole, its first value "301" being the item id.
		Assert.Equal("301", AF.User.Storage.Single()[0]);
		Assert.Equal(" ", Text("Gear0Name"));

		Do("click Gear0", "click StorageSlot(Clone)", "click ResultUse");
		Assert.Equal("301", AF.User.Onuse[10][0]);
		Assert.Empty(AF.User.Storage);
		Do("click Gear0Info");
		Assert.Equal("ATK 12-17", Text("ResultAttack"));
	}

	[Fact]
	public void ASkillIsChosenFromTheBookOnceOnly()
	{
		Stable();
		Do("click StaffButton", "click StaffRowDetail#2", "click Skill0Off");
		// Skill0Off empties column 13 to "999"; learning Double Strike, skill 0, through Skill1
		// writes "0" into column 14.
		Assert.Equal("999", AF.User.Stuff[2][13]);
		Do("click Skill1");
		Assert.Equal("Double Strike", Text("SkillName"));
		Do("click LearnSkill");
		Assert.Equal("0", AF.User.Stuff[2][14]);
		Assert.Equal("Double Strike", Text("Skill1Name"));

		Do("click Skill0", "click LearnSkill");
		// Picking the same skill for slot 0 again is refused while column 14 holds it, and column
		// 13 stays "999".
		Assert.Equal("This skill is already equipped.", Text("MessageText"));
		Assert.Equal("999", AF.User.Stuff[2][13]);
	}

	[Fact]
	public void TakingOffASkillLeavesAShieldInTheMainHandAndEmptiesTheSlot()
	{
		// Tomas has learned 202 and 204, and with 204 holds a shield in his main hand.
		Stable(more: () =>
		{
			// A list whose first value is 501, which the test checks is still there after the
			// skill comes off.
			AF.User.Onuse[10] = "501,1,0,4,6,0,0,0,2,50".Split(',').ToList();
			AF.User.Stuff[2][13] = "202";
			AF.User.Stuff[2][14] = "204";
			foreach (int sk in new[] { 202, 204 })
				AF.User.StuffSkill[sk] = Enumerable.Repeat("999", 58).ToList();
		});
		Do("click StaffButton", "click StaffRowDetail#2", "click Skill0Off");

		Assert.Equal("999", AF.User.Stuff[2][13]);
		Assert.Equal("501", AF.User.Onuse[10][0]);
	}

	[Fact]
	public void TheBestiaryShowsTheEnemiesMetAndTheDropsSeen()
	{
		// Slimes met six times in the Quiet Woods, one killed, its first drop seen.
		Stable(more: () =>
		{
			// Column 15 of the Quiet Woods row counts the slimes met. The four flags in
			// EnemyAvailable[2] mark met, killed, and which drops have been seen.
			AF.User.Advanture[0][15] = "6";
			AF.User.EnemyAvailable[2] = new List<string> { "1", "1", "0", "0" };
		});
		Do("click BookButton");

		// The bestiary has tab 5 labelled Easy and no tab 6.
		Assert.Equal("Easy", Text("BookTab5"));
		Assert.Null(Host.Find("BookTab6"));
		Assert.Equal("Slime", Text("BookEntryName#2"));
		Do("click BookEntry(Clone)#2");
		Assert.Equal("Slime", Text("EnemyName"));
		// Drop 0 is flagged as seen and shows its name; drop 1 is not and shows "???".
		Assert.Equal(new[] { "Slime Jelly", "???" }, new[] { Text("EnemyDrop0"), Text("EnemyDrop1") });
	}

	[Fact]
	public void TheGuardiansGoldenCardEndsTheTutorial()
	{
		Stable(tutorial: 99);
		Do("click horse0", "click Area7", "click AreaHarder", "click GoAdventure");
		RunUntil(() => Text("Lane0End") == "Success!");
		Do("click Lane0Result");
		RunUntil(ResultShown);
		Do("click ResultOK");

		// Material 112 is zero once the result closes, and the tutorial later reaches 100 with
		// column 3 of EnemyAvailable[77] set.
		Assert.Equal(0, AF.User.Material[112]);
		RunUntil(() => AF.User.tutorial == 100);
		Assert.Equal("1", AF.User.EnemyAvailable[77][3]);
	}

	[Fact]
	public void AnAgainRefusedForWantOfMoneyLeavesTheResultOpenAndCountsTheRunOnce()
	{
		Stable();
		Do("click horse0", "click Area7", "click GoAdventure", "wait 5", "click Lane0Result");
		RunUntil(ResultShown);
		// Money is set to 0, so the price of another run cannot be paid.
		AF.MC.setmoney(0);
		Do("click ResultAgain");
		Assert.True(ResultShown());
		// The finished run is not counted while the refused result stays open; it is counted once,
		// on ResultOK.
		Assert.Equal("0", AF.User.Advanture[28][0]);
		Do("click MessageOK", "click ResultOK");
		Assert.Equal("1", AF.User.Advanture[28][0]);
	}
}
