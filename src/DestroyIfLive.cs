using UnityEngine;

/// <summary>
/// Removes its GameObject as soon as it wakes, so the object never stays in a running scene.
/// </summary>
public class DestroyIfLive : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Destroy(gameObject);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
