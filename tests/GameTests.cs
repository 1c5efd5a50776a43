/*
 * Drives the game scene through xUnit facts. Each test builds the start screen with Game. It
 * advances simulated time with Engine.Run and Engine.Frame, or sends scripted input through
 * Program.Run. Then it checks HUD text, object positions, log lines and saved values. Runs begin
 * with Start and end with Crash, ToGameOver or CrashWithOffer, all inherited from TestBase. The
 * multiplier offer appears on only some loads, so ReloadUntilOffer retries the scene load until it
 * shows.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : TestBase
{
	/// Reloads the game scene until the start screen offers the multiplier; false when it never did.
	static bool ReloadUntilOffer(int tries)
	{
		// The check comes before each reload, so an offer already on screen costs no reload.
		// Twenty tries give up to 20 reloads and 21 checks, with one frame after each load before
		// the next look.
		for (int i = 0; i < tries; i++)
		{
			if (Active("CombiBonus")) return true;
			Engine.LoadScene("game");
			Engine.Frame();
		}
		return Active("CombiBonus");
	}

	/// <summary>
	/// Read fresh on each use, because a reload creates a new Player instance.
	/// </summary>
	static Vector3 PlayerPos { get { return Player._instance.transform.position; } }

	[Fact]
	public void G1_StartScreenShowsTheRunAndTheMultiplierOfferGivesABadge()
	{
		Game();
		Assert.Equal(new[] { "Hipster Park", "BISCUIT", "0M", "100" }, new[] { "levelNameTx", "characterNameTx", "distanceTx", "coinsTx" }.Select(Tx));
		Assert.False(Active("CombiBonus"));
		// Eleven xp allows the offer; RulesTests shows that ten gives none.
		Pd.availableDogs[0].xp = 11;
		Assert.True(ReloadUntilOffer(20));
		Assert.False(Active("StartBtn"));
		int amount = AdManager._instance.combiAmountToUse;
		// The offered amount comes from multiplierStack, and watching the ad sets coinMultiplier
		// to exactly that amount.
		Assert.Contains(amount, Pd.multiplierStack);
		Assert.Equal("earn x" + amount + " Bones on this run!", Tx("combiBodyTx"));
		Click("WatchAdBtn");
		Assert.Equal(amount, Pd.coinMultiplier);
		// After 0.8 s the offer has closed and the MultiHolder badge shows the amount.
		Engine.Run(0.8f);
		Assert.Equal(amount.ToString(), Go("MultiHolder").transform.Find("innerTx").GetComponent<Text>().text);
		Assert.True(Active("StartBtn") && Active("LevelInfo") && !Active("CombiBonus"));
	}

	[Fact]
	public void G1_CancellingTheOfferRestoresTheStartScreenWithoutABadge()
	{
		Game();
		Pd.availableDogs[0].xp = 11;
		Assert.True(ReloadUntilOffer(20));
		Click("CancelBonusBtn");
		Engine.Run(0.8f);
		Assert.True(Active("StartBtn") && !Active("CombiBonus") && !Active("MultiHolder"));
		// Cancelling shows no badge and leaves coinMultiplier at 1.
		Assert.Equal(1, Pd.coinMultiplier);
	}

	[Fact]
	public void G2_TheRunCountsDistanceFollowsWithTheCameraStartsMoversAndAllowsObstaclesAfterTheDelay()
	{
		Game();
		MasterSegment segment = Find<MasterSegment>();
		// Shows a fresh block in the current zone, so that a MovingObstacle exists and its x can
		// be recorded before the run starts.
		segment.showNewSegment(LevelManager._instance.currentZoneType, false);
		MovingObstacle mover = segment.activeBlock.GetComponentInChildren<MovingObstacle>();
		float moverX = mover.transform.position.x;
		Start(true);
		Assert.True(Player._instance.running && Active("SpecialHolder"));
		Engine.Run(2f);
		int d = Player._instance.distance;
		// Two seconds of running give 110 to 125 metres. The HUD may lag the counter by one, so
		// 117 counted against "116M" shown still passes.
		Assert.InRange(d, 110, 125);
		Assert.InRange(d - int.Parse(Tx("distanceTx").TrimEnd('M')), 0, 1);
		// The camera stays 60 units ahead of the player in z and matches the player's x.
		Assert.Equal(PlayerPos.z + 60f, Camera.main.transform.position.z, 3);
		Assert.Equal(PlayerPos.x, Camera.main.transform.position.x, 3);
		Assert.Equal(moverX + 40f, mover.transform.position.x, 0);
		// An endPos just past the mover's current x makes the next frame send it back to its
		// origin.
		mover.endPos = mover.transform.position.x + 0.1f;
		Engine.Frame();
		Assert.Equal(mover.origin, mover.transform.position.x);
		// startBlock is still set after about two seconds and clears within the next 1.1 s.
		Assert.True(LevelManager._instance.startBlock);
		Engine.Run(1.1f);
		Assert.False(LevelManager._instance.startBlock);
		// With invincibility off the crash counts, and from then on the mover stays still.
		Player._instance.setInvincible(false);
		Crash();
		moverX = mover.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(moverX, mover.transform.position.x);
	}

	[Fact]
	public void G3_SteeringFollowsTheTurnSpeedAndAFullSpecialJumpsAJumpableObstacle()
	{
		Game();
		Start(true);
		Image fill = Go("SpecialFill").GetComponent<Image>();
		// The fill is about half after 5 s and full after 10.1 s, so it grows by roughly 0.1 per
		// second.
		Engine.Run(5f);
		Assert.InRange(fill.fillAmount, 0.45f, 0.55f);
		Engine.Run(5.1f);
		Assert.Equal(1f, fill.fillAmount);
		Assert.True(Go("SpecialHolder").transform.localScale.x > 1f);
		float x = PlayerPos.x;
		Program.Run("hold right 0.5");
		// Holding right for 0.5 s moves the player 29 * 0.4 = 11.6 units; the same hold to the
		// left brings x back.
		Assert.Equal(x + 29 * 0.4f, PlayerPos.x, 2);
		Program.Run("hold left 0.5");
		Assert.Equal(x, PlayerPos.x, 2);
		Player._instance.setInvincible(false);
		Click("SpecialBtn");
		// Firing the special empties the fill, and an obstacle 30 ahead marked jumpable is
		// cleared, because the player is still running 1.3 s later.
		Ahead(30f, typeof(Obstacle)).GetComponent<Obstacle>().jumpable = true;
		Engine.Run(0.3f);
		Assert.True(fill.fillAmount < 0.1f);
		Engine.Run(1f);
		Assert.True(Player._instance.running);
		// With the special spent, an obstacle 6 ahead stops the run even though it is marked
		// jumpable.
		Ahead(6f, typeof(Obstacle)).GetComponent<Obstacle>().jumpable = true;
		Engine.Run(0.2f);
		Assert.False(Player._instance.running);
	}

	[Fact]
	public void G4_BonesCountTimesTheMultiplierAndSometimesToastACollectLine()
	{
		Game();
		// With multiplier 3, each bone adds 3 to the starting 100, so after n bones coins equal
		// 100 + 3n.
		Pd.coinMultiplier = 3;
		Start(true);
		RectTransform toast = (RectTransform)Go("RatesHolder").transform;
		int bones = 0;
		// Keeps collecting until the RatesHolder toast slides in past x = -1, or until twelve
		// bones have been taken.
		while (toast.anchoredPosition.x < -1f && bones < 12)
		{
			GameObject bone = Ahead(8f, typeof(MeshRenderer), typeof(PickUp));
			Engine.Frame();
			// The bone is made collectable one frame after Ahead returns it, and 0.6 s lets the
			// player reach it.
			bone.GetComponent<PickUp>().forceAvailable();
			Engine.Run(0.6f);
			bones++;
			Assert.Equal(100 + 3 * bones, Pd.coins);
		}
		Assert.Contains("AudioSource plays pickUp", Log);
		Assert.Contains(Go("RatesHolder").transform.Find("msg").GetComponent<Text>().text, new[] { "Bone acquired. 11/10", "Crunchy! 12/10" });
		Engine.Run(4.5f);
		// 4.5 s later the toast is back off screen at x = -300.
		Assert.Equal(-300f, toast.anchoredPosition.x, 1);
	}

	[Fact]
	public void G5_ACollectibleDogIsHighlightedInRangeAndFollowsOnceReached()
	{
		Game();
		Start(true);
		CollectibleCharacter npc = Find<CollectibleCharacter>();
		Engine.Frame();
		// Out of range the dog stays white; once moved 60 ahead of the player it turns yellow.
		Assert.Equal(Color.white, npc.mat.color);
		npc.transform.position = PlayerPos + new Vector3(0f, 0f, 60f);
		Engine.Frame();
		Assert.Equal(Color.yellow, npc.mat.color);
		// Its animator's Start trigger fires within 2 s, and one second later the dog trails 30
		// units behind the player.
		Assert.True(RunUntil(() => npc.animator.triggers.Contains("Start"), 2f));
		Engine.Run(1f);
		Assert.Equal(PlayerPos.z - 30f, npc.transform.position.z, 0);
	}

	[Fact]
	public void G6_WaterEndsTheRunWithTheSplashLineAndTheTenSecondOffer()
	{
		Game();
		Start(false, 7f);
		Engine.Run(0.3f);
		GameObject water = Ahead(6f, typeof(Obstacle));
		// A water obstacle 6 ahead ends the run within a second, sets Player.splashed and plays
		// the splash sound.
		water.GetComponent<Obstacle>().isWater = true;
		Assert.True(RunUntil(() => !Player._instance.running, 1f));
		Assert.True(Player.splashed);
		Assert.Contains("AudioSource plays splash", Log);
		Assert.Equal("Wet dog. Still a 10/10", Tx("gameOverRatesTx"));
		Assert.False(Active("SpecialHolder"));
		// The countdown starts at 10 and shows 7 after 3.5 s, so 10 - 3.5 = 6.5 is shown as 7.
		Assert.Equal("10", Tx("countdownTx"));
		Assert.True(Active("ReviveCountdown"));
		Engine.Run(3.5f);
		Assert.Equal("7", Tx("countdownTx"));
		Assert.Equal(7f, Go("Curtain").transform.position.x);
	}

	[Fact]
	public void G7_ReviveForBonesThenTapRunsOnInvincibleForOnePointFiveSeconds()
	{
		CrashWithOffer();
		Assert.True(Active("ReviveOffer") && Active("ReviveAdBtn"));
		// Reviving costs 30 bones, leaving 100 - 30 = 70.
		Assert.Equal("Continue for 30 Bones", Tx("costMsg"));
		Click("ReviveBonesBtn");
		Assert.Equal(70, Pd.coins);
		Assert.True(Active("resurectPromptTx") && !Active("ReviveOffer"));
		// After the revive the player waits for a tap instead of running on by itself.
		Engine.Run(0.6f);
		Assert.False(Player._instance.running);
		Program.Run("tap");
		Assert.True(Player._instance.running && Player._instance.hasResurected);
		// An obstacle 20 ahead does not stop the run within 1.2 s, but it does by 1.6 s.
		Ahead(20f, typeof(Obstacle));
		Engine.Run(1.2f);
		Assert.True(Player._instance.running);
		Engine.Run(0.4f);
		Crash();
		// A second crash in the same run shows only the countdown, with no offer, and the results
		// follow after 11 s.
		Assert.False(Active("ReviveOffer"));
		Assert.True(Active("ReviveCountdown"));
		Engine.Run(11f);
		Assert.True(Active("GameOverOverlay"));
	}

	[Fact]
	public void G8_TheCountdownEndsInTheResultsWithXpLevelUpBestScoreAndSaves()
	{
		Game();
		// With 95 xp, any run of at least 5 m passes the 100 cap of level 0, giving level 1 and 95
		// + d - 100 xp.
		Pd.availableDogs[0].xp = 95;
		Start();
		Engine.Run(0.5f);
		Crash();
		int d = Player._instance.distance;
		// 10.6 s covers the ten-second countdown, and one further frame fills in the results text.
		Engine.Run(10.6f);
		Assert.True(Active("GameOverOverlay"));
		Engine.Frame();
		Assert.Equal(new[] { d + "M", "NEW BEST  " + d + "M" }, new[] { Tx("runDistanceTx"), Tx("bestTx") });
		Assert.True(Active("levelUpTx") && Active("colorUnlockTx"));
		Assert.Equal(1, Pd.getCharacterLevel(0));
		Assert.Equal(95 + d - 100, Pd.getCharacterXp(0));
		Assert.Equal(1, Pd.getCharacterSkinCapId(0));
		// The level up takes coins from 100 to 150, and level, best distance and coins are all
		// written to P31Prefs.
		Assert.Equal(150, Pd.coins);
		Assert.Equal(new[] { 1, d, 150 }, new[] { P31Prefs.getInt("pug_level"), P31Prefs.getInt("overallBestDistance"), P31Prefs.getInt("coins") });
		Assert.True(P31Prefs.getBool("tutorialCompleted") && !P31Prefs.getBool("firstRun"));
		Assert.Contains("Play Games: score " + d + " on YOUR_LEADERBOARD_ID", Log);
		Assert.Matches("Play Games: saved game \\S+ stored", Log);
	}

	[Fact]
	public void G9_TheFirstCrateGivesTheFixedDogAndContinueReturnsToTheResultsOnce()
	{
		Game();
		// 250 coins pay for the 100-bone crate, leaving 150.
		Pd.coins = 250;
		ToGameOver();
		int xp = Pd.getCharacterXp(0);
		Click("OpenCrateBtn");
		Engine.Frame();
		Assert.False(Active("GameOverOverlay"));
		Assert.Equal("100  BONES  TO  OPEN  CRATE", Tx("costTx"));
		Click("CrateBtn");
		Assert.Equal(150, Pd.coins);
		// The first crate gives REX. Its level becomes 0, the unlocked value, and fg turns false.
		Assert.Equal("REX    UNLOCKED!", Tx("prizeNameTx"));
		Assert.Equal(0, Pd.getCharacterLevel(1));
		Assert.False(Pd.fg);
		Assert.True(Go("PrizeHolder").transform.childCount == 1 && Active("ContinueBtn") && !Active("BackBtn"));
		// Continue returns to the results with newStuffTx shown, and the run's xp is not added a
		// second time.
		Click("ContinueBtn");
		Engine.Frame();
		Assert.False(Active("GachaOverlay"));
		Assert.True(Active("GameOverOverlay") && Active("newStuffTx"));
		Assert.Equal(xp, Pd.getCharacterXp(0));
	}

	[Fact]
	public void G10_ASwipeDragsTheSelectCarouselWhichSnapsToAndHighlightsTheNearestAndExitReturnsToTheMenu()
	{
		Game();
		Click("CharactersBtn");
		Assert.False(Active("StartBtn"));
		Engine.Run(0.5f);
		// The selected carousel button is scaled to 1.6 and the others stay at 1.
		Assert.Equal(1.6f, Go("PugBtn").transform.localScale.x);
		Assert.False(Active("UnlockBtn"));
		RectTransform panel = (RectTransform)Go("Panel").transform;
		// One left swipe snaps the panel to x = -500 and selects Rex. UnlockBtn appears because
		// Rex is still locked.
		Program.Run("swipe left");
		Engine.Run(1f);
		Assert.Equal(-500f, panel.anchoredPosition.x, 0);
		Assert.Equal(1.6f, Go("RexBtn").transform.localScale.x);
		Assert.Equal(1f, Go("PugBtn").transform.localScale.x);
		Assert.True(Active("UnlockBtn"));
		Click("ExitBtn");
		Assert.False(Active("CharacterSelectOverlay"));
		Assert.True(Active("StartBtn"));
		// The item carousel opens with BallBtn selected and closes through ExitBtn in the same
		// way.
		Click("ItemsBtn");
		Engine.Run(0.5f);
		Assert.Equal(1.6f, Go("BallBtn").transform.localScale.x);
		Click("ExitBtn");
		Assert.False(Active("ItemSelectOverlay"));
		Assert.True(Active("StartBtn") && Player._instance.transform.Find("model"));
	}

	[Fact]
	public void G11_ReplayReloadsTheGameAndHomeLoadsHomeWhileARatesToastIsPending()
	{
		Game();
		ToGameOver();
		Player first = Player._instance;
		// Replay reloads the game scene with a new Player whose distance is 0.
		Click("ReplayBtn");
		Engine.Run(0.1f);
		Assert.NotSame(first, Player._instance);
		Assert.True(Engine.ActiveScene == "game" && Player._instance.distance == 0);
		ToGameOver();
		while (!(bool)Get(UiManager._instance, "ratesLocked")) UiManager._instance.showRates("collect_bone", false);
		// showRates is called until the ratesLocked field, read through Get, turns true, so a
		// toast is pending when Home is pressed. Leaving then logs the tween-callback warning, and
		// home still loads.
		Click("HomeBtn");
		Engine.Run(4.5f);
		Assert.Equal("home", Engine.ActiveScene);
		Assert.Contains("WARNING An error inside a tween callback", Log);
		Assert.True(Active("HomeUiManager"));
	}
}
