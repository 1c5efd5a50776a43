using UnityEngine;

/// <summary>
/// Shows the tutorial panel until the tutorial is complete (set at the end of a run).
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager _instance;

	public bool tutorialComplete;
	public GameObject tutorial;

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

	void setComponents ()
	{
		tutorialComplete = PlayerData._instance.getTutorialComplete ();
		tutorial.SetActive (!tutorialComplete);
	}
}
