/*
 * Plays the mission board, customer orders, achievements and tutorial pages through the UI. Each
 * test goes through Shop, which starts a new game, lets the setup delegate change AF.User, then
 * saves and reloads so the board is built from the changed save. Assertions read visible texts by
 * object name, PlayerPrefs keys for the customer order and achievements, and the Mission array,
 * where the tests use 1 for open and 2 for done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MissionTests
{
	/// <summary>A new game played through its intro (which pays mission 0), then changed by setup,
	/// saved by the game and loaded again, as a player's later launch.</summary>
	static void Shop(Action setup)
	{
		Play.NewGame();
		setup();
		Play.Reload(1f);
	}

	const string Sword = "301,0,0,12,17,0,0,0,2,62";

	static IEnumerable<string> Texts(string name)
	{
		// Only active objects count, so rows of a hidden tab or closed window are left out. The
		// order follows EngineLoop.Objects, which the asserts compare as the listed order.
		return EngineLoop.Objects.Where(g => g != null && g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Text>().text);
	}

	[Fact]
	public void TheBoardListsTheTabsMissionsWithTheMetOnesFirst()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.Mission[1] = 2;
			AF.User.Mission[3] = 1;
			AF.User.Mission[4] = 1;
			AF.User.Mission[7] = 1;
			AF.User.Material[201] = 3;
		});
		Do("click MissionButton");
		// With 3 of material 201, Otto's mission reads 3/3 and is listed first with Deliver
		// enabled. Lisa's unmet mission follows with Deliver disabled.
		Assert.Equal(new[] { "Ironmonger Otto:Iron for the Smith", "Envoy Lisa:Furnace and Anvil" }, Texts("MissionName"));
		Assert.Equal("3/3", Text("MissionProgress"));
		Assert.True(Host.Find("Deliver#1").GetComponent<Button>().interactable);
		Assert.False(Host.Find("Deliver#2").GetComponent<Button>().interactable);

		Do("click MissionTab1");
		Assert.Equal(new[] { "Customer order", "Customer order", "Merchant Pell:Shop Investment" }, Texts("MissionName"));
	}

	[Fact]
	public void AnOpenMissionWithoutARowIsSkippedAndTheRestOfTheTabIsListed()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.Mission[1] = 2;
			AF.User.Mission[5] = 1;
			AF.User.Mission[6] = 1;
		});
		// Missions 5 and 6 are open but only one row is listed, so an open mission without a row
		// is passed over and the rest is still drawn. MissionScroll is expected to be absent.
		Do("click MissionButton", "click MissionTab1", "click MissionTab0");
		Assert.Equal(new[] { "Mastery" }, Texts("MissionName").Select(t => t.Split(':')[1]));
		Assert.Null(Host.Find("MissionScroll"));
	}

	[Fact]
	public void HandingInTheFirstOrderPaysOpensTheNextMissionAndMovesTheTutorialOn()
	{
		Shop(() =>
		{
			AF.User.tutorial = 4;
			AF.User.Storage.Add(Sword.Split(',').ToList());
		});
		// At tutorial step 4 the stored sword meets the first order. Deliver marks mission 1 done
		// and opens mission 2, adds 200 to the intro's 500, gives 2 of material 726, fills
		// Advanture[0] and moves the tutorial to step 5.
		Do("click MissionButton", "click Deliver");

		Assert.Equal(2, AF.User.Mission[1]);
		Assert.Equal(1, AF.User.Mission[2]);
		Assert.Equal("700", Text("Money"));
		Assert.Equal(2, AF.User.Material[726]);
		Assert.NotNull(AF.User.Advanture[0]);
		// The tutorial's sword stays in storage to be equipped later.
		Assert.Single(AF.User.Storage);
		Assert.Equal(5, AF.User.tutorial);
		Assert.Contains("gave you a map", Text("TutorialText"));
		Assert.Equal("Mission complete", Text("MessageTitle"));
		Assert.Equal("Partner:Clear the Woods", Text("MissionName"));
	}

	[Fact]
	public void AMissionWithAStoryIsPaidWhenItsEventEnds()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.money = 1000;
			AF.User.Mission[3] = 1;
		});
		// The furnace and forge cost 150 each. Handing in mission 3 starts an event and closes the
		// board, and the mission stays at 1 until the event ends. It then pays 300 (1000 − 150 −
		// 150 + 300 = 1000) and fills worker row 3.
		Do("click ShopButton", "click Buyfurnace", "click Buyforge", "click ShopClose", "click MissionButton", "click Deliver");
		Assert.Null(Host.Find("Missions"));
		Assert.True(AF.EC.Onevent);
		Assert.Equal(1, AF.User.Mission[3]);

		EngineLoop.Run(15f);
		Assert.False(AF.EC.Onevent);
		Assert.Equal(2, AF.User.Mission[3]);
		Assert.Equal(1000 - 150 - 150 + 300, AF.User.money);
		Assert.NotNull(AF.User.Stuff[3]);
	}

	[Fact]
	public void ACustomerOrderIsPaidAndTheNextOneCanBeHandedInWhenItComes()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.money = 0;
			AF.User.Storage.Add(Sword.Split(',').ToList());
			AF.User.Storage.Add(Sword.Split(',').ToList());
		});
		Do("click MissionButton", "click MissionTab1");
		// The order wants one gear 301 and two are stored, so progress reads 2/1. RMPrice has one
		// leading character before the number, which Substring(1) drops.
		Assert.Equal("W301@N1", PlayerPrefs.GetString("RMRequirement"));
		Assert.Equal("2/1", Text("MissionProgress"));
		int price = int.Parse(PlayerPrefs.GetString("RMPrice").Substring(1));
		Do("click Deliver", "click MessageOK");
		Assert.Equal(price, AF.User.money);
		Assert.Single(AF.User.Storage);
		Assert.Equal("Thank you! Come back for the next order.", Text("MissionDetail"));

		// The board is opened again while the order is done, and stays open until the next one.
		Do("click MissionClose", "click MissionButton", "click MissionTab1");
		// RMTime is backdated six minutes while the board stays open. Within a second the board is
		// expected to show the next order, counting the one sword left as 1/1.
		PlayerPrefs.SetString("RMTime", DateTime.Now.AddMinutes(-6).ToString());
		EngineLoop.Run(1f);
		Assert.Equal("1/1", Text("MissionProgress"));
		int next = int.Parse(PlayerPrefs.GetString("RMPrice").Substring(1));
		Do("click Deliver");
		Assert.Equal(price + next, AF.User.money);
		Assert.Empty(AF.User.Storage);
		// The list is drawn again, so the bulk order counts what is left.
		Assert.StartsWith("0/", Text("MissionProgress#2"));
	}

	[Fact]
	public void CustomerOrdersAskForEveryGearTheShopCanMake()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.CraftAvailable[351] = true;
		});
		HashSet<string> asked = new HashSet<string>();
		for (int i = 0; i < 30; i++)
		{
			// Thirty resets, with recipes 301 and 351 both available, must between them ask for
			// both and nothing else. Only the part before '@' is kept.
			AF.MC.ResetRandomMission();
			asked.Add(PlayerPrefs.GetString("RMRequirement").Split('@')[0]);
		}
		Assert.Equal(new[] { "W301", "W351" }, asked.OrderBy(s => s));
	}

	[Fact]
	public void TheHintOfAHuntListsTheAreasOfTheEnemy()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.Mission[1] = 2;
			AF.User.Mission[2] = 1;
		});
		// The hint for open mission 2 is expected to name both areas where its enemy appears.
		Do("click MissionButton", "click MissionHint");

		Assert.Equal("Where to get it", Text("MessageTitle"));
		Assert.Contains("Quiet Woods Easy", Text("MessageText"));
		Assert.Contains("Old Ruins Easy", Text("MessageText"));
	}

	[Fact]
	public void AnAchievementUnlockedWhileAnotherShowsGetsItsOwnThreeSeconds()
	{
		Shop(() => AF.User.tutorial = 100);
		AF.MC.UnlockAchievement(74);
		// Step runs one frame so the first card is drawn. Achievement 75's PlayerPrefs key is
		// written at once, even though its card has to wait.
		EngineLoop.Step();
		Assert.Equal(AF.Sys.ReadString("Achievement", "name_en", 74), Text("AchievementName"));
		EngineLoop.Run(1.5f);
		AF.MC.UnlockAchievement(75);
		Assert.True(PlayerPrefs.HasKey("ACHPE75"));

		// The first closes after 3 seconds and the second shows a second later, for 3 seconds.
		EngineLoop.Run(4f);
		Assert.Equal(AF.Sys.ReadString("Achievement", "name_en", 75), Text("AchievementName"));
		// 74 shows from 0 to 3 seconds and 75 from 4 to 7 seconds. The check at 5.5 seconds sees
		// 75, and the one at 7.5 seconds finds no card.
		EngineLoop.Run(2f);
		Assert.Null(Host.Find("AchievementCard"));
	}

	[Fact]
	public void SmallSavingsWaitsForTenThousandGoldInThePurse()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.money = 9990;
			AF.User.Storage.Add(Sword.Split(',').ToList());
		});
		Do("click ShopButton", "click Buychest0", "click ShopClose");
		// The chest costs 100 (9990 → 9890), and buying it alone does not unlock achievement 0.
		// Delivering the customer order lifts the purse to 10000 or more, and only then is ACHPE0
		// stored.
		Assert.Equal(9890, AF.User.money);
		Assert.False(PlayerPrefs.HasKey("ACHPE0"));

		Do("click MissionButton", "click MissionTab1", "click Deliver");
		Assert.True(AF.User.money >= 10000);
		Assert.True(PlayerPrefs.HasKey("ACHPE0"));
		Assert.Equal("Small Savings", Text("AchievementName"));
	}

	[Fact]
	public void TheAchievementListShowsWhatIsDoneAndHowFarTheRestAre()
	{
		Shop(() =>
		{
			AF.User.tutorial = 100;
			AF.User.money = 3100;
			AF.MC.UnlockAchievement(45);
		});
		Do("click PauseButton", "click Settings", "click AchievementsButton");

		List<string> states = Texts("AchievementRowState").ToList();
		// One row per Achievement ID. Row 0 shows money progress as 3100/10000, row 45 reads
		// Unlocked and row 4 Locked.
		Assert.Equal(AF.Sys.Count("Achievement", "ID"), states.Count);
		Assert.Equal("3100/10000", states[0]);
		Assert.Equal("Unlocked", states[45]);
		Assert.Equal("Locked", states[4]);
	}

	[Fact]
	public void TutorialPagesTurnWithinTheReadOnesAndClosingFreesTheButtons()
	{
		Shop(() => AF.User.tutorial = 1);
		Assert.Contains("Buy a Chest", Text("TutorialText"));
		Assert.False(Host.Find("MissionButton").GetComponent<Button>().interactable);

		// Three pages back from step 1's page reach the welcome page, and three forward return to
		// Buy a Chest.
		Do("click TutorialBack", "click TutorialBack", "click TutorialBack");
		Assert.Contains("Welcome to your shop", Text("TutorialText"));
		Do("click TutorialNext", "click TutorialNext", "click TutorialNext");
		Assert.Contains("Buy a Chest", Text("TutorialText"));

		// Confirming the close removes the page and enables the mission button. Buying a chest
		// afterwards must not bring the page back.
		Do("click TutorialClose", "click TutorialCloseYes");
		Assert.Null(Host.Find("TutorialText"));
		Assert.True(Host.Find("MissionButton").GetComponent<Button>().interactable);
		// Later steps no longer bring the page back.
		Do("click ShopButton", "click Buychest0");
		Assert.Null(Host.Find("TutorialText"));
	}

	[Fact]
	public void ALaunchRestoresTheTutorialStepAndRepairsMissions()
	{
		Shop(() =>
		{
			AF.User.tutorial = 11;
			AF.User.Mission[4] = 2;
		});
		// The save had step 11 with mission 4 done. After the load the tutorial is at 99 and
		// mission 286 is open, showing the Old Ruins page and, 3 seconds later, the closing page.
		Assert.Equal(99, AF.User.tutorial);
		Assert.Equal(1, AF.User.Mission[286]);
		Assert.Contains("Old Ruins", Text("TutorialText"));
		EngineLoop.Run(3f);
		Assert.Contains("That is all for now", Text("TutorialText"));
	}

	[Fact]
	public void TheTutorialsFirstWorkAndCraftRedrawTheirHiddenWindowsWithoutAFault()
	{
		Play.NewGame();
		Do("click MessageOK", "click ShopButton", "click Buyhandwork", "click Buychest0");
		System.IO.TextWriter stderr = Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Captures Console.Error around the first work assignment and the first craft, and any
		// output fails the test.
		Console.SetError(log);
		try
		{
			Do("click StaffButton", "click StaffRowWork", "click handwork0", "click Recipe(Clone)", "click Craft");
		}
		finally
		{
			Console.SetError(stderr);
		}
		Assert.Equal("", log.ToString());
		Assert.Equal(4, AF.User.tutorial);
		// 2 * 4 is field 8, the recipe of queue row 0.
		Assert.NotEqual("0", AF.User.CraftList[0][2 * 4]);
	}
}
