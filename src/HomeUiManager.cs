/*
 * Drives the home screen: the main camera moves between close-up markers, and the panels show the
 * stats, hat, skin, buy button and share options for the character at that marker. One index,
 * currentMarker, picks the marker, the page dot and the HomeCharacter together. The navLocked flag
 * and HomeManager's allowSwipes stop a new move, run or share from starting while a transition or
 * overlay is open. Most transitions are timed DOTween fades and delayed calls, so their order
 * matters: the text is rewritten while the info panel is off screen, and then the panel slides
 * back. Other scripts reach this class through the static _instance set in Awake.
 */
using UnityEngine;
using DG.Tweening;using System.Collections;

using UnityEngine.UI;using System;using System.IO;
using UnityEngine.Analytics;
 



public class HomeUiManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake. IAPManager reads currentCharacterSku and calls refresh through it.
	/// </summary>
	public static HomeUiManager _instance;

	public GameObject settingsBtn;
	public GameObject[] closeUpMarkers;
	public HomeCharacter[] homeCharacters;
	public GameObject[] pageMarkers;
	public GameObject splashMarker;
	public CanvasGroup characterUiHolder;
	public CanvasGroup buyCharacterBtn;
	public Text nameTx;
	public Text levelTx;
	public Text specialTx;
	public Text breedTx;
	public GameObject infoHolder;
	/// <summary>
	/// Index shared by closeUpMarkers, pageMarkers and homeCharacters. setEvents seeds it from the
	/// saved character id, and moveToCloseUp changes it.
	/// </summary>
	int currentMarker;
	/// <summary>
	/// True during a camera move, a photo or the settings overlay. While it is set, moveToCloseUp,
	/// OnRunBtn and onSelectShareBtn do nothing.
	/// </summary>
	bool navLocked;
	public GameObject xpTx;
	public GameObject rankTx;
	public GameObject xpFill;
	public GameObject xpHolder;
	public GameObject skinBtn;
	/// <summary>
	/// Set by fadeCharacterUiIn so that IAPManager.BuyCharacter knows which product the buy button
	/// stands for.
	/// </summary>
	public string currentCharacterSku;



	public GameObject shareWarningHolder;
	public GameObject paginationHolder;
	public GameObject levelTextHolder;
	public GameObject shareTextHolder;
	public Text shareScoreTx;
	public GameObject SettingsMaster;
	GameObject overlay; 
	public GameObject[] shareBtns; 
	public CanvasGroup settingsHolder;
	public CanvasGroup pageHolder;

	public Text coinsTx;
	
	public GameObject twitterBtn;
	public string shareUrl;

	public GameObject turnSpeedTx;
	public GameObject jumpSpeedTx;
	public GameObject hatBtn;
	public GameObject cancelShareBtn;

	public GameObject coinHolder;
	
	
	// Use this for initialization
	void setInstance(){
		_instance = this;
	}
	/// <summary>
	/// Awake publishes the instance before any Start runs, so other objects can use _instance from
	/// their own Start.
	/// </summary>
	void Awake () {
		setInstance();
		findComponents();
	}
	
	void Start () {	
		setComponents();
		hideMarkers();
	}
	void checkForQueuedAd(){

		// After 0.75 seconds the global UI manager is asked to show any ad it has queued.
		DOVirtual.DelayedCall(.75f, GlobalUiManager._instance.showQueuedAd);

	}

	void hideMarkers(){
		// The markers serve only as camera positions and rotations, so their meshes are switched
		// off while the objects stay in place.
		for (int i = 0; i < closeUpMarkers.Length; i++) {
			GameObject go = closeUpMarkers[i];
			go.GetComponent<MeshRenderer>().enabled=false;
		}
	}
	
	void findComponents(){
	}

	void hideSettingsBtn(){
		settingsBtn.SetActive(false);
		HomeManager._instance.allowSwipes=true;
	}
	void showSettingsBtn(){
		settingsBtn.SetActive(true);
		HomeManager._instance.allowSwipes=false;
	}
	void hideCoins(){
		coinHolder.GetComponent<CanvasGroup>().alpha = 0;
	}
	void showCoins(){
		coinHolder.GetComponent<CanvasGroup>().alpha = 1;
		
	}
	/// <summary>
	/// Order matters: setEvents must set currentMarker before the camera snap and the character UI
	/// read it, and the share panels are hidden before either branch runs.
	/// </summary>
	void setComponents () {	
		hideShareInfo();
		hideShareWarning();
		setEvents();
		setCharacters();
		setCoins();
		checkForQueuedAd();
		// The splash flag is cleared at once, so the splash plays once and later loads of this
		// screen go straight to the close-up.
		if(PlayerData._instance.showSplash){
			hideCharacterUi();
			snapCamToSplash();
			hideInfoHolder();
			DOVirtual.DelayedCall(4f, leaveSplash);
			PlayerData._instance.showSplash=false;
		}else{
			snapCamToCurrentCloseUp();
			hideCharacterUi();
			fadeCharacterUiIn();
			setCharacterInfo();
			DOVirtual.DelayedCall(1.5f, showCoreUi);
		}
	}
	void setCoins(){
		coinsTx.text = PlayerData._instance.coins.ToString();
	}
	void hideShareInfo(){
		shareTextHolder.SetActive(false);
		
	}
	void showShareInfo(){
		shareTextHolder.SetActive(true);
		bool can = EasySocial.CanPostToTwitter();
		if(!can){
			twitterBtn.SetActive(false);
		}
	}
	public void hideShareWarning(){
		shareWarningHolder.SetActive(false);
	}
	public void showShareWarning(){
		shareWarningHolder.SetActive(true);
	}
	
	void setCharacters(){
		for (int i = 0; i < homeCharacters.Length; i++) {
			HomeCharacter hm = homeCharacters[i];
			hm.setAvailable();
				
		}
	}
	void leaveSplash(){
		// A step of 0 keeps currentMarker as it is, passes the bounds check, and still tweens the
		// camera from the splash marker to the current close-up with the usual fade-in.
		moveToCloseUp(0);
		DOVirtual.DelayedCall(1.5f, showCoreUi);
	}
	void showCoreUi(){
		settingsHolder.DOFade(1f, .5f);
		pageHolder.DOFade(1f, .5f);
		coinHolder.GetComponent<CanvasGroup>().DOFade(1, .5f);
	}
	public void hideCoreUi(){
		settingsHolder.DOFade(0f, .5f);
		pageHolder.DOFade(0f, .5f);
		coinHolder.GetComponent<CanvasGroup>().DOFade(0, .5f);
		
	}
	
	void snapCamToSplash(){
		Camera.main.transform.position=splashMarker.transform.position;
		Camera.main.transform.eulerAngles=splashMarker.transform.eulerAngles;

	}
	
	void setEvents () {
		navLocked=false;
		// The saved character id is used directly as the marker index, so it must be below
		// closeUpMarkers.Length.
		currentMarker=PlayerData._instance.currentCharacterId;

	}
	void clearEvents(){
	}
	void snapCamToCurrentCloseUp(){
		// An instant jump with no tween, used when the screen opens without the splash.
		Camera.main.transform.position=closeUpMarkers[currentMarker].transform.position;
		Camera.main.transform.eulerAngles=closeUpMarkers[currentMarker].transform.eulerAngles;
		HomeManager._instance.allowSwipes=true;
	}
	public void hideCharacterUi(){
		characterUiHolder.alpha=0;
		buyCharacterBtn.alpha=0;
		characterUiHolder.interactable=false;
		buyCharacterBtn.interactable=false;

	}
	/// <summary>
	/// Picks the layout from the stored level: 0 or more gets the owned layout, below 0 gets the
	/// locked layout with the buy button. The price comes from IAPManager. If the store has not
	/// loaded its product list, the price is "NA" and the button reads "buy for NA".
	/// </summary>
	void fadeCharacterUiIn(){
		//get current id
		int currentId = homeCharacters[currentMarker].charId;
		//look up character level
		int level = PlayerData._instance.getCharacterLevel(currentId);

		string currentSku = PlayerData._instance.getCharacterSku(currentId);
		currentCharacterSku = currentSku;
		
		string currentPrice = IAPManager._instance.getPriceFromSku(currentSku);
		if(level>=0){
			DOVirtual.DelayedCall(1f, characterFadeComplete);
	
			characterUiHolder.DOFade(1,.25f);
			characterUiHolder.interactable=true;
			buyCharacterBtn.alpha=0;
			buyCharacterBtn.interactable=false;
			buyCharacterBtn.blocksRaycasts=false;
			buyCharacterBtn.gameObject.SetActive(false);
			// Only the first share button changes here: usable for an owned character, disabled
			// for a locked one.
			shareBtns[0].GetComponent<Button>().interactable=true;
	 
		}else{
			characterUiHolder.interactable=false;
			characterUiHolder.alpha=0;
			buyCharacterBtn.interactable=true;
			buyCharacterBtn.blocksRaycasts=true;
			buyCharacterBtn.alpha=1;
			setBuyBtnPrice(currentPrice);
			buyCharacterBtn.blocksRaycasts=true;
			buyCharacterBtn.gameObject.SetActive(true);
			shareBtns[0].GetComponent<Button>().interactable=false;
		}


	}
	void characterFadeComplete(){
		characterUiHolder.interactable=true;
	}
	void setBuyBtnPrice(string priceToUse){
		Debug.Log("price to use "+ priceToUse);
		// The label is a child named "tx" under the buy button. The price string is shown as the
		// store formatted it.
		buyCharacterBtn.transform.FindChild("tx").GetComponent<Text>().text = "buy for "+priceToUse;
	}
	void fadeCharacterUiOut(){
		characterUiHolder.DOFade(0,.25f);
		buyCharacterBtn.DOFade(0,.25f);
	}
	
	void Update () {

	}

	public void setCloseUpUi(){
		
	}
	
	void onSwipe(SwipeDirection dir){
		Debug.Log(HomeManager._instance.allowSwipes);
		// Swiping left moves to the next character (+1) and swiping right moves back (-1). Swipes
		// are ignored while allowSwipes is false.
		if(HomeManager._instance.allowSwipes){
			if(dir==SwipeDirection.Left){
				moveToCloseUp(1);
			}else if(dir==SwipeDirection.Right){
				moveToCloseUp(-1);
			}
		}
	}
	public void moveToCloseUp(int dir){
		if(!navLocked){
			// Steps past either end are ignored. With four markers, currentMarker 3 and dir 1 give
			// 4, which fails the check, so nothing moves.
			if(currentMarker+dir>=0 && currentMarker+dir<closeUpMarkers.Length){
				Debug.Log(" >>>>>>>>>>>>>> NAV LOCKED <<<<<<<<<<<<<<<<<<<<");
				navLocked=true;
				characterUiHolder.interactable=false;
				characterUiHolder.blocksRaycasts=false;
				// Input is blocked before the index changes. unlockNav restores it after 0.1
				// seconds, while the camera tween lasts 0.5 seconds.
				HomeManager._instance.allowSwipes=false;
				currentMarker+=dir;
				UnityEngine.Camera.main.transform.DOMove(closeUpMarkers[currentMarker].transform.position,.5f);		
				UnityEngine.Camera.main.transform.DORotate(closeUpMarkers[currentMarker].transform.eulerAngles,.5f);	

				fadeCharacterUiOut();
				hideCharacterInfo();
				// Both calls run after one second. By then hideCharacterInfo has slid the panel
				// out, and its OnComplete has already rewritten the text for the new character.
				DOVirtual.DelayedCall(1f, fadeCharacterUiIn);
				DOVirtual.DelayedCall(1f, showCharacterInfo);
				DOVirtual.DelayedCall(.1f, unlockNav);
				resetAllPageMarkers();
				// The new page dot fades in while resetAllPageMarkers fades out every other dot.
				pageMarkers[currentMarker].GetComponent<Image>().DOFade(1,.25f);
			}
		}
	}
	void resetAllPageMarkers(){
		for (int i = 0; i < pageMarkers.Length; i++) {
			GameObject go = pageMarkers[i];
			if(i!=currentMarker){
				go.GetComponent<Image>().DOFade(0,.25f);
			}
		}
	}
	void unlockNav(){
		Debug.Log(" >>>>>>>>>>>>>> NAV UNLOCKED <<<<<<<<<<<<<<<<<<<<");
		navLocked=false;
		HomeManager._instance.allowSwipes=true;
		characterUiHolder.blocksRaycasts=true;
	}
	void showCharacterInfo(){
		infoHolder.SetActive(true);
		Vector3 temp = infoHolder.transform.localPosition;
		// A local height of 9 puts the panel on screen. hideCharacterInfo and hideInfoHolder use
		// 20 to move it out.
		temp.y=9.0f;
		infoHolder.transform.DOLocalMove(temp,.5f);
	}	
	void hideCharacterInfo(){
		Vector3 temp = infoHolder.transform.localPosition;
		temp.y=20.0f;
		// The text is refreshed only after the 0.25 second slide-out completes, so the old
		// character's text is what leaves the screen.
		infoHolder.transform.DOLocalMove(temp,.25f).OnComplete(setCharacterInfo);
	}
	void hideInfoHolder(){
		Vector3 temp = infoHolder.transform.localPosition;
		temp.y=20.0f;
		// Unlike hideCharacterInfo, this moves the panel at once and deactivates it.
		// showCharacterInfo reactivates it.
		infoHolder.transform.localPosition=temp;
		infoHolder.SetActive(false);
	}
	
	/// <summary>
	/// Reads everything for the character at currentMarker and also stores that character as
	/// PlayerData's current one. It rebuilds the stats, hat counter, hat model, level, XP bar and
	/// skin button, so refresh, the hat button and the panel slide all go through it.
	/// </summary>
	void setCharacterInfo(){

		int currentId = homeCharacters[currentMarker].charId;
		// Must come before the hat lookup below, which indexes homeCharacters by PlayerData's
		// current character id.
		setCurrentCharacter();
		nameTx.text=PlayerData._instance.getCharacterFullName(currentId);
		breedTx.text=PlayerData._instance.getCharacterBreed(currentId);
		float turningSpeed = PlayerData._instance.getCharacterTurningSpeed(currentId);
		float charge = PlayerData._instance.getCharacterChargeTime(currentId);

		string turnSpeedStr = PlayerData._instance.getTurnSpeedStr(turningSpeed);
		string chargeSpeedStr = PlayerData._instance.getChargeSpeedStr(charge);

		turnSpeedTx.GetComponent<Text>().text="TURN SPEED: "+turnSpeedStr;
		jumpSpeedTx.GetComponent<Text>().text="JUMP CHARGE: "+chargeSpeedStr;

		int level = PlayerData._instance.getCharacterLevel(currentId);
		//set hat button
		int hatId = PlayerData._instance.getCharacterHatId(currentId);
		int totalNumHats = PlayerData._instance.getTotalNumHats();

		hatBtn.transform.FindChild("tx").gameObject.GetComponent<Text>().text=hatId+"/"+totalNumHats;

	
		HomeCharacter cc = homeCharacters[PlayerData._instance.currentCharacterId];
		GameObject charHatObject = cc.gameObject.GetComponentInChildren<Hat>().gameObject;
		// Every hat is hidden first so that only the one chosen below shows.
		charHatObject.GetComponent<Hat>().hideAllHats();

		if(totalNumHats==0){
			hatBtn.SetActive(false);
		}else{
			hatBtn.SetActive(true);
		}

		// Hat id 0 means no hat. Id n shows hatList[n-1], so id 2 shows the second entry.
		if(hatId>0){
			charHatObject.GetComponent<Hat>().showHat(PlayerData._instance.hatList[hatId-1]);
		}else{
			charHatObject.GetComponent<Hat>().hideAllHats();
		}

		//add 1 to the rank from 0 to 1+
		level++;
		// After the increment, a stored level of 0 shows as "Level 1". Any stored level below 0
		// ends up under 1 and shows "Locked".
		if(level>=1){ 
			levelTx.text="Level "+level.ToString();
			xpFill.GetComponent<Image>().fillAmount=0;
			
			float xpCap = PlayerData._instance.getCharacterXpCap(currentId);
			float xpPts = PlayerData._instance.getCharacterXp(currentId);
			// The fill is xp divided by cap: 50 points with a cap of 200 gives 0.25, tweened up
			// from 0 after a 0.75 second delay.
			float xpFillVal = (1f/xpCap) * xpPts;

			// A cap of -1 marks the top level. The XP is shown without a cap, the rank reads MAX,
			// and the bar keeps the 0 set above.
			if(xpCap!=-1){
				xpTx.GetComponent<Text>().text=PlayerData._instance.getCharacterXp(currentId).ToString()+" / "+PlayerData._instance.getCharacterXpCap(currentId).ToString();
				rankTx.GetComponent<Text>().text=level.ToString();
				xpFill.GetComponent<Image>().DOFillAmount(xpFillVal,.75f).SetDelay(.75f);
			}else{
				xpTx.GetComponent<Text>().text=PlayerData._instance.getCharacterXp(currentId).ToString();
				rankTx.GetComponent<Text>().text="MAX";
			}
			/** skin **/

			int skinCapId = PlayerData._instance.getCharacterSkinCapId(currentId);
			// The skin button appears only when the highest skin id is above 0, so there is more
			// than one skin to cycle through.
			if(skinCapId>0){

				int currentSkinId = PlayerData._instance.getCharacterMateral(PlayerData._instance.currentCharacterId);
				showSkinBtn(currentSkinId, skinCapId);
			}else{
				hideSkinBtn();

			}
		}else{
			levelTx.text="Locked"; 
		}
	}
	public void showSkinBtn(int currentId, int cap){
		skinBtn.SetActive(true);
		// Both ids start at zero, so each is shifted by one for display: skin 0 with cap 2 shows
		// "1 / 3".
		currentId++;
		cap++;
		string str = currentId.ToString()+" / "+cap.ToString();
		skinBtn.transform.FindChild("tx").GetComponent<Text>().text = str;
	}
	void hideSkinBtn(){
		skinBtn.SetActive(false);
	}
	void setCurrentCharacter(){
		int id = homeCharacters[currentMarker].charId;
		PlayerData._instance.currentCharacterId=id;
	}
	public void OnRunBtn(){
	
		// Ignored during a move or a photo. The character at currentMarker is saved as current
		// before HomeManager starts the run.
		if(!navLocked){
			clearEvents();
			setCurrentCharacter();

			string charName = PlayerData._instance.getCharacterName(PlayerData._instance.currentCharacterId);
			Analytics.CustomEvent("run_character_"+charName);

			HomeManager._instance.gotoRun();
		}
	}
	public void onClear(){
		Debug.Log("******************CLEARED ALL DATA ********************");
		// Removes every stored preference, not just the ones this screen uses.
		Prime31.P31Prefs.removeAll();
	}
	public void onUnlockAllCharacters(){
		PlayerData._instance.unlockAllCharacters();
		PlayerData._instance.saveAllData();
		HomeManager._instance.refreshHome();
		// Data is saved and HomeManager rebuilds the home scene before this screen redraws.
		refresh();
	}

	public void onSelectLeaderboardBtn(){
		SocialManager._instance.showLeaderboards();
		
	}
	public void onShowAwards(){
		SocialManager._instance.showAwards();

	}

	public void onRestoreSavedGame(){
		PlayerData._instance.onLoadFromGoogleCloud();
	}
	IEnumerator reloadHomeWithDelay(){
		// Waits two seconds before it reloads the "home" scene.
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel("home");

	}
	/// <summary>
	/// Redraws the info panel and the owned or locked layout. IAPManager calls this after a
	/// purchase completes.
	/// </summary>
	public void refresh(){
		setCharacterInfo();
		fadeCharacterUiIn();
	}
	//CLOSE UP UI
	public void onSelectShareBtn(){
		if(!navLocked){
		// photoComplete releases this lock when the player cancels the photo.
		navLocked=true;
			takePhoto();
		}
	}
	void hideShareBtns(){
		for (int i = 0; i < shareBtns.Length; i++) {
			shareBtns[i].SetActive(false);
		}

	}
	void showShareBtns(){
		for (int i = 0; i < shareBtns.Length; i++) {
			shareBtns[i].SetActive(true);
		}
		// The first entry of shareBtns is hidden when EasySocial reports that Twitter posting is
		// unavailable.
		bool can = EasySocial.CanPostToTwitter();
		if(!can){
			shareBtns[0].SetActive(false);
		}
	}
	public void onSelectShareTwitter(){
		hideShareBtns();
		StartCoroutine(shareImageOnTwitter());
	}
	public void onSelectCancelPhoto(){
		endPhoto();
	}

	IEnumerator shareImageOnTwitter(){
		Analytics.CustomEvent("share_photo_twitter");

		// Waiting for the end of the frame makes the screenshot capture the fully rendered frame,
		// with the share caption showing.
		yield return new WaitForEndOfFrame();

		Screenshot.Instance.takeNow();
		Screenshot.Instance.saveAsFile();
		string screenShotPath = Screenshot.Instance.getPath();

		string bestDistStr = PlayerData._instance.getBestDistance(PlayerData._instance.currentCharacterId).ToString();

		EasySocial.PostToTwitter("I RAN FOR "+bestDistStr+"M! 13/10 WOULD PLAY AGAIN. Think you can beat me? "+shareUrl+" #GoodDogs",screenShotPath, null);
		// The handler unsubscribes itself when it fires and then brings the share buttons back.
		EasySocial.twitterPostEvent += onTwitterEvent;
		Analytics.CustomEvent("share_on_twitter");
	}
	public void onTwitterEvent(SocialResult result){
		EasySocial.twitterPostEvent-=onTwitterEvent;
		showShareBtns();

	}
	/// <summary>
	/// Switches the screen into photo mode: the home panels are hidden, the best-distance caption
	/// is shown and swipes are blocked. One second later, the capture and the native share start
	/// through androidPhotoReady.
	/// </summary>
	void takePhoto(){

		Analytics.CustomEvent("take_photo");

		//get current id
		int currentId = homeCharacters[currentMarker].charId;
		//look up character level
		int level = PlayerData._instance.getCharacterLevel(currentId);

		HomeManager._instance.playCameraSound();

		hideHomeUiForPhoto();
		showShareInfo();
		setShareText();
		hideSettingsBtn();
		HomeManager._instance.allowSwipes=false;
		showShareOptions();
		hideShareBtns();
		DOVirtual.DelayedCall(1f, androidPhotoReady);
	}
	void androidPhotoReady(){
		StartCoroutine(takeAndroidPhoto());
	}
	IEnumerator takeAndroidPhoto(){
		Analytics.CustomEvent("share_photo_android");

		yield return new WaitForEndOfFrame();


		Screenshot.Instance.takeNow();
		Screenshot.Instance.saveAsFile();
		string screenShotPath = Screenshot.Instance.getPath();
		string bestDistStr = PlayerData._instance.getBestDistance(PlayerData._instance.currentCharacterId).ToString();

		string shareStr = "I RAN FOR "+bestDistStr+"M! 13/10 WOULD PLAY AGAIN. Think you can beat me? "+shareUrl+" #GoodDogs";


		// The text, image path and link go to NativeShare. The cancel button shown next lets the
		// player leave photo mode.
		NativeShare._instance.Share(shareStr,screenShotPath,shareUrl,"GOOD DOGS!");


		showCancelShareBtn();
	}
	void showCancelShareBtn(){
		cancelShareBtn.SetActive(true);
	}
	void showShareOptions(){

	}
	void setShareText(){
		string bestScoreStr = PlayerData._instance.getBestDistance(PlayerData._instance.currentCharacterId).ToString();
		shareScoreTx.text="BEST RUN  "+bestScoreStr+"M";
		

	}
	void hideHomeUiForPhoto(){
		levelTextHolder.SetActive(false);
		characterUiHolder.interactable=false;
		paginationHolder.SetActive(false);
		characterUiHolder.gameObject.SetActive(false);
	}
	
	public void onSelectSettingsBtn(){
		navLocked=true;
		HomeManager._instance.allowSwipes=false;
		// The overlay is a new copy of SettingsMaster. removeSettings destroys it, then restores
		// the character UI and navigation.
		overlay = (GameObject)Instantiate(SettingsMaster);
		overlay.name="SettingsOverlay";
		hideCharacterUi();
		hideCharacterInfo();

	}
	public void removeSettings(){
		Destroy(overlay);
		overlay=null;
		fadeCharacterUiIn();
		showCharacterInfo();
		HomeManager._instance.allowSwipes=true;
		navLocked=false;
	}
	

	/// <summary>
	/// Undoes hideHomeUiForPhoto and takePhoto: it restores the panels, redraws the owned or locked
	/// layout, hides the share caption and unlocks navigation.
	/// </summary>
	void photoComplete(){
		characterUiHolder.gameObject.SetActive(true);
		fadeCharacterUiIn();
		levelTextHolder.SetActive(true);
		paginationHolder.SetActive(true);
		showSettingsBtn();
		hideShareInfo();
		HomeManager._instance.allowSwipes=true;
		navLocked=false;
		
	}	
	void endPhoto(){
		photoComplete();
	}

	public void onNextHat(){

		int totalHats = PlayerData._instance.getTotalNumHats();

		int currentId = PlayerData._instance.getCurrentHatId();

		currentId++;
		// Cycles through totalHats+1 values, with 0 meaning no hat. With 3 hats the ids go 0, 1,
		// 2, 3 and then wrap to 0.
		currentId%= (totalHats+1);
		PlayerData._instance.setCurrentHatId(currentId);
		//store current hat
	

		setCharacterInfo();
		// Saved after setCharacterInfo has shown the new hat.
		PlayerData._instance.saveAllData();
		//save state

	}
}
