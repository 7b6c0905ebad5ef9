/*
 * Tests drive the game through text commands passed to Run and check the returned screen text
 * (labels, clickable buttons, banner state), along with PlayerPrefs and Helper_Score values.
 * Restart simulates a fresh launch that keeps saved progress. Win plays the first event of Map1 to
 * a victory. Output captures console text. Tests that set GoogleIAB.owned make the store report
 * items as owned, so purchases and restores succeed. Tests that leave it alone see every purchase
 * refused.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensWithBannerAndAdPlugin()
	{
		string screen = Run("show");
		Assert.Contains("ad banner shown", screen);
		Assert.Contains("label Map1Action: play", screen);
		Assert.Contains("clickable: Map1, Map2, ShopButton, MoreGamesButton", screen);
		// Pins the publisher id the ad plugin holds once the menu has started.
		Assert.Equal("YOUR_ADMOB_PUBLISHER_ID", AdMobAndroid.publisherId);
	}

	/// <summary>
	/// Runs between steps that must see persisted data, such as stars, unlocks, banner state and
	/// medals, as a newly started game would.
	/// </summary>
	static void Restart()
	{
		EngineLoop.Reset();
		// The path is assigned its own value rather than a new one, so the restarted program keeps
		// reading the prefs that earlier steps saved.
		PlayerPrefs.path = PlayerPrefs.path;
		Program.Start(false);
	}

	static string Win()
	{
		// The one-second wait lets the level scene load before Event1 is clicked.
		Run("click Map1", "wait 1");
		// a 2 s event ends before any enemy reaches its route's end: a win
		Find<Level_Timer>().levelTime = 2f;
		// Eight seconds covers the two-second event plus the transition to the win screen.
		return Run("click Event1", "wait 8");
	}

	/// <summary>
	/// Console.Out is restored in finally even if the action throws, so later output is never left
	/// redirected into a discarded writer.
	/// </summary>
	static string Output(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// Used to check that panels and buttons of a screen that was left are no longer present.
	/// </summary>
	static bool Active(string name) { return Named(name) != null; }

	[Fact]
	public void MapTilesShowStarsAndLoadTheirLevel()
	{
		// Arguments are scene, event index and stars. Map1 earns 3+2=5. Map2's one star brings the
		// total to 6, and "18 to unlock" means the unlock target is 24.
		Helper_Score.SetStars(2, 0, 3);
		Helper_Score.SetStars(2, 5, 2);
		Helper_Score.SetStars(3, 0, 1);
		Restart();
		string screen = Run("show");
		Assert.Contains("label Map1Stars: 5 earned", screen);
		Assert.Contains("label Map2Action: buy", screen);
		Assert.Contains("label Map2Stars: 18 to unlock", screen);
		Assert.Contains("Map2Lock", screen);
		Assert.StartsWith("scene 2 (level)", Run("click Map1", "wait 1"));
	}

	[Fact]
	public void MapUnlocksOnceTotalStarsReachItsTarget()
	{
		// Seven events at 3 stars plus one at 2 gives 23, one short of the 24 target.
		for (int i = 0; i < 8; i++) Helper_Score.SetStars(2, i, i < 7 ? 3 : 2);
		Restart();
		Assert.Contains("label Map2Stars: 1 to unlock", Run("show"));
		// A star earned inside Map2 itself still counts toward the total, reaching 24 and
		// unlocking it.
		Helper_Score.SetStars(3, 0, 1);
		Restart();
		string screen = Run("show");
		Assert.Contains("label Map2Action: play", screen);
		Assert.Contains("label Map2Stars: 1 earned", screen);
		Assert.StartsWith("scene 3 (level)", Run("click Map2", "wait 1"));
	}

	[Fact]
	public void BuyingALockedMapUnpaidDisablesButtonsUntilTheStoreAnswers()
	{
		// No ownership is set here, so the store refuses the purchase. While it is pending, every
		// menu button is disabled.
		string screen = Run("click Map2");
		Assert.Contains("label PurchaseInProgress: purchase in progress", screen);
		Assert.Contains("clickable: Map1 (disabled), Map2 (disabled), ShopButton (disabled), MoreGamesButton (disabled)", screen);
		screen = Run("wait 0.2");
		Assert.DoesNotContain("PurchaseInProgress", screen);
		Assert.Contains("clickable: Map1, Map2, ShopButton, MoreGamesButton", screen);
		Assert.Contains("label Map2Action: buy", screen);
		Assert.Contains("ad banner shown", screen);
	}

	[Fact]
	public void PaidMapPurchaseUnlocksItAndDropsTheBannerForGood()
	{
		// Every SKU is reported owned, so any purchase succeeds.
		GoogleIAB.owned = sku => true;
		string screen = Run("click Map2", "wait 0.2");
		Assert.Contains("label Map2Action: play", screen);
		Assert.Contains("ad banner none", screen);
		// The banner flag is saved, so the Restart below still shows no banner.
		Assert.Equal(1, PlayerPrefs.GetInt("ad_banner_disabled"));
		Restart();
		screen = Run("show");
		Assert.Contains("ad banner none", screen);
		Assert.Contains("label Map2Action: play", screen);
	}

	[Fact]
	public void ShopOpensPicksAWeaponAndGoesBack()
	{
		// The shop replaces the map screen, so map buttons are absent.
		string screen = Run("click ShopButton");
		Assert.Contains("label M40Name: M40", screen);
		Assert.Contains("ETX50Button", screen);
		Assert.DoesNotContain("Map1", screen);
		screen = Run("click M82Button");
		Assert.Contains("label M82Buy: buy", screen);
		Assert.False(Active("M40Panel"));
		// White marks the selected weapon, yellow the equipped one (M40 by default) and gray the
		// rest.
		Assert.Equal(Color.white, Named("M82Button").GetComponent<UILabel>().color);
		Assert.Equal(Color.yellow, Named("M40Button").GetComponent<UILabel>().color);
		Assert.Equal(Color.gray, Named("L96Button").GetComponent<UILabel>().color);
		screen = Run("click ShopBack");
		Assert.Contains("clickable: Map1, Map2, ShopButton, MoreGamesButton", screen);
		Assert.False(Active("M82Panel"));
		Assert.False(Active("ShopBack"));
	}

	[Fact]
	public void EquippedWeaponIsTheOneTheLevelFires()
	{
		GoogleIAB.owned = sku => true;
		string screen = Run("click ShopButton", "click L96Button", "click L96Buy", "wait 0.2");
		Assert.Contains("label L96Equip: equip", screen);
		screen = Run("click L96Equip");
		Assert.Contains("label L96Equip: equipped", screen);
		// The key is read with its stored spelling. L96 is saved as id 1.
		Assert.Equal(1, PlayerPrefs.GetInt("equiped_weapon_id"));
		Assert.Equal(Color.yellow, Named("L96Button").GetComponent<UILabel>().color);
		// Starting Event1 shows which weapon the level actually gives the player.
		Run("click ShopBack", "click Map1", "wait 1", "click Event1", "wait 1");
		Assert.IsType<Player_Weapon_L96>(Player_Manager.Instance.activeWeapon);
		// After two more seconds of play the pause menu leads back to the main menu, where M40 is
		// re-equipped.
		Run("wait 2", "click PauseButton", "click PauseMainMenu", "wait 1", "click ShopButton", "click M40Button");
		Assert.Contains("label M40Equip: equipped", Run("click M40Equip"));
		Run("click ShopBack", "click Map1", "wait 1", "click Event1", "wait 1");
		Assert.IsType<Player_Weapon_M40>(Player_Manager.Instance.activeWeapon);
	}

	[Fact]
	public void BuyingAWeaponUnpaidLeavesItLocked()
	{
		string screen = Run("click ShopButton", "click M82Button", "click M82Buy");
		Assert.Contains("label PurchaseInProgress: purchase in progress", screen);
		Assert.Contains("M82Buy (disabled)", screen);
		Assert.Contains("ShopBack (disabled)", screen);
		screen = Run("wait 0.2");
		Assert.DoesNotContain("PurchaseInProgress", screen);
		Assert.DoesNotContain("(disabled)", screen);
		Assert.Contains("label M82Buy: buy", screen);
		// The M82 unlock flag stays at 0 after a refused purchase.
		Assert.Equal(0, PlayerPrefs.GetInt("unlocked_weapon_id2"));
	}

	[Fact]
	public void RestoreFindsNothingOwnedAndReenablesTheButton()
	{
		string screen = Run("click ShopButton", "click Restore");
		Assert.Contains("label RestoreInProgress: restore in progress", screen);
		Assert.Contains("Restore (disabled)", screen);
		screen = Run("wait 0.2", "click M82Button");
		Assert.DoesNotContain("RestoreInProgress", screen);
		Assert.DoesNotContain("(disabled)", screen);
		Assert.Contains("label M82Buy: buy", screen);
		Assert.Contains("ad banner shown", screen);
	}

	[Fact]
	public void PaidRestoreUnlocksOnlyTheOwnedItems()
	{
		// Only the M82 and the Map2 SKUs count as owned, so L96 must stay purchasable.
		GoogleIAB.owned = sku => sku == "weapon_m82" || sku == "map_city";
		string screen = Run("click ShopButton", "click Restore", "wait 0.2", "click M82Button");
		Assert.Contains("label M82Equip: equip", screen);
		// A restore that finds owned items also turns the ad banner off.
		Assert.Contains("ad banner none", screen);
		Assert.Contains("label L96Buy: buy", Run("click L96Button"));
		Assert.Contains("label Map2Action: play", Run("click ShopBack"));
		Assert.Equal(1, PlayerPrefs.GetInt("ad_banner_disabled"));
	}

	[Fact]
	public void MoreGamesOpensTheStoreLinkAndGoesBack()
	{
		string screen = Run("click MoreGamesButton");
		Assert.Contains("clickable: AppstoreButton, MoreGamesBack", screen);
		// The link is only written to the console, so the click is wrapped in Output.
		Assert.Contains("open url: www.google.com", Output(() => Run("click AppstoreButton")));
		screen = Run("click MoreGamesBack");
		Assert.Contains("clickable: Map1, Map2, ShopButton, MoreGamesButton", screen);
		Assert.False(Active("AppstoreButton"));
	}

	[Fact]
	public void GameServicesLoadBackWhatTheWinScreenReported()
	{
		Helper_Score.SetHighScore(3, 4, 4321);
		// Five medals set here plus the one the win earns for Event1 make the six checked below.
		for (int i = 1; i < 6; i++) Helper_Score.SetAccuracyMedal(2, i);
		Assert.Contains("label WinLevelName: level 1", Win());
		// The restart's console log carries what the game services sign-in loaded back.
		string log = Output(Restart);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("deadshot_main: 4321", log);
		// 6 of 12 events hold the accuracy medal
		Assert.Contains("\tmedal_accuracy 50 False", log);
		// Only the presence of the efficiency entry is checked, not its value.
		Assert.Contains("\tmedal_efficiency ", log);
	}

	[Fact]
	public void BetterWeaponOfferOpensTheShopOnThatWeapon()
	{
		Win();
		// Retrying after a win brings up the better-weapon offer.
		string screen = Run("click WinRetry");
		string weapon = Named("BetterWeaponName").GetComponent<UILabel>().text;
		// The offer names one of these two weapons, so the test accepts either.
		Assert.Contains(weapon, new[] { "M82", "ETX50" });
		screen = Run("click BetterWeaponYes", "wait 0.5");
		// Accepting returns to scene 1 with the shop already open on the offered weapon's panel.
		Assert.StartsWith("scene 1 (main menu)", screen);
		Assert.Contains("clickable: ShopBack", screen);
		Assert.True(Active(weapon + "Panel"));
		Assert.False(Active("M40Panel"));
	}

	[Fact]
	public void ProgressLastsToTheNextStart()
	{
		Win();
		Restart();
		string screen = Run("click Map1", "wait 1");
		// After the restart, the won event's medal and the level select state are still shown.
		Assert.Contains("clickable: Event1, Event2, LevelSelectMainMenu", screen);
		Assert.Contains("Event1AccuracyMedal", screen);
	}

	[Fact]
	public void ScoresKeepTheBestAndTheirTotals()
	{
		// A lower star count does not replace a higher one, so event 0 keeps 2 and the total is
		// 2+3=5.
		Helper_Score.SetStars(2, 0, 2);
		Helper_Score.SetStars(2, 0, 1);
		Helper_Score.SetStars(2, 1, 3);
		Assert.Equal(2, Helper_Score.GetStars(2, 0));
		Assert.Equal(5, Helper_Score.GetTotalStars());
		// Each event keeps its best score. The total sums the bests, 600+200=800.
		Helper_Score.SetHighScore(2, 0, 500);
		Helper_Score.SetHighScore(2, 0, 300);
		Helper_Score.SetHighScore(3, 0, 200);
		Helper_Score.SetHighScore(2, 0, 600);
		Assert.Equal(600, Helper_Score.GetHighScore(2, 0));
		Assert.Equal(800, Helper_Score.GetAllHighScores());
		// Setting a medal twice counts once. Scene 2 totals only its own events 0 and 3, so the
		// count is 2.
		Helper_Score.SetAccuracyMedal(2, 0);
		Helper_Score.SetAccuracyMedal(2, 0);
		Helper_Score.SetAccuracyMedal(2, 3);
		Helper_Score.SetAccuracyMedal(3, 0);
		Helper_Score.SetEfficiencyMedal(2, 5);
		Assert.Equal(2, Helper_Score.GetTotalAccuracyMedals(2));
		Assert.Equal(1, Helper_Score.GetTotalEfficiencyMedals(2));
		Assert.True(Helper_Score.GetAccuracyMedal(3, 0));
		Assert.False(Helper_Score.GetEfficiencyMedal(3, 0));
	}
}
