using UnityEngine;

/// <summary>
/// Home screen helper that shows a revive ad booked during a run (PlayerData.adWaiting).
/// </summary>
public class GlobalUiManager : MonoBehaviour
{
	public static GlobalUiManager _instance;

	void Awake ()
	{
		setInstance ();
	}

	void setInstance ()
	{
		_instance = this;
	}

	public void showQueuedAd ()
	{
		if (PlayerData._instance.adWaiting) {
			AdManager._instance.showQueuedAd ();
		}
	}
}
