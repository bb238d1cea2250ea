/*
 * Plays the shop scene through clicks on named objects and checks money, the ShopItem rows and the
 * storage rows kept in AF.User. ShopPastTutorial builds the usual starting point: a new game past
 * its tutorial, given money and storage, saved and loaded again. Each storage row is split at
 * commas into ten strings. Its first field is the gear id, and its last is the price shown as
 * "Price: N".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests
{
	/// <summary>A new game played through its intro, then saved by the game as a shop past the
	/// tutorial with this money and these storage rows (gearID,...,price), and loaded again.</summary>
	static void ShopPastTutorial(int money, params string[] storage)
	{
		Play.NewGame();
		// A tutorial value of 100 marks the shop as past the tutorial.
		AF.User.tutorial = 100;
		AF.User.money = money;
		foreach (string row in storage)
			AF.User.Storage.Add(row.Split(',').ToList());
		// Reloading makes the shop come from the saved data rather than from objects built during
		// play.
		Play.Reload(3f);
	}

	[Fact]
	public void EachCopyOfAStationCostsMoreUntilAllFourAreBuilt()
	{
		ShopPastTutorial(2000);
		// Furnace copies cost 150, 300, 450 and 600, so after two copies the label offers the
		// third at 450.
		Do("click ShopButton", "click Buyfurnace", "click Buyfurnace");
		Assert.Equal("450", Text("BuyfurnaceLabel"));
		Do("click Buyfurnace", "click Buyfurnace", "click Buyfurnace");

		// The fifth click buys nothing: 2000 − 1500 leaves 500.
		Assert.Equal(2000 - 150 - 300 - 450 - 600, AF.User.money);
		Assert.Equal("500", Text("Money"));
		Assert.Equal("Sold out", Text("BuyfurnaceLabel"));
		// All four ShopItem rows get "1" at index 0 once built.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("1", AF.User.ShopItem[i][0]));
		Assert.NotNull(Host.Find("furnace3").GetComponent<ShopItemButton>().CC);
	}

	[Fact]
	public void ChestsBoughtInAnyOrderStayInTheirPlacesAfterALoad()
	{
		ShopPastTutorial(2000, "301,0,0,5,8,0,0,0,2,40");
		// Slot 1 gets a furnace but no chest; chest 2 comes before chest 0, which is then enlarged.
		Do("click ShopButton", "click Buyfurnace", "click Buyfurnace", "click Buychest2", "click Buychest0", "click Buychest0");
		// The second chest0 click enlarges the chest for 150, and the next enlargement is offered
		// at 300.
		Assert.Equal("300", Text("Buychest0Label"));
		Do("click ShopClose");
		// 2000 − 800 leaves 1200.
		Assert.Equal(2000 - 150 - 300 - 100 - 100 - 150, AF.User.money);
		Assert.Equal(30, AF.User.storage);
		for (int load = 0; load < 2; load++)
		{
			if (load == 1)
			{
				AF.User.SaveAll();
				EngineLoop.LoadScene("AF");
				EngineLoop.Run(3f);
			}
			foreach (string chest in new[] { "chest0", "chest2" })
			{
				Do("click " + chest, "wait 2");
				// Each chest opens on the one stored item, priced 40.
				Assert.Equal("Price: 40", Text("ResultPrice"));
				Do("click ResultClose", "wait 2");
			}
		}
	}

	[Fact]
	public void UpgradingAStationKeepsItsWorkerAtWork()
	{
		ShopPastTutorial(1000);
		Do("click ShopButton", "click Buyhandwork", "click ShopClose");
		// Index 8 of row 0 holds a worker id. The reload makes that worker appear.
		AF.User.ShopItem[0][8] = "2";
		Play.Reload(3f);

		Do("click handwork0", "wait 1", "click StationUpgrade", "click Upgrade", "wait 1");
		Assert.Equal(600, AF.User.money);
		// The upgrade raises the level kept at index 2 to "2", and the worker stays at index 8.
		Assert.Equal("2", AF.User.ShopItem[0][2]);
		Assert.Equal("Sturdy Workbench", Text("StationName"));
		CraftControl station = Host.Find("handwork0").GetComponent<ShopItemButton>().CC;
		Assert.StartsWith("Handwork2", station.name);
		Assert.Equal(2, station.stuff.GetComponent<StuffDrag>().StuffID);
		Assert.Equal("2", AF.User.ShopItem[0][8]);
		Assert.Equal("Tomas", Text("WorkerName"));
	}

	[Fact]
	public void ARightButtonDragMovesAWorkerAndARightClickClosesTheWindow()
	{
		ShopPastTutorial(1000);
		Do("click ShopButton", "click Buyhandwork", "click Buyfurnace", "click ShopClose");
		AF.User.ShopItem[0][8] = "2";
		Play.Reload(3f);

		// A right-button drag puts worker 2 on the furnace place. Row 0 then holds the worker at
		// index 6 and "0" at index 8.
		Do("rdrag Staff2(Clone) Furnace1LP", "click furnace0");
		Assert.Equal("2", AF.User.ShopItem[0][6]);
		Assert.Equal("0", AF.User.ShopItem[0][8]);
		Assert.Equal("Tomas", Text("WorkerName"));
		// Mouse button 1, a right click, closes the station window.
		Do("button 1");
		Assert.Null(Host.Find("Station"));
	}

	[Fact]
	public void ClickingACustomersBubblePaysAtOnceAndOnlyOnce()
	{
		ShopPastTutorial(100, "301,0,0,5,8,0,0,0,2,40");
		// The chest takes all 100 money. Selling the item priced 40 leaves 40.
		Do("click ShopButton", "click Buychest0", "click ShopClose", "click chest0", "wait 2", "click ResultUse", "wait 2.6", "click CustomerBubble(Clone)");
		Assert.Equal(40, AF.User.money);
		EngineLoop.Run(4f);
		// Four more seconds add nothing, so the bubble pays only once.
		Assert.Equal(40, AF.User.money);
	}

	[Fact]
	public void ASpokenLineKeepsEachOfItsRichTextTags()
	{
		ShopPastTutorial(0);
		// The clock character is the first live object that has a ClockSpeakControl.
		CharacterSpeak clock = EngineLoop.Objects.First(g => g != null && g.GetComponent<ClockSpeakControl>() != null).GetComponent<CharacterSpeak>();
		clock.Speak("<b>Hi</b> <color=red>a</color><color=blue>b</color>!", 1f, false);
		EngineLoop.Run(3f);
		// Each bold letter gets its own open and close tag. The colour tags stay as written, and a
		// space is added at the end.
		Assert.Equal("<b>H</b><b>i</b> <color=red>a</color><color=blue>b</color>! ", Text("Speech"));
	}

	[Fact]
	public void ADecorationPutsItsPictureOnTheShopWall()
	{
		ShopPastTutorial(0);
		// Setting decorationlock to 1 opens the decorations tab for the test.
		AF.User.decorationlock = 1;
		Do("click ShopButton", "click ShopTabDecorations", "click WallDeco3");

		Assert.Equal(3, AF.User.decoration[0]);
		Assert.Equal("1", AF.User.Decorations[3][0]);
		Assert.Same(AF.item.Walls[3], Host.Find("Wall").GetComponent<Image>().sprite);
		Assert.Equal(Color.green, Host.Find("WallDeco3").GetComponent<Image>().color);
		// The chosen wall button turns green and the others stay white.
		Assert.Equal(Color.white, Host.Find("WallDeco0").GetComponent<Image>().color);
	}

	[Fact]
	public void BossSkillsRiseOneLevelAPurchaseAndTheBusyDayIsBoughtOnce()
	{
		ShopPastTutorial(3000);
		Do("click ShopButton", "click ShopTabSkills", "click LearnSkill0", "click LearnSkill0", "click LearnSkill6", "click LearnSkill6");

		Assert.Equal(1, AF.User.bossskills[4]);
		Assert.Equal(4, AF.User.craftnumber);
		Assert.Equal("1", AF.User.CraftList[10][12]);
		// Skill 0 costs 200, then 500. The busy day costs 2000 once, and its second click is
		// refused, leaving 300.
		Assert.Equal(3000 - 200 - 500 - 2000, AF.User.money);
		Assert.Equal("Order Book III", Text("BossSkill0Name"));
		Assert.Equal("Sold out", Text("LearnSkill6Label"));
	}

	[Fact]
	public void AChestOpensOnTheStorageWithItsEmptyPlaces()
	{
		ShopPastTutorial(100, "351,0,0,9,14,0,0,0,2,120", "501,0,0,0,0,0,0,0,2,50");
		Do("click ShopButton", "click Buychest0", "click ShopClose", "click chest0", "wait 2");

		List<GameObject> slots = Host.Find("StorageGrid").GetComponent<DisplayStorage>().Buttons;
		// The grid always has 10 places, and only the two holding items can be clicked.
		Assert.Equal(10, slots.Count);
		Assert.Equal(2, slots.Count(s => s.GetComponent<Button>().interactable));
		Do("click StorageSlot(Clone)#2");
		// The second place holds the 501 row, priced 50.
		Assert.Equal("Price: 50", Text("ResultPrice"));
	}

	[Fact]
	public void SortPutsTheStorageInOrderOfGear()
	{
		ShopPastTutorial(100, "501,0,0,0,0,0,0,0,2,50", "301,0,0,4,9,0,0,0,2,45", "351,0,0,9,14,0,0,0,2,120", "301,0,0,5,8,0,0,0,2,40");
		Do("click ShopButton", "click Buychest0", "click ShopClose", "click chest0", "wait 2", "click Sort(Clone)", "click StorageSlot(Clone)#1");

		// Rows are ordered by gear id, then by index 4.
		Assert.Equal(new[] { "301,8", "301,9", "351,14", "501,0" }, AF.User.Storage.Select(r => r[0] + "," + r[4]));
		// After sorting, the first place holds the 301 row at 8, priced 40.
		Assert.Equal("Price: 40", Text("ResultPrice"));
	}

	[Fact]
	public void CustomersComeToTheCounterOneAtATimeAndPayForWhatWasSold()
	{
		ShopPastTutorial(100, "351,0,0,9,14,0,0,0,2,120", "301,0,0,5,8,0,0,0,2,40", "501,0,0,0,0,0,0,0,2,50");
		// Staff talk is turned off so that the only speech counted is the customers'.
		PlayerPrefs.SetInt("stafftalk", 0);
		Do("click ShopButton", "click Buychest0", "click ShopClose", "click chest0", "wait 2", "click ResultUse", "click ResultUse", "wait 6.2", "click ResultUse");

		// The third customer lines up behind the second, who is still at the counter.
		for (int i = 0; i < 40; i++)
		{
			// Forty half-second steps cover 20 seconds, and at each step at most one speech bubble
			// may be active.
			EngineLoop.Run(0.5f);
			Assert.True(EngineLoop.Objects.Count(g => g != null && g.activeInHierarchy && g.name == "Speech") <= 1);
		}
		// 100 − 100 for the chest + 120 + 40 + 50 = 210.
		Assert.Equal(210, AF.User.money);
		Assert.Equal("210", Text("Money"));
		Assert.Empty(AF.User.Storage);
	}

	[Fact]
	public void TheTutorialShopSellsTheWorkbenchThenTheChest()
	{
		Play.NewGame();
		// In the tutorial, clicks on the furnace and on the chest spend nothing before the
		// workbench is bought.
		Do("click MessageOK", "click ShopButton", "click Buyfurnace", "click Buychest0");
		Assert.Equal(500, AF.User.money);

		Do("click Buyhandwork", "click Buychest0");
		Assert.Equal(2, AF.User.tutorial);
		// The workbench and the chest together cost 200.
		Assert.Equal(300, AF.User.money);
		Assert.Equal(10, AF.User.storage);
		Assert.Null(Host.Find("ShopWindow"));
	}
}
