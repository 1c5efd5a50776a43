/*
 * Runs a Unity button that lets the player continue either by paying coins or by watching an ad.
 * The coin price is read once from PlayerData in Awake. refresh shows that price and hides the
 * warning, while a failed purchase swaps the price for the warning. Both paths hide the resurrect
 * UI, cancel its countdown and enter the wait state through UiManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurectButton : MonoBehaviour 
{
		public GameObject cost;
		public GameObject costMsg;
		public GameObject warning;
		public ResurectType resurectType;
		public bool active;
		bool selected;
		int coinCost;

		void Awake()
		{
				setCost ();
		}

		void setCost()
		{
				// Read only from Awake, so a later change to continueCost leaves this button's
				// price unchanged.
				coinCost = PlayerData._instance.continueCost;
		}

		// Use this for initialization
		void Start () 
		{
		}
			
		// Update is called once per frame
		void Update () 
		{
		
		}

		void show()
		{
			gameObject.SetActive (true);
		}

		void hide()
		{
			gameObject.SetActive (false);
		}

		void setButtonActive()
		{
				active = true;
				selected = false;
		}


		void showCost()
		{
				string c = coinCost.ToString ();
				cost.SetActive (true);
				// Displays the cost on the UI
				cost.GetComponent<Text> ().text = c;


				costMsg.SetActive (true);
				costMsg.GetComponent<Text> ().text = "Continue for " + c + " Bones";
		}

		void hideCost()
		{
				cost.SetActive (false);
		}

		void showWarning()
		{
				warning.SetActive (true);
		}

		void hideWarning()
		{
				warning.SetActive (false);
		}

		public void refresh()
		{
				showCost ();
				hideWarning ();
		}

		void onFail()
		{
				// Only the price text is hidden; costMsg stays visible.
				hideCost ();
				showWarning ();
		}


	public void resurectForCoins()
	{
			bool success = false;
			// Spend coins if the player has enough, else tell them they passed you by
			if (PlayerData._instance.coins >= coinCost)
			{
				success = true;
			}
			else
			{
				success = false;
			}

			// A balance equal to the cost counts as enough.
			if (success)
			{
				PlayerData._instance.spendCoins (coinCost);
				UiManager._instance.hideResurectUi ();
				UiManager._instance.cancelResurectCountdown ();
				UiManager._instance.setResurectWait ();
			}
			else
			{
				onFail ();
			}
	}


	public void resurectForAd()
	{
			PlayerData._instance.adWaiting = true;
			UiManager._instance.hideResurectUi ();
			UiManager._instance.cancelResurectCountdown ();
			UiManager._instance.setResurectWait ();
			// Saves the adWaiting flag set above along with the rest of the player data.
			PlayerData._instance.saveAllData ();
	}		
}
