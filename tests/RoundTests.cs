/*
 * Plays whole rounds through the World helpers and checks what the player sees and what GameData
 * banks. Levels 1 and 4 show results in windows that slide between x 2000 (parked) and 0 (on
 * screen). Levels 2 and 3 are read from Host.Drawn and answered with TouchButton. Each case starts
 * over with Play and fresh prefs. Banked coins are 300 plus the payout shown: 452, 354 and 528 are
 * 300 plus 152, 54 and 228, and the kills-only pause exit leaves 300.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : World {
	static float WindowX(string window) { return GameObject.Find(window).transform.localPosition.x; }

	[Fact]
	public void SurvivalClockTurnsRedUnder15ThenTheWinWindowPaysKillsAndBonusAndInMenuBanksIt() {
		Play(1);
		Do("kill 2");
		var clock = Find<tk2dTextMesh>("Time");
		var round = Find<TimeScriptV2>("Player");
		// Polls every quarter second for at most 62 seconds and stops as soon as the clock reaches
		// zero.
		for (int i = 0; i < 62 * 4 && round.gameTime > 0; i++) {
			Wait(0.25f);
			// The colour is checked only while time remains, so the clock's colour at zero is left
			// out.
			if (round.gameTime > 0) Assert.Equal(round.gameTime < 15 ? Color.red : Color.white, clock.color);
		}
		// Gives the win window time to slide in. A timeScale of 0 then shows the round is frozen.
		Wait(2.5f);
		Assert.Equal(new[] { 0f, 0 }, new[] { WindowX("WinWindow"), Time.timeScale });
		Assert.Equal(new[] { "2", "4", "152" }, new[] { "killedCountText", "bonusCountText", "moneyCountText" }.Select(Text));
		Tap("WinWindow/inMenu");
		// inMenu banks the round: the level goes from 1 to 2, Coins rise from 300 to 452 by the
		// 152 paid, and the two kills are stored.
		Assert.Equal(new[] { 2, 452, 2 }, new[] { Data.Level, Data.Coins, Data.KilledRobots });
		// One more frame lets the scene load finish before the level name is read.
		Host.Frame(1f / 30);
		Assert.Equal("menuLoader", Host.Level);
	}

	[Fact]
	public void RunToBWinsWithSecondsLeftAsBonusAndLosesWhenTheClockRunsOut() {
		Play(4);
		Do("walk 0 15");
		// 73 frames at 30 fps stop short of B, so the clock keeps running. Two more frames reach B
		// and stop time.
		Wait(73 / 30f);
		Do("walk 0 0");
		Wait(0.2f);
		Assert.Equal(1, Time.timeScale);
		Do("walk 0 15");
		Wait(2 / 30f);
		Do("walk 0 0");
		Wait(0.1f);
		Assert.Equal(0, Time.timeScale);
		// The seconds left, truncated, become the bonus, and the money is 11 per second: with 40
		// left the window shows 40 and 440.
		int left = (int)Find<TimeScriptV2>("Player").gameTime;
		Wait(2.5f);
		Assert.Equal(0, WindowX("WinWindow"));
		Assert.Equal(new[] { left.ToString(), (left * 11).ToString() }, new[] { "bonusCountText", "moneyCountText" }.Select(Text));
		Play(4);
		// The level 4 clock starts at 90. After 89.1 seconds the lose window is still parked, and
		// three more seconds let the clock run out so the window slides in.
		Wait(89);
		Assert.Equal(2000, WindowX("LoseWindow"));
		Wait(3);
		Assert.Equal(0, WindowX("LoseWindow"));
		Assert.Equal(2000, WindowX("WinWindow"));
	}

	[Fact]
	public void LoseWindowRevivesForRisingGemsOnlyWhenTheyLastSavesThemAndDieGoesToTheMenu() {
		// With 3 gems, revives cost 1 and then 2. That leaves none for the third revive at 3, so
		// the player stays dead. A new run then shows the spent gems were saved.
		Play(1, "Gems=3\n");
		Do("die");
		Wait(2);
		Assert.Equal(0, WindowX("LoseWindow"));
		Assert.Equal("1", Text("reviveCoast"));
		Tap("LoseWindow/reviveButton");
		Wait(2);
		Assert.True(Player.isLive());
		Assert.Equal(new[] { 2000f, 1 }, new[] { WindowX("LoseWindow"), Time.timeScale });
		Assert.Equal("2", Text("reviveCoast"));
		for (int i = 0; i < 2; i++) {
			Do("die");
			Wait(2);
			Tap("LoseWindow/reviveButton");
		}
		Wait(2);
		Assert.False(Player.isLive());
		Assert.Equal(new[] { 0f, 0 }, new[] { WindowX("LoseWindow"), Time.timeScale });
		Assert.Equal("3", Text("reviveCoast"));
		Tap("LoseWindow/DieButton");
		Host.Frame(1f / 30);
		Assert.Equal("menuLoader", Host.Level);
		Start();
		Wait(1.2f);
		Assert.Equal(0, Data.Gems);

		// A revive on level 4 also resets the clock to its full 90 seconds, even after 10 have
		// passed.
		Play(4, "Gems=1\n");
		Wait(10);
		Do("die");
		Tap("LoseWindow/reviveButton");
		Assert.Equal(90, Find<TimeScriptV2>("Player").gameTime);
	}

	[Fact]
	public void PauseButtonShowsACachedAdAndStopsTimeBackRunsItAndMenuLeaves() {
		Play(1);
		Tap("PauseButton");
		// Only log lines after the last scene load are counted, so exactly one ad shows for this
		// pause.
		Assert.Equal(1, Count("Chartboost shows", Log.Substring(Log.LastIndexOf("LoadNextLevel"))));
		Wait(2);
		Assert.Equal(new[] { 0f, 0 }, new[] { WindowX("PauseWindow"), Time.timeScale });
		Tap("PauseWindow/back");
		Wait(2);
		Assert.Equal(new[] { 2000f, 1 }, new[] { WindowX("PauseWindow"), Time.timeScale });
		Tap("PauseButton");
		Tap("PauseWindow/inMenu");
		Host.Frame(1f / 30);
		Assert.Equal("menuLoader", Host.Level);
	}

	[Fact]
	public void MedicineAndTheTouchButtonEachSpendASavedPackToReviveAndMarkTheTutorial() {
		// One saved pack revives once, through the Medicine tap or through the touch. With the
		// pack spent, the second death sticks.
		Play(1, "HealtCount=1\n");
		Do("die");
		Tap("Medicine");
		Assert.True(Player.isLive());
		Assert.Equal(new object[] { 0, "0", true }, new object[] { Data.HealtCount, Text("Medicine/count"), Find<MedicineTutorial>("Medicine").tutorComplete });
		Do("die");
		Tap("Medicine");
		Assert.False(Player.isLive());

		Play(2, "HealtCount=1\n");
		Do("die");
		Do("touch 1152 540");
		Assert.True(Player.isLive());
		Assert.Equal(0, Data.HealtCount);
		Do("die");
		Do("touch 1152 540");
		Assert.False(Player.isLive());
	}

	/// <summary>
	/// The OnGUI clock is the first label drawn within 100 pixels of the left edge. Its text begins
	/// with the seconds.
	/// </summary>
	static Drawn Clock() { return Host.Drawn.First(d => d.kind == "label" && d.rect.x < 100); }

	[Fact]
	public void OnGuiRoundShowsItsClockRevivesForRisingGemsAndGivingUpPaysKillsOnly() {
		Play(2, "Gems=1\n");
		Wait(2);
		string shown = Clock().text;
		Wait(1.1f);
		Assert.True(int.Parse(Clock().text.Split(' ')[0]) < int.Parse(shown.Split(' ')[0]));
		Do("kill 2");
		Do("die");
		Wait(0.1f);
		// With 1 gem, the first revive spends it. The next one, at 2, fails with none left.
		TouchButton("Revive -1");
		Assert.True(Player.isLive());
		Assert.Equal(0, Data.Gems);
		Do("die");
		Wait(0.1f);
		TouchButton("Revive -2");
		Assert.False(Player.isLive());
		TouchButton("Give up");
		Wait(6);
		// Giving up pays only for the two kills. The round shows 54 and Coins reach 354, the level
		// stays at 2 and the gem stays spent.
		Assert.True(Shows("54"));
		TouchButton("Menu");
		Assert.Equal(new[] { 2, 354, 2, 0 }, new[] { Data.Level, Data.Coins, Data.KilledRobots, Data.Gems });
		Assert.Equal("menu1", Host.Level);
	}

	[Fact]
	public void OnGuiRoundWinPaysDoubleWithBonusAndPausePopupReturnsOrBanksKillsOnly() {
		Play(2);
		Do("kill 3");
		// Runs until the clock label goes empty, for at most 70 seconds. Before each step it
		// checks that the clock is red below 15.
		for (int i = 0; i < 70 * 4 && Clock().text != ""; i++) {
			Assert.Equal(int.Parse(Clock().text.Split(' ')[0]) < 15 ? Color.red : Color.white, Clock().textColor);
			Wait(0.25f);
		}
		Wait(6);
		Assert.True(Shows("228"));
		TouchButton("Menu");
		Assert.Equal(new[] { 3, 528, 3 }, new[] { Data.Level, Data.Coins, Data.KilledRobots });

		Play(3);
		TouchButton("Pause");
		Assert.Equal(0, Time.timeScale);
		TouchButton("Return");
		Assert.Equal(1, Time.timeScale);
		Wait(0.1f);
		TouchButton("Pause");
		// Kills made while paused still count. Menu banks the two kills but no coins and keeps
		// level 3.
		Do("kill 2");
		TouchButton("Menu");
		Assert.Equal(new[] { 3, 300, 2 }, new[] { Data.Level, Data.Coins, Data.KilledRobots });
		Assert.Equal("menu1", Host.Level);

		Start();
		// The level scene is loaded directly, without the menu's Play, and pause and Return must
		// still work.
		Host.Load("2");
		Wait(0.1f);
		TouchButton("Pause");
		TouchButton("Return");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TextTimerCountsDownShowsDeathAndTimeIsUp() {
		Play(3, "Gems=1\n");
		Wait(3);
		// Either reading is accepted, so the check does not depend on where within a second the
		// wait ends.
		Assert.True(Shows("88 sec") || Shows("87 sec"));
		Do("die");
		Wait(0.1f);
		Assert.True(Shows("You're dead"));
		Assert.Equal(256, Host.Drawn.First(d => d.text == "You're dead").rect.x);
		TouchButton("Revive -1");
		// 91 seconds outlast the clock even after a revive.
		Wait(91);
		Assert.True(Shows("Time is up!"));
	}
}
