/*
 * Keeps the main camera on the player: each frame, while useFollowCam is set, it takes the
 * player's x, keeps its own height and sits 60 units beyond the player in z. setOpeningPosition
 * saves the current rotation and jumps to a marker, and turnOnFollowCam later restores that
 * rotation and eases the orthographic size to 70 over 2 s.
 */
using UnityEngine;
using DG.Tweening;

public class CamManager : MonoBehaviour {
	
	public GameObject openingPositionMarker;
	
	bool useFollowCam;
	
	Vector3 oldRot;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
		setComponents();
	}
	void setComponents(){
		
		useFollowCam=true;
	}
	void setOpeningPosition(){
		oldRot=Camera.main.transform.eulerAngles;
		Camera.main.transform.position=openingPositionMarker.transform.position;
		Camera.main.transform.eulerAngles=openingPositionMarker.transform.eulerAngles;
	}
	void setWait(){
		// Passing true runs the 3 s delay on unscaled time, so it still elapses while timeScale is
		// 0.
		DOVirtual.DelayedCall(3.0f,turnOnFollowCam,true);
	}
	
	// Update is called once per frame
	void Update () {
		updateCam();
	}
	
	void turnOnFollowCam(){
		useFollowCam=true;
		Camera.main.transform.DORotate(oldRot,2.0f);
		Camera.main.DOOrthoSize(70.0f,2.0f);
	}
	void updateCam(){
		if(useFollowCam){
			float xPos = Player._instance.transform.position.x;
			Vector3 v = new Vector3();
			v.x=xPos;
			v.y=Camera.main.transform.position.y;
			v.z=Player._instance.transform.position.z+60.0f;
			Camera.main.transform.position=v;
		}
	}
}
