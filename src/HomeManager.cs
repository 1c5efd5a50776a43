using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Home scene controller: turns horizontal swipes into HomeUiManager.onSwipe while allowed, starts
/// the run and refreshes the dogs.
/// </summary>
public class HomeManager : MonoBehaviour
{
	public static HomeManager _instance;

	public bool allowSwipes;
	public AudioClip cameraSnd;
	// Horizontal travel in pixels that makes a swipe.
	public float swipeDistance = 100f;

	bool touching;
	bool swiped;
	float touchStartX;

	void Awake ()
	{
		setInstance ();
	}

	void Update ()
	{
		updateSwipe ();
	}

	void setInstance ()
	{
		_instance = this;
	}

	/// <summary>
	/// One swipe per touch: the first touch's travel since it was first seen (its first position
	/// less its first delta). Moving left is SwipeDirection.Left.
	/// </summary>
	void updateSwipe ()
	{
		if (Input.touchCount == 0) {
			touching = false;
			swiped = false;
			return;
		}
		Touch touch = Input.touches [0];
		if (!touching) {
			touching = true;
			touchStartX = touch.position.x - touch.deltaPosition.x;
		}
		float travel = touch.position.x - touchStartX;
		if (allowSwipes && !swiped && Mathf.Abs (travel) >= swipeDistance) {
			swiped = true;
			SwipeDirection dir = travel < 0 ? SwipeDirection.Left : SwipeDirection.Right;
			// onSwipe is private, so it is reached by name.
			HomeUiManager._instance.SendMessage ("onSwipe", dir);
		}
	}

	public void gotoRun ()
	{
		SceneManager.LoadScene ("game");
	}

	public void refreshHome ()
	{
		HomeCharacter[] characters = FindObjectsOfType<HomeCharacter> ();
		for (int i = 0; i < characters.Length; i++) {
			characters [i].setAvailable ();
		}
	}

	public void playCameraSound ()
	{
		SoundManager._instance.playAudioClip (cameraSnd);
	}
}
