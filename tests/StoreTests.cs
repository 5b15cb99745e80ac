/*
 * Launches the game scene fresh for each fact and checks the store through Play.Coins, Play.Text,
 * PlayerPrefs, panel states and the printed log: daily coins, pack prices and purchases, the
 * banner, the rewarded video, backgrounds and thrown items.
 */
using System;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Year times 1000 plus day of year, the form these tests write to lastDayPlayed; subtracting
	/// one gives a different day.
	/// </summary>
	static readonly float today = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;

	[Fact]
	public void CoinsAreGivenOnTheFirstLaunchAndOnceOnANewDay ()
	{
		Play.Launch ();
		Assert.Equal (1000, Play.Coins);
		Assert.Equal ("1000", Play.Text ("freeCoinsText"));
		Assert.True (Play.InState ("freeCoinsPanel", "Down"));
		Assert.Equal (new[] { "1000", "1000", "1000" }, new[] { Play.Text ("currentCoins"), Play.Text ("storeCoinsText"), Play.Text ("galleryCoinsText") });
		Assert.Equal ("0", Play.Text ("coinsText"));
		// The same day with Coins set to 42: no new grant, so the balance stays 1000 and coinsText
		// shows 42.
		PlayerPrefs.SetFloat ("lastDayPlayed", today);
		PlayerPrefs.SetInt ("Coins", 42);
		Play.Relaunch ();
		Assert.Equal (1000, Play.Coins);
		Assert.Equal ("42", Play.Text ("coinsText"));
		// A previous day gives the daily 500: 1000 + 500 = 1500.
		PlayerPrefs.SetFloat ("lastDayPlayed", today - 1);
		Play.Relaunch ();
		Assert.Equal (1500, Play.Coins);
		Assert.Equal ("500", Play.Text ("freeCoinsText"));
	}

	[Fact]
	public void PacksShowMarketPricesAndAreGivenOnlyWhenPaid ()
	{
		Play.Launch ();
		Assert.Equal (new[] { "$0.99", "$1.99", "$4.99", "$9.99" }, new[] { Play.Text ("storePackBigSmall"), Play.Text ("storePackSmall"), Play.Text ("storePackMedium"), Play.Text ("storePackBig") });
		// The market stub does not pay yet, so no coins and no no_ads key follow.
		Scenes.Click ("OnClickSmallCoinsPack");
		Assert.Contains ("big_small_pack was not paid for", Play.Seen);
		Assert.Equal (1000, Play.Coins);
		Assert.False (PlayerPrefs.HasKey ("no_ads"));

		SoomlaStore.marketPays = true;
		// Input is switched off first, so the assertion shows that the purchase turns it back on.
		Play.Post ("TurnOnOffInput", false);
		Scenes.Click ("OnClickMediumCoinsPack");
		// The medium pack adds 500 coins, 1000 to 1500, and removes ads.
		Assert.Equal (1500, Play.Coins);
		Assert.True (PlayerPrefs.HasKey ("no_ads"));
		Assert.False (Play.Shown ("AdMobBanner"));
		Assert.True (Play.InState ("panelStore", "Up"));
		Assert.True (InputController.inputON);
	}

	[Fact]
	public void ASmartBannerShowsAtTheTopUntilAdsAreRemoved ()
	{
		Play.Launch ();
		Assert.Contains ("banner SmartBanner created at Top", Play.Seen);
		Assert.Contains ("banner ad loaded", Play.Seen);
		PlayerPrefs.SetInt ("no_ads", 1);
		Play.Relaunch ();
		// Launch makes a new log, so Seen holds only this launch's output, with one more frame to
		// let any banner appear.
		Engine.Frame ();
		Assert.DoesNotContain ("banner", Play.Seen);
	}

	[Fact]
	public void ARewardedVideoGivesCoinsOnceADay ()
	{
		Play.Launch ();
		// The Vungle stub makes an ad available one frame after init, so a second frame is needed
		// before the button is enabled.
		Engine.Frame ();
		Assert.True (Play.Get<UnityEngine.UI.Button> ("btn-vungle").enabled);
		Scenes.Click ("OnClickPlayVungle");
		Assert.True (Play.Shown ("customDialogVungle"));
		Assert.False (InputController.inputON);
		Scenes.Click ("OnCancelPlayVungle");
		Assert.False (Play.Shown ("customDialogVungle"));
		Assert.True (InputController.inputON);

		Scenes.Click ("OnClickPlayVungle");
		Scenes.Click ("OnAcceptPlayVungle");
		// Accepting grants the 500 coins at once, 1000 to 1500, before the ad ends.
		Assert.Equal (1500, Play.Coins);
		Assert.False (Play.Shown ("customDialogVungle"));
		// 3.1 seconds passes the stub's three-second ad; the button's fade is looked for only
		// after the ad-over line.
		Engine.Run (3.1f);
		Assert.Contains ("btn-vungle alpha 0", Play.Seen.Substring (Play.Seen.IndexOf ("Vungle ad is over")));
		Assert.True (InputController.inputON);
		Play.Relaunch ();
		Engine.Run (0.1f);
		// On the same day's relaunch the button stays disabled.
		Assert.False (Play.Get<UnityEngine.UI.Button> ("btn-vungle").enabled);
	}

	[Fact]
	public void BackgroundsAreBrowsedAndBoughtWithEnoughCoins ()
	{
		Play.Launch ();
		Scenes.Click ("previousBackground");
		Assert.Equal ("1/3", Play.Text ("indicatorText"));
		// Three nexts from 1/3 stop at 3/3 instead of wrapping.
		for (int i = 0; i < 3; i++)
			Scenes.Click ("nextBackground");
		Assert.Equal ("3/3", Play.Text ("indicatorText"));
		// With only 1000 coins the purchase fails: the store opens, input turns off and the
		// background is not saved.
		Scenes.Click ("changeBackground");
		Assert.True (Play.InState ("panelStore", "Down"));
		Assert.False (InputController.inputON);
		Assert.Equal (0, PlayerPrefs.GetInt ("background"));

		// 1000 more coins make 2000; the purchase costs 1500, leaving 500.
		StoreInventory.GiveItem ("coins", 1000);
		Scenes.Click ("changeBackground");
		Assert.Equal ("background3", Play.Get<SpriteRenderer> ("Background").sprite.name);
		Assert.Equal (500, Play.Coins);
		Assert.True (Play.InState ("panelGallery", "Up"));
		Assert.True (InputController.inputON);
		Play.Relaunch ();
		Assert.Equal ("background3", Play.Get<SpriteRenderer> ("Background").sprite.name);
	}

	[Fact]
	public void ThrownItemsShowAndSoundForThreeSecondsForTheirCoins ()
	{
		Play.Launch ();
		// 600 more make 1600, which the four throws use up exactly.
		StoreInventory.GiveItem ("coins", 600);
		Scenes.Click ("throwFlowers");
		Assert.False (Play.InState ("Character", "Defend"));
		Scenes.Click ("throwEggs");
		Assert.True (Play.InState ("Character", "Defend"));
		Scenes.Click ("throwTomatoes");
		Scenes.Click ("throwBirds");
		Assert.Equal (0, Play.Coins);
		foreach (string item in new[] { "Egg", "Tomato", "Flower", "Bird" })
			Assert.True (Play.Get<SpriteRenderer> (item).enabled);
		Assert.Contains ("Ole plays ole", Play.Seen);
		Assert.Contains ("Flurry event throwBirds", Play.Seen);
		// A throw with no coins left opens the store instead.
		Scenes.Click ("throwEggs");
		Assert.True (Play.InState ("panelStore", "Down"));
		Assert.False (InputController.inputON);
		// 3.1 seconds passes the three seconds the thrown items show and sound.
		Engine.Run (3.1f);
		foreach (string item in new[] { "Egg", "Tomato", "Flower", "Bird" })
			Assert.False (Play.Get<SpriteRenderer> (item).enabled);
		Assert.Contains ("BackgroundBird stops backgroundBird", Play.Seen);
	}
}
