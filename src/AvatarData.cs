using UnityEngine;

/// <summary>
/// Holds the woof sound clip for an avatar.
/// </summary>
public class AvatarData : MonoBehaviour {
	public AudioClip woofSnd;
	// Use this for initialization
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
