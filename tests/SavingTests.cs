/*
 * Three end-to-end tests of saving, each starting from TestBase's fresh engine and temporary prefs
 * file. S1 simulates a relaunch to check that progress persists in prefs. S2 checks that a cloud
 * restore returns the later of two saves. S3 checks distance achievements after sign-in and the
 * leaderboard score logs.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SavingTests : TestBase
{
	[Fact]
	public void S1_ProgressIsKeptInPrefsAndSurvivesARestart()
	{
		Home();
		Pd.coins = 321;
		Pd.addNewHat("crown");
		Pd.setTutorialComplete();
		Click("UnlockAllBtn");
		Click("SettingsBtn");
		Click("SfxBtn");
		// The prefs path is kept and set again after Engine.Reset, so the second Home() reads the
		// file the first session wrote.
		string file = P31Prefs.path;
		Engine.Reset();
		P31Prefs.path = file;
		Home();
		Assert.Equal(321, Pd.coins);
		Assert.Equal(new List<string> { "crown" }, Pd.hatList);
		Assert.True(Pd.tutorialCompleted && !Pd.soundOn);
		Assert.True(Pd.availableDogs.All(d => d.level == 0));
	}

	[Fact]
	public void S2_RestoringTheCloudSaveGivesTheLatestOfTwoSaves()
	{
		Home();
		Pd.coins = 500;
		Pd.addNewHat("cap");
		Pd.tutorialCompleted = true;
		Pd.overallBestDistance = 900;
		Pd.onSaveToGoogleCloud();
		Pd.coins = 700;
		Pd.availableDogs[1].level = 0;
		Pd.availableDogs[1].xp = 42;
		Pd.addNewHat("crown");
		Pd.onSaveToGoogleCloud();
		// Every value is changed away from both saves, so the assertions pass only if the restore
		// brings back the second save: 700 coins and both hats.
		Pd.coins = 1;
		Pd.tutorialCompleted = false;
		Pd.overallBestDistance = 0;
		Pd.hatList.Clear();
		Pd.availableDogs[1].level = -1;
		Click("SettingsBtn");
		Click("RestoreCloudBtn");
		Assert.Equal(700, Pd.coins);
		Assert.True(Pd.tutorialCompleted && Pd.overallBestDistance == 900);
		Assert.Equal(new List<string> { "cap", "crown" }, Pd.hatList);
		Assert.Equal(new[] { 0, 42 }, new[] { Pd.availableDogs[1].level, Pd.availableDogs[1].xp });
		// The restored coins must also be written to prefs.
		Assert.Equal(700, P31Prefs.getInt("coins"));
	}

	[Fact]
	public void S3_SignInAwardsOneDistanceAchievementPerCheckAndSubmitsTheScoreToTheBoardTheButtonOpens()
	{
		Game();
		Assert.True(Social.localUser.authenticated && SocialManager.connectedToSocial);
		Start(true);
		Player._instance.transform.position += new Vector3(0f, 0f, 3500f);
		IAchievement[] got = null;
		Engine.Frame();
		Social.LoadAchievements(a => got = a);
		// One frame at 3500 units awards exactly one achievement, not all that the distance
		// qualifies for.
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_1" }, got.Select(a => a.id));
		Engine.Run(0.1f);
		Social.LoadAchievements(a => got = a);
		// About six more frames bring the total to three.
		Assert.Equal(3, got.Length);
		Assert.True(got.All(a => a.completed));
		Player._instance.setInvincible(false);
		Crash();
		Click("SkipBtn");
		Engine.Run(0.7f);
		Assert.Contains("Play Games: score " + Player._instance.distance + " on YOUR_LEADERBOARD_ID", Log);
		int d = Player._instance.distance;
		Click("HomeBtn");
		Engine.Run(1f);
		Click("LeaderboardBtn");
		Assert.Contains("Play Games: leaderboard UI for YOUR_LEADERBOARD_ID (best " + d + ")", Log);
	}
}
