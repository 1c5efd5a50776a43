using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The running dog: moves forward while running, steers with touches on either half of the screen,
/// charges and uses the jump special, collects bones and collectible dogs, and ends the run on an
/// obstacle.
/// </summary>
public class Player : MonoBehaviour {

	public static Player _instance;

	// Set by a crash into water, so the game-over line is the splash one.
	public static bool splashed;

	public bool running;
	public bool alive;
	public bool hasResurected;

	// Whole metres run from the position the scene started at; a revive runs on from there.
	public int distance;

	public float runSpeed = 60f;
	// The dog's turning speed (about 0.3 to 0.9) times this gives units per second sideways.
	public float steerFactor = 60f;
	// The dog's charge (about 0.4 to 0.9; getChargeSpeedStr rates higher as faster) over this
	// many seconds fills the special: 0.5 fills it in 10 s.
	public float chargeFactor = 5f;
	public float jumpTime = 1f;
	public float obstacleDelay = 3f;
	public float flashInterval = 0.1f;
	public float npcRange = 100f;
	public float npcReachDistance = 10f;

	UiManager uiManager;
	GameObject model;
	List<CollectibleCharacter> npcs = new List<CollectibleCharacter>();

	float startX;
	float startZ;
	float charge;
	bool jumping;
	bool invincible;
	// Set by a crash and cleared by the first levelFailed, so the revive is offered once a crash.
	bool reviveDue;


	void Awake () {
		setInstance ();
		findComponents ();
	}

	void setInstance () {
		_instance = this;
	}

	void findComponents () {
		uiManager = GameObject.Find ("UiManager").GetComponent<UiManager> ();
	}

	void Start () {
		setComponents ();
	}

	void setComponents () {
		startX = transform.position.x;
		startZ = transform.position.z;
		splashed = false;
		refresh ();
	}

	void Update () {
		if (running) {
			updateMove ();
			updateSteer ();
			updateCharge ();
			updateNpcs ();
			SocialManager._instance.checkInGameAwards ();
		}
	}

	void updateMove () {
		Vector3 v = transform.position;
		v.z += runSpeed * Time.deltaTime;
		transform.position = v;
		distance = (int)(v.z - startZ);
	}

	/// <summary>
	/// Each held touch steers towards its half of the screen; one on each half cancel out.
	/// </summary>
	void updateSteer () {
		float dir = 0f;
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++) {
			Touch touch = touches [i];
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				continue;
			}
			if (touch.position.x < Screen.width * 0.5f) {
				dir -= 1f;
			} else {
				dir += 1f;
			}
		}
		if (dir != 0f) {
			float turnSpeed = PlayerData._instance.getCurrentCharacterTurningSpeed ();
			Vector3 v = transform.position;
			v.x += dir * turnSpeed * steerFactor * Time.deltaTime;
			transform.position = v;
		}
	}

	/// <summary>
	/// Fills at the dog's charge rate. Once full the fill is left alone, so the
	/// special button's drain tween runs undisturbed.
	/// </summary>
	void updateCharge () {
		if (charge < 1f) {
			charge += Time.deltaTime * PlayerData._instance.getCurrentChargeTime () / chargeFactor;
			if (charge > 1f) {
				charge = 1f;
			}
			uiManager.setSpecialChargeFill (charge);
		}
	}

	void updateNpcs () {
		for (int i = npcs.Count - 1; i >= 0; i--) {
			CollectibleCharacter npc = npcs [i];
			if (npc == null) {
				npcs.RemoveAt (i);
				continue;
			}
			float npcDistance = Vector3.Distance (npc.transform.position, transform.position);
			if (npcDistance <= npcReachDistance) {
				npcs.RemoveAt (i);
				npc.startRunning (gameObject);
			} else if (npcDistance <= npcRange) {
				npc.setInRange ();
			} else {
				npc.setOutOfRange ();
			}
		}
	}

	public void startLevel () {
		running = true;
		alive = true;
		reviveDue = false;
		PlayerData._instance.shownGameOver = false;
		uiManager.showControls ();
		LevelManager._instance.startObstacles ();
		LevelManager._instance.allowObstaclesWithDelay (obstacleDelay);
	}

	/// <summary>
	/// Called when the special button's drain ends: a full charge jumps; either way charging starts
	/// again.
	/// </summary>
	public void setSpecial () {
		if (charge >= 1f && running) {
			StartCoroutine (doJump ());
		}
		charge = 0f;
	}

	IEnumerator doJump () {
		jumping = true;
		yield return new WaitForSeconds (jumpTime);
		jumping = false;
	}

	void OnTriggerEnter (Collider other) {
		if (!running) {
			return;
		}
		PickUp pickUp = other.GetComponent<PickUp> ();
		if (pickUp != null && other.enabled) {
			// Disabled so a bone counts once; PickUp.refresh sets it again.
			other.enabled = false;
			// A bone is worth one, times the run's multiplier.
			PlayerData._instance.addCoins (PlayerData._instance.coinMultiplier);
			SoundManager._instance.playSound ("pickUp");
			pickUp.collected ();
		}
		Obstacle obstacle = other.GetComponent<Obstacle> ();
		if (obstacle != null && !invincible && !(jumping && obstacle.jumpable)) {
			crash (obstacle);
		}
	}

	void crash (Obstacle obstacle) {
		splashed = obstacle.isWater;
		SoundManager._instance.playSound (splashed ? "splash" : obstacle.soundOnCollider);
		running = false;
		alive = false;
		reviveDue = true;
		LevelManager._instance.stopObstacles ();
		uiManager.levelFail ();
		uiManager.showGameOverRates ();
		levelFailed ();
	}

	/// <summary>
	/// Also reached from UiManager (a dismissed end rate, a toast's delayed call); only the first
	/// call after a crash offers the revive.
	/// </summary>
	public void levelFailed () {
		if (!reviveDue) {
			return;
		}
		reviveDue = false;
		GameManager._instance.levelFail ();
	}

	public void resetPlayer () {
		Vector3 v = transform.position;
		v.x = startX;
		transform.position = v;
		LevelManager._instance.clearPath ();
		splashed = false;
	}

	/// <summary>
	/// A finished revive ad: the same as reviving for bones, without the cost.
	/// </summary>
	public void resurect () {
		uiManager.cancelResurectCountdown ();
		uiManager.setResurectWait ();
	}

	public void setInvincible (bool status) {
		invincible = status;
	}

	public void doFlash () {
		StartCoroutine (flash ());
	}

	/// <summary>
	/// Blinks the model's renderers while invincible, then leaves them shown.
	/// </summary>
	IEnumerator flash () {
		bool shown = true;
		while (invincible) {
			shown = !shown;
			setModelShown (shown);
			yield return new WaitForSeconds (flashInterval);
		}
		setModelShown (true);
	}

	void setModelShown (bool status) {
		if (model == null) {
			return;
		}
		Renderer[] renderers = model.GetComponentsInChildren<Renderer> (true);
		for (int i = 0; i < renderers.Length; i++) {
			renderers [i].enabled = status;
		}
	}

	public void addNpc (CollectibleCharacter npc) {
		npcs.Add (npc);
	}

	/// <summary>
	/// Swaps the child model for the current dog's prefab.
	/// </summary>
	public void refresh () {
		if (model != null) {
			Destroy (model);
		}
		GameObject prefab = Resources.Load (PlayerData._instance.getCharacterPrefab ()) as GameObject;
		model = Instantiate (prefab) as GameObject;
		model.name = "model";
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
	}
}
