/*
 * Exercises the home scene. Each test loads it with Home, acts through buttons, swipes or direct
 * field changes, and lets transitions finish with Engine.Run. It then checks the dog panel text,
 * model colours, P31Prefs values and log lines. StandardPurchasingModule.approvePurchases chooses
 * between a working store and one that is not initialised. ToRex moves to the second dog for the
 * purchase tests.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HomeTests : TestBase
{
	[Fact]
	public void H1_LaunchWakesThePersistentObjectsOncePlaysTheMusicAndShowsTheFirstDog()
	{
		Home(1f);
		// Right after Home(1f), the camera is held at SplashMarker and the dog panel cannot be
		// used. Five seconds later social sign-in, music and the managers are up.
		Assert.False(Go("CharacterUi").GetComponent<CanvasGroup>().interactable);
		Assert.Equal(Go("SplashMarker").transform.position, Camera.main.transform.position);
		Engine.Run(5f);
		Assert.True(SocialManager.connectedToSocial);
		Assert.True(Go("BgMusic").GetComponent<AudioSource>().isPlaying && IAPManager._instance && AdManager._instance && Find<GlobalUiManager>());
		Assert.Equal(new[] { "BISCUIT", "PUG", "Level 1", "0 / 100", "1", "TURN SPEED: OK", "JUMP CHARGE: OK", "100" },
			new[] { "nameTx", "breedTx", "levelTx", "xpTx", "rankTx", "turnSpeedTx", "jumpSpeedTx", "coinsTx" }.Select(Tx));
		Assert.False(Active("HatBtn"));
		Assert.Equal(100, P31Prefs.getInt("coins"));
		// Reloading home keeps the same instance and exactly one of each persistent object.
		PlayerData first = Pd;
		Engine.LoadScene("home");
		Engine.Frame();
		Assert.Same(first, Pd);
		Assert.Single(Object.FindObjectsOfType<PlayerData>());
		Assert.Single(Object.FindObjectsOfType<SocialManager>());
		Assert.Single(Object.FindObjectsOfType<BgMusic>());
		// With showSplash set and dog 1 current, the reload ends with the camera at that dog's
		// close-up marker.
		Pd.showSplash = true;
		Pd.currentCharacterId = 1;
		Engine.LoadScene("home");
		Engine.Run(6f);
		Assert.Equal(Go("CloseUpMarker1").transform.position, Camera.main.transform.position);
	}

	[Fact]
	public void H2_SwipesAndArrowsBrowseTheDogsWithPageMarkersAndTheBuyButton()
	{
		Home();
		Assert.False(Active("BuyBtn"));
		// A left swipe shows REX and moves the lit page marker from 0 to 1. The price reads NA
		// while the store is not initialised.
		Program.Run("swipe left");
		Engine.Run(1.5f);
		Assert.Equal("REX", Tx("nameTx"));
		Assert.Equal(1f, Go("PageMarker1").GetComponent<Image>().color.a);
		Assert.Equal(0f, Go("PageMarker0").GetComponent<Image>().color.a);
		Assert.Equal("buy for NA", Go("BuyBtn").transform.Find("tx").GetComponent<Text>().text);
		Assert.Equal("Locked", Tx("levelTx"));
		Click("RightArrowBtn");
		Engine.Run(1.5f);
		Assert.Equal("DAISY", Tx("nameTx"));
		// The arrows stop at the last dog, so a second right click on DAISY stays on DAISY.
		Click("RightArrowBtn");
		Engine.Run(1.5f);
		Assert.Equal("DAISY", Tx("nameTx"));
		Program.Run("swipe right");
		Engine.Run(1.5f);
		Click("LeftArrowBtn");
		Engine.Run(1.5f);
		Assert.Equal("BISCUIT", Tx("nameTx"));
		// The buy button appears only for locked dogs, so it is hidden again on BISCUIT.
		Assert.False(Active("BuyBtn"));
	}

	/// <summary>
	/// One right arrow from the first dog lands on REX once the 1.5 s slide has finished.
	/// </summary>
	void ToRex()
	{
		Home();
		Click("RightArrowBtn");
		Engine.Run(1.5f);
	}

	[Fact]
	public void H3_AnApprovedPurchaseUnlocksTheDogThroughProcessPurchase()
	{
		// An approved store shows the real price. Buying sets level 0, meaning unlocked, in memory
		// and in rex_level, and turns the model white.
		StandardPurchasingModule.approvePurchases = true;
		ToRex();
		Assert.Equal("buy for $0.99", Go("BuyBtn").transform.Find("tx").GetComponent<Text>().text);
		Click("BuyBtn");
		Engine.Run(1.5f);
		Assert.Equal(0, Pd.getCharacterLevel(1));
		Assert.Equal(0, P31Prefs.getInt("rex_level"));
		Assert.Equal("Level 1", Tx("levelTx"));
		Assert.False(Active("BuyBtn"));
		Assert.Equal(Color.white, Go("rex").GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void LockedDogStaysLockedWhileTheStoreIsUnpaid()
	{
		ToRex();
		// A locked dog is drawn black. Buying without an initialised store logs "Not initialized"
		// and keeps level -1 in memory and in prefs.
		Assert.Equal(Color.black, Go("rex").GetComponent<Renderer>().material.color);
		Click("BuyBtn");
		Engine.Run(1.5f);
		Assert.Contains("Not initialized", Log);
		Assert.Equal(-1, Pd.getCharacterLevel(1));
		Assert.Equal(-1, P31Prefs.getInt("rex_level"));
		Assert.True(Active("BuyBtn"));
		Assert.False(Go("CharacterUi").GetComponent<CanvasGroup>().interactable);
	}

	[Fact]
	public void H4_NoDogWearsAHatAtLaunchAndNextHatCyclesThroughTheOwnedHatsOnTheDog()
	{
		// The owned hats come from the comma-separated hatList pref.
		P31Prefs.setString("hatList", "cap,crown");
		Home();
		Assert.DoesNotContain(Object.FindObjectsOfType<Hat>(), h => h.transform.Cast<Transform>().Any(t => t.gameObject.activeSelf));
		Hat hat = Go("pug").GetComponentInChildren<Hat>();
		string[] shown = new string[3];
		for (int i = 0; i < 3; i++)
		{
			Click("HatBtn");
			shown[i] = Go("HatBtn").transform.Find("tx").GetComponent<Text>().text + ":" + P31Prefs.getInt("pug_hatId") + ":" + string.Join(",", hat.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		}
		// Each click moves to the next hat and saves its id in pug_hatId: cap is 1/2, crown is
		// 2/2, then 0/2 with no hat child active.
		Assert.Equal(new[] { "1/2:1:cap", "2/2:2:crown", "0/2:0:" }, shown);
	}

	[Fact]
	public void H5_SettingsTogglesAreSavedAndMusicStopsAndStarts()
	{
		Home();
		// Set to true first, so that the reset button's effect on the saved flag can be seen.
		Pd.tutorialCompleted = true;
		Click("SettingsBtn");
		Engine.Frame();
		Assert.True(Active("SettingsOverlay"));
		Assert.Equal("TURN SFX OFF", Tx("soundTx"));
		Click("SfxBtn");
		Click("MusicBtn");
		Assert.Equal(new[] { "TURN SFX ON", "TURN MUSIC ON" }, new[] { Tx("soundTx"), Tx("musicTx") });
		// Both toggles are saved as false and the music stops; turning music back on restarts it.
		Assert.False(P31Prefs.getBool("soundOn") || P31Prefs.getBool("musicOn"));
		Assert.False(Go("BgMusic").GetComponent<AudioSource>().isPlaying);
		Click("MusicBtn");
		Assert.True(Go("BgMusic").GetComponent<AudioSource>().isPlaying && P31Prefs.getBool("musicOn"));
		Click("ResetTutorialBtn");
		Assert.False(P31Prefs.getBool("tutorialCompleted"));
		Click("RestorePurchasesBtn");
		// The restore button disables itself once it has been used.
		Assert.False(Go("RestorePurchasesBtn").GetComponent<Button>().interactable);
		Click("RestoreCloudBtn");
		Assert.Contains("No data saved to the cloud yet", Log);
		Click("SiteBtn");
		Assert.Contains("Application opens https://example.com", Log);
		Click("BackBtn");
		Engine.Run(1.5f);
		Assert.False(Active("SettingsOverlay"));
		Assert.True(Go("CharacterUi").GetComponent<CanvasGroup>().interactable);
	}

	[Fact]
	public void H6_TwitterPostsThePhotoPhotoHidesTheUiSharesTheBestRunAndCancelRestoresTheCloseUp()
	{
		Home();
		// A best run of 321 for dog 0 feeds the post text. Deleting the screenshot first means the
		// later File.Exists proves a new capture.
		Pd.addNewScore(0, 321);
		System.IO.File.Delete(Screenshot.Instance.getPath());
		Click("TwitterBtn");
		// TwitterBtn stays hidden while posting and returns after 0.5 s. The logged post carries
		// the screenshot path.
		Assert.False(Active("TwitterBtn"));
		Engine.Run(0.5f);
		Assert.Contains(Log.Split('\n'), l => l.StartsWith("EasySocial: posted to Twitter: I RAN FOR 321M! ") && l.EndsWith(" [" + Screenshot.Instance.getPath() + "]"));
		Assert.True(Active("TwitterBtn"));
		Click("ShareBtn");
		// Share hides the dog panel and the Twitter button, then within 1.2 s writes the
		// screenshot and logs a share line with the image found.
		Assert.False(Active("CharacterUi"));
		Assert.Equal("BEST RUN  321M", Tx("shareScoreTx"));
		Assert.False(Active("TwitterBtn"));
		Engine.Run(1.2f);
		Assert.True(System.IO.File.Exists(Screenshot.Instance.getPath()));
		Assert.Contains(Log.Split('\n'), l => l.StartsWith("Share: ") && l.Contains(" | I RAN FOR 321M!") && !l.EndsWith("(missing)"));
		Click("CancelShareBtn");
		Engine.Run(1.5f);
		Assert.True(Go("CharacterUi").GetComponent<CanvasGroup>().interactable);
		Assert.False(Active("ShareInfo"));
	}

	[Fact]
	public void H7_LeaderboardAndAchievementsButtonsOpenThePlayGamesUis()
	{
		Home();
		Click("LeaderboardBtn");
		Click("AchievementsBtn");
		Assert.Contains("Play Games: leaderboard UI for YOUR_LEADERBOARD_ID", Log);
		Assert.Contains("Play Games: achievements UI", Log);
	}

	[Fact]
	public void H8_RunStoresTheShownDogAndLoadsTheGame()
	{
		Home();
		// Everything is unlocked first so that Run can start a run with REX, and the shown dog's
		// id is stored as currentCharacterId.
		Click("UnlockAllBtn");
		Click("RightArrowBtn");
		Engine.Run(1.5f);
		Click("RunBtn");
		Engine.Run(0.1f);
		Assert.Equal("game", Engine.ActiveScene);
		Assert.Equal(1, Pd.currentCharacterId);
		Assert.Equal("REX", Tx("characterNameTx"));
		Assert.True(Go("Player").transform.Find("model"));
	}

	[Fact]
	public void H9_ClearRemovesTheSavedDataAndUnlockAllOpensEveryDog()
	{
		Home();
		Click("ClearBtn");
		// Clear removes saved keys such as coins. UnlockAll sets every dog to level 0, saves it
		// and turns locked models white.
		Assert.False(P31Prefs.hasKey("coins"));
		Click("UnlockAllBtn");
		Assert.True(Pd.availableDogs.All(d => d.level == 0));
		Assert.Equal(0, P31Prefs.getInt("daisy_level"));
		Assert.Equal(Color.white, Go("daisy").GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void H10_ABookedReviveAdIsShownOnTheHomeScreen()
	{
		Home();
		// A revive ad booked during a game is shown on the next home load, and the flag is
		// cleared.
		Pd.adWaiting = true;
		Engine.LoadScene("home");
		Engine.Run(1f);
		Assert.False(Pd.adWaiting);
		Assert.Contains("revive_ad_shown", Log);
	}
}
