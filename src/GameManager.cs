/*
 * Gives static access to level flow. Awake stores the instance and finds Player and UiManager,
 * Start clears PlayerData's ad flag, and the public methods hand off to the player, the UI or a
 * scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GameManager : MonoBehaviour
{
	public static GameManager _instance;

	Player player;
	UiManager uiManager;



	void Awake ()
	{
		setInstance ();
		findComponents ();

	}

	void setInstance ()
	{
		// Each Awake overwrites this, so a reloaded scene's manager replaces the old reference.
		_instance = this;
	}

	void Start ()
	{
		init ();
	}

	void Update ()
	{
	}

	void init ()
	{
		PlayerData._instance.adWaiting = false;
	}

	void findComponents ()
	{
		player = GameObject.Find ("Player").GetComponent<Player> ();
		uiManager = GameObject.Find ("UiManager").GetComponent<UiManager> ();
	}

	public void startGame ()
	{
		Analytics.CustomEvent ("new_game");
		player.startLevel ();
	}

	public void levelFail ()
	{
		uiManager.showResurectUi ();
	}

	public void replay ()
	{
		SceneManager.LoadScene ("game");
	}

	public void returnHome ()
	{
		SceneManager.LoadScene ("home");
	}

	public void setAdWaiting (bool status)
	{
		PlayerData._instance.adWaiting = status;
	}
}
