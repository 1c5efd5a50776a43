using UnityEngine;

public class iosOnly : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		checkPlatform();

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Deactivates this object as soon as it starts, on every platform.
	/// </summary>
	void checkPlatform()
	{
		gameObject.SetActive(false);
		Debug.Log("Checking platform specific element");
	}
}
