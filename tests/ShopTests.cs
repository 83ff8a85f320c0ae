/*
 * Drives the lobby's market and the arena's shop by clicks and checks coins, labels, GunDefinition
 * state and saved PlayerPrefs. Arena takes a started world through single player into the arena
 * and opens the shop. Buy clicks an item and confirms it with btnYes. World.Start(0, false, true)
 * starts again with the earlier prefs, so the coins, levels and bomb counts saved before come
 * back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Coins, the arena's shop (guns, bombs, extras, the weapons scroller) and the lobby's market.
public class ShopTests
{
	static Commands Arena(Commands run)
	{
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.5", "click btnShop", "wait 0.5");
		return run;
	}

	static string Text(string name)
	{
		var c = Commands.Control(name);
		// Only dfLabel and dfButton controls can be read this way; any other control type fails
		// the cast.
		return c is dfLabel ? ((dfLabel)c).Text : ((dfButton)c).Text;
	}

	static GunDefinition Def(string name) { return GunDefinition.FindByName(name); }

	static void Buy(Commands run, string gun) { run.Run("click " + gun, "click btnYes", "wait 0.1"); }

	[Fact]
	public void CoinsStartAt1000AreKeptAcrossRunsAndEveryLabelAndKasaFollow()
	{
		var run = World.Start();
		run.Run("wait 0.1");
		Assert.Equal(new[] { "1000", "1000" }, new[] { Text("lblCoins"), PlayerPrefs.GetInt("Coins").ToString() });
		// shooter1 adds 13 coins, 1000 to 1013, and plays Kasa on the lobby's main camera.
		run.Run("send Market AddGoldCoins shooter1");
		Assert.Equal("1013", Text("lblCoins"));
		Assert.Equal("Kasa", GameObject.Find("Main Camera").audio.lastOneShot.name);
		run = Arena(World.Start(0, false, true));
		Assert.Equal("1013", Text("lblCoins"));
		// Buying AK47 costs 52, so 1013 becomes 961 after the restart, and the Kasa sound now
		// comes from the player.
		Buy(run, "AK47");
		Assert.Equal("961", Text("lblCoins"));
		Assert.Equal("Kasa", Helpers.GetShooter().audio.lastOneShot.name);
	}

	[Fact]
	public void AGunClickBuysActivatesScrollsSavesAndSaysSo()
	{
		var run = Arena(World.Start());
		Assert.Equal("52 pixel coins, buy now", Text("AK47Price"));
		Assert.Equal(new[] { 0.75f, 0.2f }, new[] { ((dfSlider)Commands.Control("AK47Ammo")).Value, ((dfSlider)Commands.Control("AK47Power")).Value });
		Buy(run, "AK47");
		// The first buy only activates the gun at level 0, saved under its name: 1000 - 52 = 948,
		// and the label now prices level 1.
		Assert.Equal(new[] { "You have successfully purchased AK47", "948", "52 pixel coins to level 1" }, new[] { Text("Info"), Text("lblCoins"), Text("AK47Price") });
		Assert.True(Def("AK47").Activate);
		Assert.Equal(0, PlayerPrefs.GetInt("AK47", -1));
		Buy(run, "AK47");
		Assert.Equal(new[] { "You have successfully updated AK47 to level 1 ", "26 pixel coins to level 2" }, new[] { Text("Info"), Text("AK47Price") });
		Assert.Equal(new[] { 1, 26, 33 }, new[] { Def("AK47").GunLevel, Def("AK47").Damage, Def("AK47").BulletsInClip });
	}

	[Fact]
	public void TheLastLevelStopsTheGunAndSavedLevelsComeBackAfterARestart()
	{
		var run = Arena(World.Start());
		// Three buys cost 52 to purchase, 52 to reach level 1 and 26 to reach level 2, so 1000 -
		// 130 = 870.
		for (int i = 0; i < 3; i++) Buy(run, "AK47");
		Assert.Equal(new[] { "No more update!", "870" }, new[] { Text("AK47Price"), Text("lblCoins") });
		run.Run("click AK47");
		// At the last level the gun's click is refused and logged, and no coins are taken.
		Assert.Contains("could not do: clicked AK47", World.Output.ToString());
		Assert.Equal("870", Text("lblCoins"));
		// After the restart the saved level 2 comes back with its damage of 34, and the gun stays
		// disabled and active.
		Arena(World.Start(0, false, true));
		Assert.False(Commands.Control("AK47").IsEnabled);
		Assert.Equal(new[] { 2, 34 }, new[] { Def("AK47").GunLevel, Def("AK47").Damage });
		Assert.Equal("No more update!", Text("AK47Price"));
		Assert.Contains("AK47", GunDefinition.AllActivateGunsName());
	}

	[Fact]
	public void ABombClickBuysThreeSplitIntoClipAndReserveAndTheCountComesBack()
	{
		var run = Arena(World.Start());
		var frag = Def("Frag_Grenade");
		frag.BulletsNow = 2;
		frag.BulletsMax = 0;
		// Bomb clicks buy without a confirm click. Each adds three to BulletsNow, 2 becoming 5,
		// while BulletsMax stays 0. The two clicks take 20 coins in all.
		run.Run("click Frag_Grenade", "click Flashbang");
		Assert.Equal(new[] { 5, 0 }, new[] { frag.BulletsNow, frag.BulletsMax });
		Assert.Equal(new[] { "You have successfully purchased  3x Flashbang", "980", "13 pixel coins to buy 3 bombs " }, new[] { Text("Info"), Text("lblCoins"), Text("Frag_GrenadePrice") });
		Assert.True(Def("Flashbang").Activate);
		// Two more frag buys make 5 + 3 + 3 = 11, and that count survives the restart.
		run.Run("click Frag_Grenade", "click Frag_Grenade");
		Arena(World.Start(0, false, true));
		Assert.Equal(new[] { 11, 0 }, new[] { Def("Frag_Grenade").BulletsNow, Def("Frag_Grenade").BulletsMax });
		Assert.Equal(new[] { 500, 7503 }, new[] { Def("Flashbang").BulletsNow, Def("Flashbang").BulletsMax });
	}

	[Fact]
	public void TheConfirmDialogsAskForTheirItemOrTheNextLevelAndYesBuys()
	{
		var run = World.Start();
		// A market product's dialog names its product id and disables the Market panel while it is
		// open.
		run.Run("click btnShooter3");
		Assert.Equal("Are you sure? skyhuntingblockshooter3", Text("lblConfirmMarket"));
		Assert.False(Commands.Control("Market").IsEnabled);
		Arena(run);
		run.Run("click AK47");
		Assert.Equal("Are you sure? AK47", Text("lblConfirm"));
		// While the AK47 dialog is open, a Glock click does not replace its text. No ends the
		// dialog with no coins taken, and after 2.5 s pnlConfirm no longer appears in the shown
		// controls.
		run.Run("click Glock", "click btnNo", "wait 2.5", "show");
		Assert.Equal(new[] { "1000", "Are you sure? AK47" }, new[] { Text("lblCoins"), Text("lblConfirm") });
		Assert.DoesNotContain("pnlConfirm", World.Output.ToString());
		Buy(run, "AK47");
		Buy(run, "AK47");
		run.Run("click AK47");
		// Once the gun is bought and at level 1, the dialog asks for the next level instead of
		// naming the item.
		Assert.Equal("Are you sure you want to update AK47 to level 2?", Text("lblConfirm"));
		run.Run("click btnYes");
		Assert.Equal(2, Def("AK47").GunLevel);
	}

	[Fact]
	public void FullHealthFullAmmoAndGoldCoinProducts()
	{
		var run = World.Start();
		run.Run("wait 0.1");
		// The seven products add 3058 coins, so 1000 ends at 4058. shooter8 adds nothing.
		int[] amounts = { 13, 40, 70, 145, 290, 700, 1800 };
		int coins = 1000;
		for (int i = 0; i < amounts.Length; i++)
		{
			run.Run("send Market AddGoldCoins shooter" + (i + 1));
			Assert.Equal((coins += amounts[i]).ToString(), Text("lblCoins"));
			Assert.Equal("You got " + amounts[i] + " pixel coins.", Text("Info"));
		}
		run.Run("send Market AddGoldCoins shooter8");
		Assert.Equal("4058", Text("lblCoins"));
		Arena(run);
		var gm = World.Find<GameManager>();
		gm.Health = 40;
		Def("Frag_Grenade").BulletsNow = 1;
		run.Run("click btnHealth");
		// Full health costs 6 coins (4058 to 4052) and restores 100; full ammo costs 6 more (4052
		// to 4046) and fills Frag_Grenade to 500 of 1000.
		Assert.Equal(new[] { "You have successfully purchased  HEALTH", "4052" }, new[] { Text("Info"), Text("lblCoins") });
		Assert.Equal(100, gm.Health);
		run.Run("click btnAmmo");
		Assert.Equal(new[] { "You have successfully purchased  FULL AMMO", "4046" }, new[] { Text("Info"), Text("lblCoins") });
		Assert.Equal(new[] { 500, 1000 }, new[] { Def("Frag_Grenade").BulletsNow, Def("Frag_Grenade").BulletsMax });
	}

	[Fact]
	public void InsufficientFundsChangeNothing()
	{
		var run = World.Start();
		// Five coins are less than any of the four prices tried below.
		PlayerPrefs.SetInt("Coins", 5);
		Arena(run);
		var gm = World.Find<GameManager>();
		gm.Health = 40;
		foreach (string buy in new[] { "AK47", "Frag_Grenade", "btnHealth", "btnAmmo" })
		{
			((dfLabel)Commands.Control("Info")).Text = "";
			run.Run("click " + buy, "click btnYes");
			Assert.Equal(new[] { "Insufficient funds. Please get coins.", "5" }, new[] { Text("Info"), Text("lblCoins") });
		}
		// Frag_Grenade stays at its starting 3 of 5000, and nothing is saved for the refused
		// items.
		Assert.Equal(new[] { 40, 3, 5000, 5 }, new[] { gm.Health, Def("Frag_Grenade").BulletsNow, Def("Frag_Grenade").BulletsMax, PlayerPrefs.GetInt("Coins") });
		Assert.False(Def("AK47").Activate || PlayerPrefs.HasKey("AK47") || PlayerPrefs.HasKey("Frag_Grenade"));
		Assert.Equal("52 pixel coins, buy now", Text("AK47Price"));
	}

	[Fact]
	public void TheScrollerListsActiveGunsByNameWithinBoundsAndFollowsAPurchase()
	{
		var run = Arena(World.Start());
		// Prev at the first item stays on Frag_Grenade, and two Nexts over the two active bombs
		// stop at SmokeGrenade.
		run.Run("click btnPrevGun", "wait 0.1");
		Assert.Equal(new[] { "3/5000", "Frag_Grenade" }, new[] { Text("lblGunAmmo"), Text("lblGunInfo") });
		run.Run("click btnNextGun", "click btnNextGun", "wait 0.1");
		Assert.Equal(new[] { "300/5000", "SmokeGrenade" }, new[] { Text("lblGunAmmo"), Text("lblGunInfo") });
		Buy(run, "Shotgun");
		Buy(run, "AK47");
		// The scroller rebuilds in name order with the bought guns. Its labels then show
		// Frag_Grenade's 3/5000 instead of SmokeGrenade's.
		Assert.Equal(new[] { "AK47", "Frag_Grenade", "Shotgun", "SmokeGrenade" }, Commands.Control("pnlScroller").Controls.Select(c => c.name));
		Assert.Equal(new[] { "3/5000", "Frag_Grenade" }, new[] { Text("lblGunAmmo"), Text("lblGunInfo") });
	}
}
