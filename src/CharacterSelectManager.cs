/*
 * Sets up the character select screen. Awake collects the ItemSelectButtons under the carousel and
 * the child "CharacterSelect" canvas, and Start points that canvas at the scene's "OverlayCamera".
 * exit shows the main menu, refreshes the player and destroys the parent object, which removes the
 * whole screen.
 */
using UnityEngine;

public class CharacterSelectManager : MonoBehaviour {
	
	PlayerData playerData;
	
	ItemSelectButton[] characterButtonStack;
	
	public GameObject carousel;
	
	Canvas canvas;
	
	
	void Awake(){
		findComponents();
	}
	
	// Use this for initialization
	void Start () {
	
		setComponents();
	}
	void findComponents(){
		characterButtonStack = carousel.GetComponentsInChildren<ItemSelectButton>();
		
		canvas = transform.FindChild("CharacterSelect").gameObject.GetComponent<Canvas>();
	}
	void setComponents(){
		setCharacters();
		setCamera();
	}
	void setCamera(){
		canvas.worldCamera=GameObject.Find("OverlayCamera").GetComponent<Camera>();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	void setCharacters(){
		
	}
	
	public void exit(){
		UiManager._instance.showAllMainMenu();
		Player._instance.refresh();
		Destroy(gameObject.transform.parent.gameObject);
	}
}
