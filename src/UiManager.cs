/*
 * Drives the HUD and menu overlays. Each frame it mirrors the coin count, and the distance while
 * the player runs, and it polls for the tap that resumes a run after an ad revive. Start hides
 * most panels and may offer a rewarded-ad coin multiplier, which keeps the start button hidden
 * until the offer is accepted or cancelled. At game over it shows a commentary panel, then a
 * resurrect panel with a ten-second countdown; if that is not cancelled, the panel slides out and
 * the game-over overlay is spawned. Most sequencing relies on DOTween delayed calls, and the
 * static _instance is set in Awake.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UiManager : MonoBehaviour {

/// <summary>
/// Assigned in Awake, so the last instance to wake is the one stored; endResurect calls through it.
/// </summary>
public static UiManager _instance;
private GameManager gameManager;
public GameObject[] mainMenuUI;
public GameObject[] mainMenuMoreUI;
public GameObject[] resurectUI;
public GameObject resurectCountdown;
public GameObject resurectReadyHolder;
public GameObject[] controlsUi;
public GameObject stageBtn;
public Player player;
public GameObject GameOverMaster;
public GameObject CharacterSelectMaster;
public GameObject ItemSelectMaster;
public GameObject GachaMaster;
private GameObject gameOver;
private GameObject overlay;
public Text coinsTx;
public GameObject ratesHolder;
/// <summary>
/// While true, showRates does nothing. It is set when a banner shows and cleared ten seconds later
/// by unlockRates.
/// </summary>
public bool ratesLocked = false;
/// <summary>
/// Pending four-second delayed hide of the rates banner; hideRates kills it and nulls it so it
/// cannot fire after a manual hide.
/// </summary>
private Tween hideTween;
private Tween unlockTween;
public bool controlsDown;
public bool inMainMenu;
IEnumerator countdown;
/// <summary>
/// Starts at 4 and is decremented before each display, so the sequence shown is 3, 2, 1, then GO!.
/// </summary>
private int resurectReadyCountdown;
public Image specialFill;
Tweener tween;
[HideInInspector]
public bool countingDown = false;
public Text distanceTx;
public bool endRateShowing = false;
public GameObject specialHolder;
public Image specialFlash;
public GameObject levelInfoHolder;
/// <summary>
/// Latch so flashSpecial fires once per full charge; clearSpecialChargeFill re-arms it.
/// </summary>
private bool specialCleared = true;
public GameObject bigVig;
public GameObject gameOverRates;
public GameObject gameOverRatesDog;
public GameObject gameOverRatesTx;
public GameObject curtain;
public GameObject dogFace;
public GameObject brontFace;

/// <summary>
/// Static counter cycling from 0 to 5; on every sixth game-over panel, when it equals 5, the
/// alternate face and fixed comments are used.
/// </summary>
public static int rateCount;

public GameObject combiBonusHolder;
public Text combiBodyTx;
public GameObject startBtn;
public Text adMultiplierTx;
public GameObject multiHolder;
public GameObject hint;
public GameObject resurectPrompt;
float resurectWaitTimer;

/// <summary>
/// While true, Update resumes the run on the first frame that has any touch.
/// </summary>
public bool waitingForResurect;

void Awake()
{

	_instance = this;


	// GameObject.Find returns null when no object is named "GameManager", and the GetComponent
	// call then throws.
	findComponents();
}


void Start ()
{
	
	// Runs in Start because every Awake has run by then, and setComponents reads
	// PlayerData._instance and AdManager._instance.
	setComponents();
}


void Update ()
{
	updateUi();

	updateResurect();
}

void updateResurect()
{
	if(waitingForResurect)
	{
		// Only touchscreen touches are counted here.
		int touches = Input.touches.Length;

		if(touches>0)
		{
			// restartFromResurect clears waitingForResurect first, so later touches do not restart
			// the run again.
			restartFromResurect();
		}
	}
}

void setWaitingForResurect()
{
	// Called 0.5 s after setResurectWait, so a touch still held from booking the revive does not
	// restart the run at once.
	waitingForResurect = true;
}

void updateUi()
{
	
	coinsTx.text=PlayerData._instance.coins.ToString();

	// Distance is written only while running, so the value at death stays until addGameOver blanks
	// it.
	if(Player._instance.running)
	{
		distanceTx.text = player.distance.ToString()+"M";
	}
}

void checkForEndRate()
{
	if(endRateShowing)
	{
		// Kills every active DOTween tween and delayed call, including the pending four-second
		// hide and any pending levelFailed from showRates; dismissEndRate then hides the banner
		// and calls levelFailed itself.
		DG.Tweening.DOTween.Clear(false);
		dismissEndRate();
	}
}


void dismissEndRate()
{
		hideTween=null;
		hideRates();
		player.levelFailed();
		endRateShowing = false;
}


void findComponents()
{
	gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

}


void setComponents()
{
	init();
	hideResurectUi();
	hideStageBtn();
	hideResurectReadyCountdown();
	setLevelStartInfo();
	setStartUi();
	hideGameOverRates();
	hideCurtain();
	// Must come before setCombiBonus: the bonus panel starts hidden and only setCombiBonus reopens
	// it.
	hideCombiBonus();

	hideHint();
	hideResurectPrompt();

	// Runs after setLevelStartInfo and setStartUi, so the panels it may hide are already filled.
	setCombiBonus();
	hideMultiHolder();
}

void init()
{
	waitingForResurect = false;
	ratesLocked = false;
	resurectWaitTimer = 0f;
}

void hideResurectPrompt()
{
	resurectPrompt.SetActive(false);
}

void showResurectPrompt()
{
	resurectPrompt.SetActive(true);
}

void hideMultiHolder()
{
	multiHolder.SetActive(false);
}

void showMultiHolder()
{
	int amountToUse = PlayerData._instance.coinMultiplier;

	// A multiplier of 1 or less hides the badge; with 3, the child named innerTx shows "3".
	if(amountToUse>1)
	{
		multiHolder.SetActive(true);
		multiHolder.transform.FindChild("innerTx").GetComponent<Text>().text = amountToUse.ToString();
	}
	else
	{
		hideMultiHolder();
	}
}

void setStartUi()
{
	distanceTx.text = player.distance.ToString()+"M";
}

void setCombiBonus()
{
	// The integer overload excludes the maximum, so choose is 0 or 1 (a 50% chance). The offer
	// also needs a ready rewarded ad and more than 10 XP on the first dog, so availableDogs must
	// not be empty.
	int choose = Random.Range(0,2);
	bool ready = AdManager._instance.rewardedAdAvailable();
	int dogXp = PlayerData._instance.availableDogs[0].xp;
	if(choose==0 && ready && dogXp>10)
	{
		// With amount 2, the texts read "2   BONES!" and "earn x2 Bones on this run!". The amount
		// is also stored in AdManager.combiAmountToUse.
		int amountToUse = PlayerData._instance.getRandomMultiplierData();
		AdManager._instance.combiAmountToUse = amountToUse;

		adMultiplierTx.text = amountToUse.ToString()+"   BONES!";
		combiBodyTx.text = "earn x"+amountToUse.ToString()+" Bones on this run!";
		combiBonusHolder.SetActive(true);
		hideLevelStartInfo();
		hideStartBtn();
	}
}

void hideCombiBonus()
{
	combiBonusHolder.SetActive(false);
}

public void onCancelCombiBonus()
{
	// After 0.75 s it runs the same restore path as a finished ad.
	DOVirtual.DelayedCall(0.75f,combiAdFinished);
}

public void onSelectViewCombiAd()
{
	Analytics.CustomEvent("show_multiplier_ad");
	AdManager._instance.onShowRewardedAdForCombi();
	// The level info and start button stay hidden until combiAdFinished runs.
	hideCombiBonus();
}

public void combiAdFinished()
{
	hideCombiBonus();
	showLevelStartInfo();
	showStartBtn();
	showMultiHolder();
}

void hideStartBtn()
{
	startBtn.SetActive(false);
}

void showStartBtn()
{
	startBtn.SetActive(true);
}

void hideLevelStartInfo()
{
	levelInfoHolder.SetActive(false);
}

void showLevelStartInfo()
{
	levelInfoHolder.SetActive(true);
}


void setLevelStartInfo()
{
	Text levelTx = levelInfoHolder.transform.FindChild("levelNameTx").gameObject.GetComponent<Text>();
	Text characterTx = levelInfoHolder.transform.FindChild("characterNameTx").gameObject.GetComponent<Text>();

	levelTx.text = PlayerData._instance.getCurrentZoneName();
	characterTx.text = PlayerData._instance.getCharacterFullName(PlayerData._instance.currentCharacterId);
}



public void hideMainMenu()
{
	int theLength = mainMenuUI.Length;
	for(int i = 0; i<theLength; i++)
	{
		GameObject current = mainMenuUI[i];
		current.SetActive(false);
	}
}
public void showGameOverRates()
{
	showCurtain();
	gameOverRates.SetActive(true);

	// Resets the crate-opened flag at every game-over panel.
	PlayerData._instance.crateOpened = false;
	// The dog slides to x -90 at once and the text to x 60 after 0.5 s. The final true snaps
	// positions to whole pixels.
	gameOverRatesDog.GetComponent<RectTransform>().DOAnchorPosX(-90f,0.25f,true);
	gameOverRatesTx.GetComponent<RectTransform>().DOAnchorPosX(60f,0.25f,true).SetDelay(0.5f);


	string theRate = string.Empty;
	// rateCount reads 0 to 4 on five calls and 5 on the sixth; only that call shows the alternate
	// face with a random fixed comment.
	if(rateCount ==5 )
	{
		int comment = Random.Range(0,2);
		if(comment == 0)
		{
			theRate = "I don't get it, why are the dogs even running? makes no sense 2/10";
		}
		else if(comment == 1)
		{
			theRate = "Why do they keep hitting things? I don't even know why I agreed to be in this game";
		}
		else if(comment == 2)
		{
			theRate = "I suppose they might be good dogs...but I still don't get it 3/10";

		}
		dogFace.SetActive(false);
		brontFace.SetActive(true);
	}
	else
	{
		// Otherwise the line is a splash line, or one chosen from the run distance.
		if(Player.splashed)
		{
			theRate = PlayerData._instance.getSplashRate();
		}
		else
		{
			theRate = PlayerData._instance.getGameOverRate(Player._instance.distance);
		}
		dogFace.SetActive(true);
		brontFace.SetActive(false);
	}

	gameOverRatesTx.GetComponent<Text>().text = theRate;

	rateCount++;
	// Wraps so the value 5 becomes 6 and then 0.
	rateCount%=6;

	showHint();
}

void showHint()
{
	// A 50% chance of showing a hint; otherwise any earlier hint is hidden.
	int choose = Random.Range(0,2);
	if(choose==0)
	{
		hint.SetActive(true);
		string theHint = PlayerData._instance.getHint();
		// Turns literal backslash-n sequences in the hint text into real line breaks.
		theHint = theHint.Replace("\\n", "\n"); 
		hint.GetComponent<Text>().text = theHint;
	}
	else
	{
		hideHint();
	}
}

void hideHint()
{
	hint.SetActive(false);
}

public void hideGameOverRates()
{
	hideCurtain();
	gameOverRates.SetActive(false);
}

public void transitionOutGameOverRates()
{
	gameOverRatesDog.GetComponent<RectTransform>().DOAnchorPosX(-400f,0.5f,true);
	// hideGameOverRates, which also hides the curtain, runs only when this tween completes, 0.75 s
	// after the call (0.25 s delay plus 0.5 s).
	gameOverRatesTx.GetComponent<RectTransform>().DOAnchorPosX(550f,0.5f,true).SetDelay(0.25f).OnComplete(hideGameOverRates);
}

void hideMainMenuMoreUI()
{
	int theLength = mainMenuMoreUI.Length;
	for(int i = 0; i<theLength; i++)
	{
		GameObject current = mainMenuMoreUI[i];
		current.SetActive(false);
	}
}

void showMainMenu()
{
	int theLength = mainMenuUI.Length;
	for(int i = 0; i<theLength; i++)
	{
		GameObject current = mainMenuUI[i];
		current.SetActive(true);
	}
}

void showMainMenuMoreUI()
{
	int theLength = mainMenuMoreUI.Length;
	for(int i = 0; i<theLength; i++)
	{
		GameObject current = mainMenuMoreUI[i];
		current.SetActive(true);
	}
}

public void showStageBtn()
{
}
public void hideStageBtn()
{
}



public void addGameOver()
{
	overlay = GameObject.Instantiate(GameOverMaster) as GameObject;
	overlay.name = "GameOverOverlay";
	// Stays blank because updateUi only writes the distance while running.
	distanceTx.text = string.Empty;
}

public void hideSpecial()
{
	specialHolder.SetActive(false);
}

public void showSpecial()
{
	specialHolder.SetActive(true);
}

void hideBigVig()
{
}



public void addCharacterSelect()
{
	// Both menu groups are hidden before the overlay is spawned over them.
	hideAllMainMenu();
	overlay = GameObject.Instantiate(CharacterSelectMaster) as GameObject;
	overlay.name = "CharacterSelectOverlay";
}

public void addItemSelect()
{
	hideAllMainMenu();
	overlay = GameObject.Instantiate(ItemSelectMaster) as GameObject;
	overlay.name = "ItemSelectOverlay";
}

public void hideAllMainMenu()
{
	hideMainMenu();
	hideMainMenuMoreUI();
}

public void showAllMainMenu()
{
	showMainMenu();
	showMainMenuMoreUI();
}

public void addGachaOverlay()
{
	overlay = GameObject.Instantiate(GachaMaster) as GameObject;
	overlay.name = "GachaOverlay";
}

public void showRates(string type, bool callLevelFailed)
{
	// A value from 0 to 3, so the banner appears one time in four, and only when unlocked.
	int chance = Random.Range(0,4);
	if(!ratesLocked && chance==0)
	{
		string theRateString = string.Empty;
		// Only "collect_bone" has text; any other type slides in an empty message.
		if(type == "collect_bone")
		{
			theRateString = PlayerData._instance.getCollectRate();
		}

		Vector2 shownPos = new Vector2(0f,-60f);

		ratesHolder.GetComponent<RectTransform>().DOAnchorPos(shownPos,0.5f);
		ratesHolder.transform.FindChild("msg").GetComponent<Text>().text = theRateString;
		ratesLocked = true;
		// Timeline: slides in over 0.5 s, hides at 4 s and unlocks at 10 s, so at most one banner
		// shows per ten seconds.
		hideTween = DOVirtual.DelayedCall(4f,hideRates); 
		unlockTween = DOVirtual.DelayedCall(10f,unlockRates);
		// This delayed levelFailed is not stored, so only DOTween.Clear in checkForEndRate can
		// cancel it. When the banner is not shown, callLevelFailed has no effect.
		if(callLevelFailed)
		{
			DOVirtual.DelayedCall(4f,player.levelFailed);
		}

	}
}

void hideControls()
{
	for(int i = 0; i<controlsUi.Length; i++)
	{
		GameObject next = controlsUi[i];
		next.SetActive(false);
	}
}
public void showControls()
{
	for(int i = 0; i<controlsUi.Length; i++)
	{
		GameObject next = controlsUi[i];
		next.SetActive(true);
	}
}

public void levelFail()
{
	hideControls();
}

public void hideRates()
{
	if(hideTween!=null)
	{
		// Passing false stops the delayed hide without running its callback.
		hideTween.Kill(false);
		hideTween = null;
	}

	Vector2 hidePos = new Vector2(-300f,-60f);

	ratesHolder.GetComponent<RectTransform>().DOAnchorPos(hidePos,0.5f);
	endRateShowing = false;
	hideStageBtn();
}

void unlockRates()
{
	ratesLocked = false;
}

public void showResurectUi()
{
	bool firstTimeDone = TutorialManager._instance.tutorialComplete;
	bool alreadyResurect = Player._instance.hasResurected;
	int dogLevel = PlayerData._instance.availableDogs[0].level;
	int dogXp = PlayerData._instance.getCharacterXp(0);

	// The full panels are shown only after the tutorial, on a run not yet revived and not on the
	// first run; otherwise only resurectUI[1] is shown, so the array needs at least two entries.
	if(firstTimeDone && !alreadyResurect && !PlayerData._instance.firstRun)
	{

		int currentCoins = PlayerData._instance.coins;
		for(int i = 0; i<resurectUI.Length; i++)
		{
			GameObject next = resurectUI[i];
			next.SetActive(true);

			//switch off/on resurect buttons for type
			ResurectButton[] buttons = next.GetComponentsInChildren<ResurectButton>();
			foreach(ResurectButton button in buttons)
			{
				if(button.resurectType == ResurectType.COINS)
				{
					// With 150 coins and a continueCost of 200, the coin button is hidden.
					if(currentCoins>=PlayerData._instance.continueCost)
					{
						button.refresh();
					}
					else
					{
						button.gameObject.SetActive(false);
					}
				}
				else if(button.resurectType == ResurectType.AD_WATCH)
				{
					if(AdManager._instance.rewardedAdAvailable())
					{
						button.gameObject.SetActive(true);
					}
					else
					{
						button.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	else
	{	
		GameObject next = resurectUI[1];
		next.SetActive(true);
	}
	// The countdown starts in both branches.
	startResurectCountdown();
}

public void hideResurectUi()
{
	for(int i = 0; i<resurectUI.Length; i++)
	{
		GameObject next = resurectUI[i];
		next.SetActive(false);
	}
	hideHint();
}

public void startResurectCountdown()
{
	countingDown = true;
	// Starting the coroutine by its string name is what lets cancelResurectCountdown stop it with
	// StopCoroutine by that same name.
	StartCoroutine("doCountdown");
}

public IEnumerator doCountdown()
{
	int secs = 10;
	// Shows 10 down to 1, one second each; after the last wait, if nothing cancelled it,
	// skipResurect runs.
	for(int i = secs; i>0; i--)
	{
		resurectCountdown.GetComponent<Text>().text = i.ToString();
		yield return new WaitForSeconds(1f);
		if(!countingDown)
		{
			break;
		}
	}
	if(countingDown)
	{
		skipResurect();
	}
}

public void skipResurect()
{
	cancelResurectCountdown();
	hideResurectUi();
	endResurect();
}

void endResurect()
{
	_instance.transitionOutGameOverRates();
	hideBigVig();
	// The overlay is spawned 0.5 s later, while the rates panel is still sliding out.
	DOVirtual.DelayedCall(0.5f,addGameOver);
}

public void cancelResurectCountdown()
{
	StopCoroutine("doCountdown");
	countingDown = false;
	hideResurectUi();
}

public void onBgTap()
{
	checkForEndRate();
}

public void doResurectReadyCountdown()
{
	
	resurectReadyHolder.SetActive(true);
	resurectReadyCountdown = 4;
	// Shows 3 now, 2 at 1 s and 1 at 2 s, then GO! at 3 s, and hides at 4 s.
	refreshResurectReadyCountdown();

	DOVirtual.DelayedCall(1f,refreshResurectReadyCountdown);
	DOVirtual.DelayedCall(2f,refreshResurectReadyCountdown);
	DOVirtual.DelayedCall(3f,refreshResurectReadyCountdownGo);
	DOVirtual.DelayedCall(4f,hideResurectReadyCountdown);
}

void refreshResurectReadyCountdown()
{
	resurectReadyCountdown--;
	resurectReadyHolder.transform.FindChild("tx").gameObject.GetComponent<Text>().text = resurectReadyCountdown.ToString();
}

void refreshResurectReadyCountdownGo()
{
	resurectReadyHolder.transform.FindChild("tx").gameObject.GetComponent<Text>().text = "GO!";
}

void hideResurectReadyCountdown()
{
	resurectReadyHolder.SetActive(false);
}

public void setSpecialChargeFill(float amount)
{
	// Image clamps fillAmount to the range 0 to 1.
	specialFill.fillAmount = amount;
	
	// Flashes once when the fill passes 0.99, then stays latched until the fill is cleared.
	if(specialFill.fillAmount>0.99f && specialCleared)
	{
		specialCleared = false;
		flashSpecial();
	}
}

public void clearSpecialChargeFill()
{
	// Drains the fill over 0.25 s at a linear rate and calls Player.setSpecial when done; the
	// latch is re-armed at once, not at completion.
	specialFill.DOFillAmount(0f,0.25f).SetEase(Ease.Linear).OnComplete(Player._instance.setSpecial);
	specialCleared = true;
}



public void flashSpecial()
{
	Color theColour = specialFill.color;
	// Forces the fill fully opaque, then scales the holder to 1.5 and fades the flash in over 0.25
	// s; flashReset reverses both.
	theColour.a = 1f;
	specialFill.color = theColour;
	Vector3 toScale = new Vector3(1.5f,1.5f,1.5f);
	specialHolder.transform.DOScale(toScale,0.25f).SetEase(Ease.OutQuad).OnComplete(flashReset);
	specialFlash.DOFade(1f,0.25f).SetEase(Ease.OutQuad);
}

void flashReset()
{
	Vector3 toScale = new Vector3(1f,1f,1f);
	specialHolder.transform.DOScale(toScale,0.25f).SetEase(Ease.OutQuad);
	specialFlash.DOFade(0f,0.25f).SetEase(Ease.OutQuad);
}

void showCurtain()
{
	curtain.SetActive(true);
}

void hideCurtain()
{
	curtain.SetActive(false);
}

public void setResurectWait()
{
	Analytics.CustomEvent("revive_ad_booked");
	resurectWaitTimer = 0f;
	Player._instance.resetPlayer();
	PlayerData._instance.newRun();

	// These flags are set after resetPlayer and newRun, so those calls cannot overwrite them.
	// hasResurected makes showResurectUi skip the full offer for this run.
	Player._instance.running = false;
	Player._instance.alive = false;
	Player._instance.hasResurected=true;
	hideGameOverRates();
	showResurectPrompt(); 

	DOVirtual.DelayedCall(0.5f,setWaitingForResurect);
}

void restartFromResurect()
{
	waitingForResurect = false;
	Player._instance.running = true;
	Player._instance.alive = true;
	// The player stays invincible for 1.5 s, until endResurectFlash runs.
	Player._instance.setInvincible(true);
	showSpecial();
	Player._instance.doFlash();
	Player._instance.startLevel();
	DOVirtual.DelayedCall(1.5f,endResurectFlash);
	hideResurectPrompt();
}

void endResurectFlash()
{
	Player._instance.setInvincible(false);

}


}
