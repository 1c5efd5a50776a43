/*
 * Runs a crate-opening screen. Awake looks up scene objects by name, and Start resets the screen
 * to a closed crate that shows its cost and a back button. Pressing shrinks the crate if the
 * player has enough coins, or shows a warning if not. Releasing with enough coins restores the
 * crate's scale and explodes it. The explosion tweens the crate, fades a flash in and out, picks
 * and applies a prize through PlayerData, saves, and swaps the back button for continue.
 * gachaExploded stops a crate from being opened twice, and exit hands control back to the UI
 * manager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class GachaManager : MonoBehaviour
{
	UiManager uiManager;
	SoundManager soundManager;

	public GameObject gachaHolder;
	public GameObject warning;
	public GameObject useNowBtn;

	public int gachaCost;

	public GameObject[] gachaItems;

	Canvas canvas;
	bool gachaExploded;
	Image flash;
	GameObject prizeHolder;
	public GameObject prizeName;
	public GameObject costHolder;
	
	GameObject instructions;
	public GameObject particles;

	public GameObject continueBtn;
	public GameObject backBtn;


	int touchCount = 5;


	void Awake ()
	{
		// Lookups run in Awake so the references are set before Start uses them; GameObject.Find
		// only finds active objects, so these must be active at that point.
		findComponents ();
	}

	void Start ()
	{
		setComponents ();
	}

	void findComponents ()
	{
		uiManager = GameObject.Find ("UiManager").GetComponent<UiManager> ();
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		canvas = GameObject.Find ("GachaCanvas").gameObject.GetComponent<Canvas> ();
		flash = GameObject.Find ("Flash").GetComponent<Image> ();
		prizeHolder = GameObject.Find ("PrizeHolder");

		instructions = GameObject.Find ("GachaInstructions");
	}

	void setComponents ()
	{
		// setCost must run before setText, which prints gachaCost.
		setCost ();
		setCamera ();
		setGacha ();
		hidePrize ();
		hideWarning ();
		setText ();
		hideUseNowBtn ();
		hideParticles ();
		showBackBtn ();
		
		PlayerData._instance.sweepGachList ();
	}

	void showBackBtn ()
	{
		backBtn.SetActive (true);
		continueBtn.SetActive (false);
	}

	void showContinueBtn ()
	{
		backBtn.SetActive (false);
		continueBtn.SetActive (true);
	}

	void hideParticles ()
	{
		particles.SetActive (false);
	}

	void showParticles ()
	{
		particles.SetActive (true);
	}

	void setCost ()
	{
		gachaCost = PlayerData._instance.gachaCost;
	}

	void setText ()
	{
		costHolder.GetComponent<Text> ().text = gachaCost.ToString () + "  BONES  TO  OPEN  CRATE";
	}

	void setCamera ()
	{
		canvas.worldCamera = GameObject.Find ("OverlayCamera").GetComponent<Camera> ();
	}

	void setGacha ()
	{
		gachaExploded = false;
	}

	void addGachaItem ()
	{
		int randPrize = Random.Range (0, gachaItems.Length);

		GameObject obj = (GameObject)Instantiate (gachaItems [randPrize]);
		obj.transform.parent = gachaHolder.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.layer = LayerMask.NameToLayer ("Overlay");

	}

	void hidePrize ()
	{
		prizeHolder.SetActive (false);
		prizeName.SetActive (false);
	}

	void showPrize ()
	{
		prizeHolder.SetActive (true);
		instructions.SetActive (false);
	}

	void hideWarning ()
	{
		warning.SetActive (false);
	}

	void showWarning ()
	{
		warning.SetActive (true);
		soundManager.playSound ("warning");
	}

	void hideCost ()
	{
		costHolder.SetActive (false);
	}

	void showCost ()
	{
		costHolder.SetActive (true);
	}

	void hideUseNowBtn ()
	{
		useNowBtn.SetActive (false);
	}

	void showUseNowBtn ()
	{
		useNowBtn.SetActive (true);
	}

	void Update ()
	{
	}

	public void onPressGacha ()
	{
		// The coin check is repeated in onReleaseGacha because press and release arrive as
		// separate calls.
		if (PlayerData._instance.coins >= gachaCost) {
			hideWarning ();
			if (!gachaExploded) {
				shrinkGacha ();
			}
		} else {
			showWarning ();
		}
	}

	public void onReleaseGacha ()
	{
		// No warning here, since onPressGacha already showed it; after the explosion,
		// gachaExploded makes a release do nothing.
		if (PlayerData._instance.coins >= gachaCost) {
			if (!gachaExploded) {
				popGacha ();
				explodeGacha ();
				hideCost ();
			}
		}

	}

	void shrinkGacha ()
	{
		Vector3 shrinkVec = new Vector3 (0.7f, 0.7f, 0.7f);
		gachaHolder.transform.localScale = shrinkVec;
	}

	void popGacha ()
	{
		Vector3 shrinkVec = new Vector3 (1f, 1f, 1f);
		gachaHolder.transform.localScale = shrinkVec;
	}

	void doGachaTouch ()
	{
		touchCount--;
		if (touchCount <= 0) {
			explodeGacha ();
		}

	}

	void explodeGacha ()
	{
		// The crate grows to three times its size over 0.25s while the flash reaches full opacity
		// in 0.125s; the crate is hidden when the flash completes, so it vanishes behind the
		// flash.
		gachaHolder.transform.DOScale (3, 0.25f);
		flash.DOFade (1f, 0.125f).OnComplete (onGachaExplosionComplete);
		
		// Set at once so that no later press or release can open a second crate.
		gachaExploded = true;
		
		setPrize();
		showPrize();
		
		soundManager.playSound("squeak");
		soundManager.playSound("explode");
			
		showParticles();
		showContinueBtn();
	}

	void onGachaExplosionComplete ()
	{
		gachaHolder.SetActive (false);
		flash.DOFade (0f, 0.125f);
	}
	
	void setPrize ()
	{
		Analytics.CustomEvent ("open_gacha");

		bool fg = PlayerData._instance.fg;

		GachaPrize prize;
		
		// fg chooses getFirstGacha and is cleared below, so only the first opening uses it.
		if (fg) {
			prize = PlayerData._instance.getFirstGacha ();
		} else {
			prize = PlayerData._instance.getRandomGacha ();
		}

		// Coins are spent before the prize is applied, so a coins prize adds to the reduced
		// balance: 100 coins, cost 100 and a prize of 50 end at 50.
		PlayerData._instance.spendCoins (gachaCost);
		PlayerData._instance.crateOpened = true;

		// The prefab path is built from the prize id, so id 3 loads gachaPrizes/GachPrize_3.
		GameObject prizeObject = (GameObject)Instantiate (Resources.Load ("gachaPrizes/GachPrize_" + prize.id) as GameObject);
		prizeObject.transform.parent = prizeHolder.transform;
		prizeObject.transform.localScale *= 1.5f;

		Analytics.CustomEvent ("gacha_prize_" + prize.id);

		if (prize.type == "character") {
			// The return value picks the label: true shows UNLOCKED and flags GameOverManager to
			// show new content, false shows LEVEL UP.
			bool unlocked = PlayerData._instance.addNewCharacter (prize.name);

			string append;

			if (unlocked) {
				append = "  UNLOCKED!";
				GameOverManager.newStuffToShow = true;

			} else {
				append = "  LEVEL  UP!";

			}

			prizeName.GetComponent<Text> ().text = prize.fullName + "  " + append;
			prizeName.SetActive (true);

		} else if (prize.type == "warp") {
			PlayerData._instance.increaseStartWarp (prize.amount);

			prizeName.GetComponent<Text> ().text = prize.fullName;
			prizeName.SetActive (true);

		} else if (prize.type == "coins") {
			PlayerData._instance.addCoins (prize.amount);
			prizeName.GetComponent<Text> ().text = prize.fullName;
			prizeName.SetActive (true);

		} else if (prize.type == "hat") {
			PlayerData._instance.addNewHat (prize.name);

			prizeName.GetComponent<Text> ().text = prize.fullName;
			prizeName.SetActive (true);
		}

		// Saving runs only after every change above, first locally and then to the cloud.
		PlayerData._instance.fg = false;
		PlayerData._instance.saveAllData ();
		PlayerData._instance.onSaveToGoogleCloud ();

	}

	public void exit ()
	{
		uiManager.addGameOver ();
		// Destroying the parent removes the whole gacha screen, including this component.
		Destroy (gameObject.transform.parent.gameObject);
	}

}
