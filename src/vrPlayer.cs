/*
 * Each frame, turns the player to the head's yaw while keeping the player's own pitch and roll,
 * and places the VR camera 10 units above this object.
 */
using UnityEngine;

public class vrPlayer : MonoBehaviour 
{

	public GameObject vrCam;
	public GameObject player;
	public GameObject head;

void Awake ()
{
	
}

void Start () {
	setComponents();
}

void setComponents()
{
	
}

void Update ()
{

	Vector3 newPlayerRot = new Vector3(player.transform.eulerAngles.x,head.transform.eulerAngles.y,player.transform.eulerAngles.z);
	player.transform.eulerAngles = newPlayerRot;

	Vector3 newCamPos = transform.position+new Vector3(0f,10f,0f);
	vrCam.transform.position = newCamPos;

}

public void exitVrMode()
{
	// Leaves VR mode by loading the scene named "main".
	Application.LoadLevel("main");
}

}
