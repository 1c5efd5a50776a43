/*
 * Drives a settings screen. It labels the sound and music buttons from the flags on
 * PlayerData._instance, and flips and saves those flags when the buttons are pressed. Back,
 * restore-purchase, tutorial-reset, link and cloud-restore actions are passed on to other
 * singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {
	
	
	 
	/// <summary>
	/// These hold the result of the last toggle; the buttons decide from PlayerData, not from these
	/// fields.
	/// </summary>
	public static bool soundOn = true;
	public static bool musicOn = true;
	public Text soundTx;
	public Text musicTx;

	// Use this for initialization
	void Start () {

		setComponents ();
	
	}


	/// <summary>
	/// Each label names the action a press would take, so an enabled flag shows "OFF".
	/// </summary>
	void setComponents(){


		if(PlayerData._instance.soundOn){
			soundTx.text = "TURN SFX OFF";

		}else{

			soundTx.text = "TURN SFX ON";
		}

		if(PlayerData._instance.musicOn){
			musicTx.text = "TURN MUSIC OFF";


				
		}else{

			musicTx.text = "TURN MUSIC ON";
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void onSelectBack(){

		HomeUiManager._instance.removeSettings ();



	}



	public void onSelectRestorePurchaes(GameObject btn){

		// Disabled so the restore is not requested twice; nothing here re-enables it.
		btn.GetComponent<Button> ().interactable = false;

		IAPManager._instance.RestorePurchases ();

	}





	public void onSelectSoundBtn(){
		
		
		
		

		if(PlayerData._instance.soundOn){

			soundOn = false;
			
			soundTx.text = "TURN SFX ON";
			
			PlayerData._instance. soundOn = false;
			
		}else{
			soundOn = true;
			
			soundTx.text = "TURN SFX OFF";

			PlayerData._instance. soundOn = true;
		}
		
		// Saved after every toggle.
		PlayerData._instance.saveAllData ();
		
		
	}

	public void onResetTutorial(){

		PlayerData._instance. tutorialCompleted = false;

		PlayerData._instance.saveAllData ();

	}
	
	
	public void onSelectMusicBtn(){

		// Looked up by name on each press; if no such object exists, only the flag and the label
		// change.
		GameObject bgMusicObj = GameObject.Find ("BgMusic");
		
		
		if(PlayerData._instance.musicOn){
			
			musicOn = false;
			
			musicTx.text = "TURN MUSIC ON";
			
			PlayerData._instance. musicOn = false;

			if(bgMusicObj){
				
				bgMusicObj.GetComponent<AudioSource>().Stop();
				
			}
			
			
		}else{
			musicOn = true;
			
			musicTx.text = "TURN MUSIC OFF";
			
			PlayerData._instance. musicOn = true;

			if(bgMusicObj){
				
				bgMusicObj.GetComponent<AudioSource>().Play();
				
			}
		}
		
		PlayerData._instance.saveAllData ();
		
		
	}
	
	
	
	
	
	
	public void openSite(string url){
		
		
		Application.OpenURL (url);
		
		
	}

	public void onRestoreRemoteData(GameObject btn){
		

		PlayerData._instance. onLoadFromGoogleCloud();
		 
		btn.GetComponent<Button> ().interactable = false;

		
	}


}
