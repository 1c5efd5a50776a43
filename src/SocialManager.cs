using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// A single persistent instance signs in to Play Games on Start and reports distance achievements.
/// </summary>
public class SocialManager : MonoBehaviour
{
	private void Awake()
	{
		this.setInstance();
	}

	private void setInstance()
	{
		// The first instance survives scene loads. Later copies destroy their own object, so
		// sign-in runs once.
		if (SocialManager._instance == null)
		{
			SocialManager._instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		this.setComponents();
	}

	private void findComponents()
	{
	}

	private void setComponents()
	{
		// awardGiven must be created before checkInGameAwards can index it.
		this.setGameCenterSettings();
		this.resetInternalAwards();
		this.connectToSocial(false);
	}

	private void setGameCenterSettings()
	{
	}

	private void resetInternalAwards()
	{
		// Ten flags, all false. checkDistanceAwards uses only indices 0 to 4.
		this.awardGiven = new bool[this.numOfAwards];
	}

	public void connectToSocial(bool showLeaderboardsOnComplete)
	{
		Debug.Log("Connecting to Social Platform...");
		this.setCurrentLeaderboard(this.defaultLeaderboardIdAndroid);
		// InitializeInstance must come before Activate. Activate makes Play Games the Social
		// platform, so Social.localUser goes to it.
		PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(configuration);
		PlayGamesPlatform.Activate();
		// The callback runs later, and connectedToSocial keeps its old value until then.
		Social.localUser.Authenticate(delegate(bool success)
		{
			if (success)
			{
				Debug.Log("Authentication successful");
				SocialManager.connectedToSocial = true;
				if (showLeaderboardsOnComplete)
				{
					this.showLeaderboards();
				}
			}
			else
			{
				Debug.Log("Authentication failed");
				SocialManager.connectedToSocial = false;
			}
		});
	}

	private void ProcessAuthentication(bool success)
	{
		if (success)
		{
			this.loadAwards();
			if (this.showLeaderboardsOnConnect)
			{
			}
		}
		else
		{
			Debug.Log("ERROR : Failed to authenticate");
		}
	}

	private void loadAwards()
	{
		Social.LoadAchievements(delegate(IAchievement[] achievements)
		{
			if (achievements.Length > 0)
			{
				Debug.Log("Got " + achievements.Length + " achievement instances");
				string text = "My achievements:\n";
				foreach (IAchievement achievement in achievements)
				{
					string str = text;
					text = string.Concat(new object[]
					{
						str,
						"\t",
						achievement.id,
						" ",
						achievement.percentCompleted,
						" ",
						achievement.completed,
						" ",
						achievement.lastReportedDate,
						"\n"
					});
				}
				Debug.Log(text);
			}
			else
			{
				Debug.Log("No achievements returned");
			}
		});
	}

	public void showLeaderboards()
	{
		Debug.Log("SHOWING LEADERBOARD ID " + SocialManager.currentLeaderboardId);
		PlayGamesPlatform.Instance.ShowLeaderboardUI(SocialManager.currentLeaderboardId);
	}

	public void submitScore(int scoreToSubmit)
	{
		// The int widens to long without loss. The id is fixed here rather than taken from
		// currentLeaderboardId.
		Social.ReportScore((long)scoreToSubmit, "YOUR_LEADERBOARD_ID", delegate(bool success)
		{
			if (success)
			{
				Debug.Log("SCORE SUBMISSION SUCCESS");
			}
			else
			{
				Debug.Log("SCORE SUBMISSION FAILED");
			}
		});
	}

	public void setCurrentLeaderboard(string leaderboardIdToUse)
	{
		SocialManager.currentLeaderboardId = leaderboardIdToUse;
	}

	private void scoreSubmitCheck(bool result)
	{
		if (result)
		{
			Debug.Log("score submission successful");
		}
		else
		{
			Debug.Log("score submission failed");
		}
	}

	public void logOutOfSocial()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public void checkInGameAwards()
	{
		this.checkDistanceAwards();
	}

	private void checkDistanceAwards()
	{
		float distance = Player._instance.distance;
		// Only one award is given per call. A run already past 3000 gets awards 0, 1 and 2 over
		// three calls.
		if (distance > 1000f && !this.awardGiven[0])
		{
			this.awardGiven[0] = true;
			this.giveAward(0);
		}
		else if (distance > 2000f && !this.awardGiven[1])
		{
			this.awardGiven[1] = true;
			this.giveAward(1);
		}
		else if (distance > 3000f && !this.awardGiven[2])
		{
			this.awardGiven[2] = true;
			this.giveAward(2);
		}
		else if (distance > 4000f && !this.awardGiven[3])
		{
			this.awardGiven[3] = true;
			this.giveAward(3);
		}
		else if (distance > 5000f && !this.awardGiven[4])
		{
			this.awardGiven[4] = true;
			this.giveAward(4);
		}
	}

	/// <summary>
	/// Ids outside 0 to 4 report nothing. Each report sends 100 percent, which unlocks the
	/// achievement.
	/// </summary>
	private void giveAward(int awardId)
	{
		if (awardId == 0)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0, new Action<bool>(this.awardCallBack));
		}
		else if (awardId == 1)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0, new Action<bool>(this.awardCallBack));
		}
		else if (awardId == 2)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0, new Action<bool>(this.awardCallBack));
		}
		else if (awardId == 3)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0, new Action<bool>(this.awardCallBack));
		}
		else if (awardId == 4)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0, new Action<bool>(this.awardCallBack));
		}
	}

	public void awardCallBack(bool status)
	{
		Debug.Log("Award status " + status);
	}

	public void showAwards()
	{
		Social.ShowAchievementsUI();
	}

	public static SocialManager _instance;

	public string defaultLeaderboardId;

	public static string currentLeaderboardId;

	public static bool connectedToSocial;

	public static bool firstRun = true;

	private int numOfAwards = 10;

	private bool[] awardGiven;

	private bool showLeaderboardsOnConnect;

	public string defaultLeaderboardIdAndroid;
}
