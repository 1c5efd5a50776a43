/*
 * Plays Unity Ads rewarded videos and pays out a reward picked before the ad starts. A single
 * instance persists across scenes and starts the ads service when it starts. Callers set
 * rewardType through the onShowRewardedAd methods, then showRewardedAd plays the "rewardedVideo"
 * placement if it is ready. HandleShowResult calls giveReward only when the view finishes, and
 * giveReward hands the reward to the Player, PlayerData and UiManager singletons. showQueuedAd
 * plays the same placement, but its callback only clears PlayerData's adWaiting flag.
 */
using UnityEngine;

using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Analytics;


public enum RewardType
{
	COINS,
	RESURECT,
	COMBI
}

public class AdManager : MonoBehaviour
{

	public static AdManager _instance;

	/// <summary>
	/// giveReward reads this when an ad finishes, and it keeps its last value between ads, so every
	/// show path must set it first.
	/// </summary>
	public RewardType rewardType;
	bool adBtnShowing;

	public int coinsRewardAmount;
	/// <summary>
	/// On a finished COMBI ad this is the multiplier passed to PlayerData, and giveReward then sets
	/// it to 0, so it has to be set again before each COMBI ad.
	/// </summary>
	public int combiAmountToUse;

	void Awake ()
	{
		setInstance ();
	}

	void Start ()
	{
		setComponents ();
	}

	void findComponents ()
	{
	}

	void setComponents ()
	{
		setAds ();
	}

	void setAds ()
	{
		Debug.Log ("INITIALIZING ADS....");
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}

	/// <summary>
	/// The first instance is detached from its parent because DontDestroyOnLoad only keeps root
	/// objects. Any later copy, such as one from reloading the scene, destroys its whole
	/// GameObject.
	/// </summary>
	void setInstance ()
	{
		if (_instance == null) {
			_instance = this;
			transform.parent = null;	
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (this.gameObject);
		}
	}



	public bool rewardedAdAvailable ()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
			return true;
		else
			return false;
	}

	/// <summary>
	/// If the placement isn't ready, no ad plays and no callback fires, so no reward is given;
	/// rewardedAdAvailable lets callers check this before offering the ad.
	/// </summary>
	public void showRewardedAd ()
	{		
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	void Update ()
	{
	}

	void hideAdBtn ()
	{
	}

	void showAdBtn ()
	{	
	}



	/// <summary>
	/// Only a finished view pays out, while a skipped or failed one just logs.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			giveReward ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	void HandleQueuedResult (ShowResult result)
	{	
		switch (result) {
		case ShowResult.Finished:			
			PlayerData._instance.adWaiting = false;
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:			
			break;
		}
	}






	public void onShowRewardedAdFromResurect ()
	{		
		rewardType = RewardType.RESURECT;
		showRewardedAd ();
	}

	public void onShowRewardedAdForCombi ()
	{		
		rewardType = RewardType.COMBI;
		showRewardedAd ();
	}

	/// <summary>
	/// In the COMBI branch, DOTween waits 0.75 s before it tells UiManager that the ad finished.
	/// </summary>
	void giveReward ()
	{
		if (rewardType == RewardType.RESURECT) {

			Player._instance.resurect ();
			UiManager._instance.transitionOutGameOverRates ();

		} else if (rewardType == RewardType.COINS) {

			Analytics.CustomEvent ("Ad_reward_50_Coins");
			PlayerData._instance.addCoins (coinsRewardAmount);

		} else if (rewardType == RewardType.COMBI) {

			Analytics.CustomEvent ("Ad_reward_multiplier_" + combiAmountToUse.ToString ());
			PlayerData._instance.setNewCoinMultiplier (combiAmountToUse);
			combiAmountToUse=0;
			DOVirtual.DelayedCall (0.75f, UiManager._instance.combiAdFinished);

		}
	}

	/// <summary>
	/// The revive analytics event is sent only when the ad actually starts.
	/// </summary>
	public void showQueuedAd ()
	{

		if (Advertisement.IsReady ("rewardedVideo")) {
			Analytics.CustomEvent ("revive_ad_shown");
			var options = new ShowOptions { resultCallback = HandleQueuedResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

}
