/*
 * Exercises the game's boot, menu, shop, sound and ad behaviour end to end through the World base
 * class, which starts the game, advances time, taps UI items by path and exposes the saved data,
 * the log text and the current level. Most tests open with Menu(...), whose optional text seeds
 * saved values such as "Gems=2\n". Checks then compare live GameData fields, on-screen texts, the
 * prefs file and log lines. UI changes are checked only after a short Wait, because pages and
 * labels are asserted after time has passed rather than on the tap itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World {
	[Fact]
	public void BootPicksSpritesByScreenHeightInitsAdsAndOpensMenuLoaderAfterOneSecond() {
		foreach (var screen in new[] { new { height = 480, platform = "1x" }, new { height = 720, platform = "2x" }, new { height = 1080, platform = "4x" } }) {
			// Width follows a 16:9 ratio with integer division, so the heights 480, 720 and 1080
			// give widths 853, 1280 and 1920; only the height is expected to choose the sprite
			// platform.
			Start("", screen.height * 16 / 9, screen.height);
			Wait(0.1f);
			Assert.Equal(screen.platform, tk2dSystem.CurrentPlatform);
		}
		Assert.Contains("Chartboost init", Log);
		// Steps up to 60 frames of 1/30 s (two seconds) and stops as soon as the loader level is
		// left, so Time.time then marks when the switch happened.
		for (int i = 0; i < 60 && Host.Level == "loader"; i++) Host.Frame(1f / 30);
		Assert.Equal("menuLoader", Host.Level);
		Assert.InRange(Time.time, 1, 1.1f);
	}

	[Fact]
	public void MenuLoaderCachesMenuAdsDropsUiManagerAndKeepsOneCopyOfItsObjects() {
		Start("");
		// Frames until the first menu level is reached, giving the menu loader time to run and
		// cache its ads.
		for (int i = 0; i < 60 && Host.Level != "menu1"; i++) Host.Frame(1f / 30);
		Assert.True(Chartboost.CBBinding.hasCachedInterstitial("menu") && Chartboost.CBBinding.hasCachedMoreApps());
		Assert.Null(GameObject.Find("tk2dUIManager"));
		// References are kept before a round trip through the game and back, to prove the
		// returning menu reuses the objects instead of replacing them.
		GameData data = Data;
		LocalSkript local = LocalSkript.SharedLocalSkript;
		IAPManager iap = Find<IAPManager>("IAP");
		Wait(0.1f);
		Tap("Accept");
		Tap("Accept");
		Tap("Play");
		Wait(0.1f);
		Tap("PauseButton");
		Tap("PauseWindow/inMenu");
		Wait(0.1f);
		Assert.Equal("menu1", Host.Level);
		Assert.Same(data, Data);
		Assert.Same(data, Find<GameData>("Gamedata"));
		Assert.Same(local, LocalSkript.SharedLocalSkript);
		Assert.Same(local, Find<LocalSkript>("Localization"));
		Assert.Same(iap, Find<IAPManager>("IAP"));
		Assert.Contains("Copy destroy", Log);
		// Exactly one object of each of the three names may remain after the copy made by
		// re-entering the menu is destroyed.
		Assert.Equal(3, Host.Objects.Count(o => new[] { "Gamedata", "Localization", "IAP" }.Contains(o.name)));
	}

	[Fact]
	public void SavedProgressStartsAtFirstLaunchValuesSavesEachSetterAndCountsOnlyGainedCoins() {
		Menu();
		// First-launch values, in this order: weapon power, health, coins, gems, level, sound,
		// all-time coins and killed robots.
		Assert.Equal(new[] { 1, 3, 300, 1, 1, 1, 300, 0 }, new[] { Data.WeaponPower, Data.HealtCount, Data.Coins, Data.Gems, Data.Level, Data.Sound, Data.AllCoins, Data.KilledRobots });
		var setters = new System.Collections.Generic.Dictionary<string, System.Action<int>> { { "WeaponPower", Data.setWeaponPower },
			{ "HealtCount", Data.setHealtCount }, { "Gems", Data.setGems }, { "Level", Data.setLevel }, { "Sound", Data.setSound },
			{ "KilledRobots", Data.setKilledRobots }, { "Coins", Data.setCoins } };
		foreach (var setter in setters) {
			setter.Value(7);
			// Each setter must write its key to the prefs file at once.
			Assert.Contains(setter.Key + "=7\n", System.IO.File.ReadAllText(prefs));
		}
		// Lowering coins from 300 to 7 did not reduce the all-time total.
		Assert.Equal(300, Data.AllCoins);
		Data.setCoins(100);
		// Raising coins from 7 to 100 is a gain of 93, so the all-time total goes from 300 to 393.
		Assert.Contains("AllCoins=393\n", System.IO.File.ReadAllText(prefs));
		// Restarting with no seed text reloads everything from the prefs file written above.
		Start();
		Wait(1.2f);
		Assert.Equal(new[] { 7, 7, 100, 7, 7, 7, 393, 7 }, new[] { Data.WeaponPower, Data.HealtCount, Data.Coins, Data.Gems, Data.Level, Data.Sound, Data.AllCoins, Data.KilledRobots });
	}

	[Fact]
	public void QuestOfTheLevelTypesItselfOutAcceptShowsItWholeThenOpensPage2() {
		Menu("Level=4\nGems=2\n");
		// Trailing underscores are stripped so that only the typed prefix is compared.
		string typed = Text("Quest").TrimEnd('_');
		// With Level=4 the quest shown is quest(3), so the quest index is the level minus one.
		Assert.StartsWith(typed, LocalSkript.SharedLocalSkript.quest(3));
		Assert.Contains("Mission 4: run to point B", LocalSkript.SharedLocalSkript.quest(3));
		Wait(0.5f);
		Assert.True(Text("Quest").TrimEnd('_').Length > typed.Length);
		// The first Accept completes the text at once; the second Accept moves to page 2.
		Tap("Accept");
		Assert.Equal(LocalSkript.SharedLocalSkript.quest(3), Text("Quest"));
		Wait(0.5f);
		Assert.Equal(LocalSkript.SharedLocalSkript.quest(3), Text("Quest"));
		Assert.Equal(Vector3.one, GameObject.Find("Page1").transform.localScale);
		Tap("Accept");
		Wait(0.5f);
		Assert.Equal(Vector3.zero, GameObject.Find("Page1").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("Page2").transform.localScale);
		Assert.Equal(new[] { "Accept", "Play", "Upgrade", "Sound on", "Free gems", "Buy" },
			new[] { "Accept/Label", "Play/Label", "UpgradeWeapon/Label", "Sound/Label", "FreeGems1/Label", "bayGem3/Label" }.Select(Text));
		// Seeded 2 gems and the first-launch 300 coins, 3 health packs and weapon power 1.
		Assert.Equal(new[] { "2", "300", "3", "1" }, new[] { "GemCount", "CounsCount", "HealtCount", "WeaponPowerCount" }.Select(Text));
	}

	[Fact]
	public void HealthPacksCostGemsWeaponLevelsCostCoinsAndAShortBalanceChangesNothing() {
		Menu("Gems=2\nCoins=150\n");
		Tap("BayHealt");
		// Each health pack costs one gem: 2 gems become 1 and health rises from 3 to 4.
		Assert.Equal(new[] { 1, 4 }, new[] { Data.Gems, Data.HealtCount });
		Tap("BayHealt");
		Tap("BayHealt");
		// The third tap finds 0 gems and changes nothing.
		Assert.Equal(new[] { 0, 5 }, new[] { Data.Gems, Data.HealtCount });
		Tap("UpgradeWeapon");
		// The first upgrade takes 100 of the 150 coins; the second finds only 50 and is refused.
		Assert.Equal(new[] { 50, 2 }, new[] { Data.Coins, Data.WeaponPower });
		Tap("UpgradeWeapon");
		Assert.Equal(new[] { 50, 2 }, new[] { Data.Coins, Data.WeaponPower });
		Wait(0.1f);
		Assert.Equal(new[] { "0", "5", "50", "2" }, new[] { "GemCount", "HealtCount", "CounsCount", "WeaponPowerCount" }.Select(Text));
	}

	/// <summary>
	/// A page counts as shown only when its scale is exactly one.
	/// </summary>
	static bool PageShown(int page) { return GameObject.Find("Page" + page).transform.localScale == Vector3.one; }

	[Fact]
	public void ShopOpensPage3AndBackReturnsToPage1ButNotWhileAPurchaseWaits() {
		Menu();
		Tap("Shop");
		Wait(0.4f);
		Assert.True(PageShown(3) && !PageShown(1));
		Tap("BackFromShopPage");
		Wait(0.4f);
		Assert.True(PageShown(1) && !PageShown(3));
		Tap("Accept");
		Tap("Accept");
		Tap("ShopOnGems");
		Wait(0.4f);
		Assert.True(PageShown(3) && !PageShown(2));
		Tap("bayGem0");
		// Back is ignored while the purchase started just before it is still waiting.
		Tap("BackFromShopPage");
		Wait(0.4f);
		Assert.True(PageShown(3));
		// Once the wait has passed, Back returns to page 1.
		Tap("BackFromShopPage");
		Wait(0.4f);
		Assert.True(PageShown(1) && !PageShown(3));
	}

	[Fact]
	public void UnpaidPurchaseWaitsIsRefusedCreditsNothingAndFreesTheButtons() {
		Menu();
		Tap("Shop");
		Tap("bayCoins0");
		Assert.Equal("Please wait...", Text("wait"));
		// Tapped while the first purchase waits, so it must be ignored: only one purchase error is
		// logged.
		Tap("bayGem0");
		Wait(0.2f);
		Assert.Equal("", Text("wait"));
		Assert.Equal(1, Count("Unity Purchase error", Log));
		// A refused purchase leaves the first-launch 300 coins and 1 gem untouched.
		Assert.Equal(new[] { 300, 1 }, new[] { Data.Coins, Data.Gems });
		Assert.DoesNotContain("com.pririrex.robotattack.firstbay", SocialHelper.Achievements);
		Tap("bayCoinsAndGem");
		Assert.Equal("Please wait...", Text("wait"));
		Wait(0.2f);
		Assert.Equal(2, Count("Unity Purchase error", Log));
		Tap("Play");
		Wait(0.1f);
		Tap("PauseButton");
		Tap("PauseWindow/inMenu");
		// After the round trip through the game, the shop buttons must accept a new purchase.
		Wait(2);
		Tap("bayCoins0");
		Wait(0.2f);
		Assert.Equal("", Text("wait"));
	}

	[Fact]
	public void PaidPurchaseCreditsEachProductAndUnlocksTheFirstPurchaseAchievement() {
		Menu();
		GoogleIAB.paysForPurchases = true;
		// Each row is the product index, then the coins and the gems it adds.
		var products = new[] { new[] { 0, 100, 0 }, new[] { 1, 500, 0 }, new[] { 2, 1000, 0 }, new[] { 3, 2500, 0 } };
		foreach (var p in products.Concat(new[] { new[] { 4, 0, 3 }, new[] { 5, 0, 10 }, new[] { 6, 0, 20 }, new[] { 7, 0, 50 }, new[] { 8, 150, 12 } })) {
			int coins = Data.Coins, gems = Data.Gems;
			// Indexes 0 to 3 map to bayCoins0..3, 4 to 7 to bayGem0..3 and 8 to the bundle button.
			Tap(p[0] < 4 ? "bayCoins" + p[0] : p[0] < 8 ? "bayGem" + (p[0] - 4) : "bayCoinsAndGem");
			Wait(0.1f);
			Assert.Equal(new[] { coins + p[1], gems + p[2] }, new[] { Data.Coins, Data.Gems });
			Assert.Equal("", Text("wait"));
		}
		Tap("bayCoins0");
		Wait(0.1f);
		Assert.Equal(300 + 4250 + 100, Data.Coins);
		Assert.Contains("com.pririrex.robotattack.firstbay", SocialHelper.Achievements);
	}

	[Fact]
	public void FreeGemsOpensTheOfferWallUnlessAPurchaseWaitsAndOfferPointsBecomeGems() {
		Menu();
		Tap("Shop");
		Tap("bayGem0");
		// Ignored because a purchase is still waiting.
		Tap("FreeGems2");
		Assert.DoesNotContain("HandleViewOpened", Log);
		Wait(0.2f);
		Tap("FreeGems2");
		Assert.Contains("HandleViewOpened", Log);
		Do("offer 5");
		// The first-launch 1 gem plus an offer of 5 points gives 6 gems.
		Assert.Equal(6, Data.Gems);
	}

	[Fact]
	public void SoundToggleMovesSpriteLabelAndSettingAndSilencesWinAndLoseSounds() {
		Menu("Level=4\nGems=1\n");
		Tap("Sound");
		Wait(0.1f);
		Assert.Equal(new object[] { "sound_off", "Sound off", 0 }, new object[] { Find<tk2dSprite>("SoundSptite").spriteName, Text("Sound/Label"), Data.Sound });
		Tap("Sound");
		Wait(0.1f);
		Assert.Equal(new object[] { "sound_on", "Sound on", 1 }, new object[] { Find<tk2dSprite>("SoundSptite").spriteName, Text("Sound/Label"), Data.Sound });
		// The third tap leaves the sound off, so both end-of-level sounds must play at volume 0.
		Tap("Sound");
		Tap("Accept");
		Tap("Accept");
		Tap("Play");
		Wait(0.1f);
		Do("die");
		Wait(0.1f);
		Tap("LoseWindow/reviveButton");
		Do("walk 0 20");
		Wait(2.5f);
		Assert.Contains("Player plays haha at volume 0\n", Log);
		Assert.Contains("Player plays win at volume 0\n", Log);
	}

	[Fact]
	public void MenuReportsCoinsAndKillAchievementsAndItsButtonsShowTheBoards() {
		Menu("KilledRobots=20\nAllCoins=900\n");
		// The all-time coins seeded here are reported as the leaderboard score.
		Assert.Equal(900, SocialHelper.Scores["YOUR_LEADERBOARD_ID"]);
		// 20 killed robots unlocks the 5, 10 and 20 kill achievements, compared here in sorted
		// order.
		Assert.Equal(new[] { "com.pririrex.robotattack.10", "com.pririrex.robotattack.20", "com.pririrex.robotattack.5" }, SocialHelper.Achievements.OrderBy(a => a));
		Tap("Leaderboard");
		Assert.Contains("Leaderboards: YOUR_LEADERBOARD_ID 900", Log);
		Tap("Achievement");
		Assert.Contains("Achievements: com.pririrex.robotattack.5", Log);
	}

	[Fact]
	public void CachedMenuAndPauseAdsAreEachShownOnce() {
		Menu();
		Wait(1);
		// Each cached menu ad is shown once, however long the menu stays open.
		Assert.Equal(new[] { 1, 1 }, new[] { Count("Chartboost shows interstitial menu", Log), Count("Chartboost shows more apps", Log) });
		Tap("Accept");
		Tap("Accept");
		Tap("Play");
		Wait(0.1f);
		for (int i = 0; i < 3; i++) {
			Tap("PauseButton");
			Tap("PauseWindow/back");
		}
		// Three pauses show the pause interstitial only once, but each pause counts toward
		// more-apps showings, which here reach 2.
		Assert.Equal(new[] { 1, 2 }, new[] { Count("Chartboost shows interstitial pause", Log), Count("Chartboost shows more apps", Log) });
	}

	[Fact]
	public void SocialButtonsOpenTheAppLinkThenTheWebPage() {
		Menu();
		Tap("Twitter");
		Tap("Facebook");
		// Each button logs the app link before the web page, Twitter first.
		Assert.Contains("OpenURL twitter://user?id=1000000000\nOpenURL https://twitter.com/PririrexGames\n"
			+ "OpenURL fb://profile/100000000000000\nOpenURL https://www.facebook.com/PririrexGames\n", Log);
	}

	[Fact]
	public void PlaySetsRobotStrengthFromTheLevelAndOpensItsSceneEverySixLevels() {
		foreach (var level in new[] { new { number = 3, scene = "2Ab" }, new { number = 6, scene = "4Ab" }, new { number = 7, scene = "1" } }) {
			Play(level.number);
			Assert.Equal(level.scene, Host.Level);
			// Level 3 gives attack 1 + 3/2 = 2 and HP 7; level 6 gives 4 and 13; level 7 gives 4
			// and 15, with integer division.
			Assert.Equal(new[] { 1 + level.number / 2, 1 + level.number * 2 }, new[] { Data.RobotAttackPower, Data.RobotHP });
		}
	}
}
