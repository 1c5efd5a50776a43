/*
 * Keeps one persistent instance that signs the local user in to Google Play Games and reports
 * scores and achievements through Unity's Social API. On Start it clears the per-award flags and
 * authenticates, opening the leaderboard UI on success when asked; the result is stored in a
 * static flag. Distance achievements are checked against the player's distance, with at most one
 * award reported per check. Each award is marked as given before it is reported, so it is not sent
 * again in this run.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialManager : MonoBehaviour
{
	private void Awake()
	{
		setInstance();
	}

	private void setInstance()
	{
		// The first instance survives scene loads; any later copy destroys its own game object, so
		// only one stays active.
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Start()
	{
		setComponents();
	}

	private void findComponents()
	{
	}

	private void setComponents()
	{
		setGameCenterSettings();
		resetInternalAwards();
		connectToSocial(false);
	}

	private void setGameCenterSettings()
	{
	}

	private void resetInternalAwards()
	{
		// There are flags for ten awards, but the distance checks use indices 0 to 4; the flags
		// are not stored, so they start cleared each time Start runs.
		awardGiven = new bool[numOfAwards];
	}

	public void connectToSocial(bool showLeaderboardsOnComplete)
	{
		Debug.Log("Connecting to Social Platform...");
		// The leaderboard shown later comes from the Android default id field, not from
		// defaultLeaderboardId.
		setCurrentLeaderboard(defaultLeaderboardIdAndroid);
		PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		// The configuration is initialized before Activate makes Play Games the active Social
		// platform.
		PlayGamesPlatform.InitializeInstance(configuration);
		PlayGamesPlatform.Activate();
		// The callback runs later; connectedToSocial keeps its previous value until the callback
		// reports the result.
		Social.localUser.Authenticate(delegate(bool success)
		{
			if (success)
			{
				Debug.Log("Authentication successful");
				connectedToSocial = true;
				if (showLeaderboardsOnComplete)
				{
					showLeaderboards();
				}
			}
			else
			{
				Debug.Log("Authentication failed");
				connectedToSocial = false;
			}
		});
	}

	private void ProcessAuthentication(bool success)
	{
		if (success)
		{
			loadAwards();
			if (showLeaderboardsOnConnect)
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
			// Achievements arrive through a callback; each one is logged with its id, progress,
			// completed flag and last reported date.
			if (achievements.Length > 0)
			{
				Debug.Log("Got " + achievements.Length + " achievement instances");
				string text = "My achievements:\n";
				foreach (IAchievement achievement in achievements)
				{
					text += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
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
		// Uses the static currentLeaderboardId, which is set by setCurrentLeaderboard, including
		// the call made in connectToSocial.
		Debug.Log("SHOWING LEADERBOARD ID " + currentLeaderboardId);
		PlayGamesPlatform.Instance.ShowLeaderboardUI(currentLeaderboardId);
	}

	public void submitScore(int scoreToSubmit)
	{
		// The id is fixed here rather than taken from currentLeaderboardId.
		Social.ReportScore(scoreToSubmit, "YOUR_LEADERBOARD_ID", delegate(bool success)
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
		// The id is static, so it is shared across instances and kept across scenes.
		currentLeaderboardId = leaderboardIdToUse;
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
		checkDistanceAwards();
	}

	private void checkDistanceAwards()
	{
		float distance = Player._instance.distance;
		// The else-if chain reports at most one award per call; at distance 2500 with no award
		// given, only award 0 is reported, and award 1 follows on the next call.
		if (distance > 1000f && !awardGiven[0])
		{
			awardGiven[0] = true;
			giveAward(0);
		}
		else if (distance > 2000f && !awardGiven[1])
		{
			awardGiven[1] = true;
			giveAward(1);
		}
		else if (distance > 3000f && !awardGiven[2])
		{
			awardGiven[2] = true;
			giveAward(2);
		}
		else if (distance > 4000f && !awardGiven[3])
		{
			awardGiven[3] = true;
			giveAward(3);
		}
		else if (distance > 5000f && !awardGiven[4])
		{
			awardGiven[4] = true;
			giveAward(4);
		}
	}

	/// <summary>
	/// Award ids outside 0 to 4 report nothing.
	/// </summary>
	private void giveAward(int awardId)
	{
		if (awardId == 0)
		{
			// A progress of 100 marks the achievement as fully unlocked.
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0, awardCallBack);
		}
		else if (awardId == 1)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0, awardCallBack);
		}
		else if (awardId == 2)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0, awardCallBack);
		}
		else if (awardId == 3)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0, awardCallBack);
		}
		else if (awardId == 4)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0, awardCallBack);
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

	/// <summary>
	/// Set only by the authentication callback in connectToSocial.
	/// </summary>
	public static bool connectedToSocial;

	public static bool firstRun = true;

	private int numOfAwards = 10;

	private bool[] awardGiven;

	private bool showLeaderboardsOnConnect;

	public string defaultLeaderboardIdAndroid;
}
