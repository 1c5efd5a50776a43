using UnityEngine;

/// <summary>
/// Puts this object at the player's x and z once at Start and keeps its own height.
/// </summary>
public class Curtain : MonoBehaviour {

	GameObject player;

	// Use this for initialization
	void Start () {
		findComponents();
		setComponents();
	}
	void findComponents(){
		// Needs an object named exactly Player when Start runs.
		player = GameObject.Find("Player");
	}
	void setComponents(){
		Vector3 v = new Vector3();
		v.x=player.transform.position.x;
		v.y=transform.position.y;
		v.z=player.transform.position.z;
		transform.position=v;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
