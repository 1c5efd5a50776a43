/*
 * An NPC that sits until startRunning makes it run. While it is running and CPU controlled, each
 * frame places it 30 units behind its follow object. It registers itself with Player on Start, and
 * once the player gets more than 200 units past it in z, it jumps ahead of the player.
 */
using UnityEngine;

public class CollectibleCharacter : MonoBehaviour {

	GameObject followObject;	
	bool running;	
	public bool cpuControlled=true;
	public Animator animator;
	public Material mat;
	
	float speed=75.0f;
	
	// Use this for initialization
	void Start () {
		setComponents();
	}

	void setComponents(){
		// Random.Range with int arguments excludes the maximum, so the starting speed is between
		// 55 and 74.
		speed=45+Random.Range(10, 30);
		Player._instance.addNpc(this);		
		animator.SetTrigger("Sit");
	}
	
	// Update is called once per frame
	void Update () {
		if(cpuControlled){
			updateMove();
		}
	}
	
	void setFollowObject(GameObject followObjectToUse){
		followObject=followObjectToUse;
	}
	
	void startRunningAnimation(){
		animator.SetTrigger("Start");
	}
	
	public void startRunning(GameObject followObjectToUse){
		speed=150.0f;
		setFollowObject(followObjectToUse);
		startRunningAnimation();
		running=true;
	}
	
	void updateMove(){
		
		if(running && cpuControlled){
			transform.position=followObject.transform.position-(followObject.transform.forward*30.0f);
		}
		// For example, at z 100 the threshold is 300, and a player at z 301 moves this object to a
		// z between 801 and 1800.
		float spawnPoint=transform.position.z+200;
		
		float playerSpawnPoint=Player._instance.transform.position.z;
		
		if(playerSpawnPoint>spawnPoint){
			float newZ = playerSpawnPoint+Random.Range(500, 1500);
			Vector3 v = new Vector3(transform.position.x,transform.position.y,newZ);
			transform.position=v;
		}
	}
	
	public void setInRange(){
		mat.color=Color.yellow;
	}
	public void setOutOfRange(){
		mat.color=Color.white;
	}
	
	public void switchController(){
		cpuControlled=false;
	}
}
