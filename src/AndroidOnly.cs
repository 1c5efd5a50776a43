using UnityEngine;

/// <summary>
/// Start only logs a message; no platform check is made here.
/// </summary>
public class AndroidOnly : MonoBehaviour {
	// Use this for initialization
	void Start () {
		checkPlatform();
	}
		
	// Update is called once per frame
	void Update () {
	
	}
	void checkPlatform(){
		Debug.Log("Checking platform specific element");
	}
}
