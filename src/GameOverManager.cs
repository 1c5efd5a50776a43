using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-over overlay on the GameOverMaster prefab. The run's results are given once per run
/// (PlayerData.shownGameOver), so the overlay added again after a crate shows them without giving
/// them twice.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public static GameOverManager _instance;

	// Set by GachaManager when a crate unlocks a dog.
	public static bool newStuffToShow;

	public Text distanceTx;
	public Text bestTx;
	public GameObject levelUpHolder;
	public GameObject colorUnlockHolder;
	public GameObject newStuffHolder;

	bool newBest;

	void Awake ()
	{
		setInstance ();
	}

	void Start ()
	{
		setComponents ();
	}

	void setInstance ()
	{
		_instance = this;
	}

	/// <summary>
	/// The holders are hidden before the results, which may show them.
	/// </summary>
	void setComponents ()
	{
		levelUpHolder.SetActive (false);
		colorUnlockHolder.SetActive (false);
		newStuffHolder.SetActive (false);
		if (!PlayerData._instance.shownGameOver) {
			giveResults ();
		}
		if (newStuffToShow) {
			showNewStuff ();
		}
		setText ();
	}

	void giveResults ()
	{
		int distance = Player._instance.distance;
		PlayerData._instance.shownGameOver = true;
		PlayerData._instance.addXpToCurrentCharacter (distance);
		PlayerData._instance.addNewScore (PlayerData._instance.currentCharacterId, distance);
		newBest = PlayerData._instance.checkForNewBestScore (distance);
		SocialManager._instance.submitScore (distance);
		// processLevelUp may call showColorUnlocked and showNewStuff, so _instance is set first.
		if (PlayerData._instance.checkCurrentCharacterForLevelUp ()) {
			PlayerData._instance.processCurrentCharacterLevelUp ();
			levelUpHolder.SetActive (true);
		}
		PlayerData._instance.firstRun = false;
		PlayerData._instance.setTutorialComplete ();
		// The multiplier offer is for one run only.
		PlayerData._instance.setNewCoinMultiplier (1);
		PlayerData._instance.saveAllData ();
		PlayerData._instance.onSaveToGoogleCloud ();
	}

	void setText ()
	{
		distanceTx.text = Player._instance.distance.ToString () + "M";
		string bestStr = newBest ? "NEW BEST  " : "BEST  ";
		bestTx.text = bestStr + PlayerData._instance.overallBestDistance.ToString () + "M";
	}

	public void showColorUnlocked ()
	{
		colorUnlockHolder.SetActive (true);
	}

	public void showNewStuff ()
	{
		newStuffHolder.SetActive (true);
		newStuffToShow = false;
	}

	public void onReplay ()
	{
		GameManager._instance.replay ();
	}

	public void onHome ()
	{
		GameManager._instance.returnHome ();
	}

	public void onOpenCrate ()
	{
		UiManager._instance.addGachaOverlay ();
		Destroy (transform.root.gameObject);
	}
}
