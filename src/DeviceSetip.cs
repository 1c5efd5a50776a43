using UnityEngine;

/// <summary>
/// Has no behaviour; every Unity message it defines is empty.
/// </summary>
public class DeviceSetip : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
