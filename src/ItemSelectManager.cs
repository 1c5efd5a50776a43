/*
 * Sets up an item-selection screen: it collects the ItemSelectButton components under the carousel
 * and points the child ItemSelect canvas at the scene's OverlayCamera.
 */
using UnityEngine;

public class ItemSelectManager : MonoBehaviour {

	public SelectType selectType;
	PlayerData playerData;

	public GameObject carousel;
	ItemSelectButton[] itemButtonStack;
	Canvas canvas;

	
	// Use this for initialization
	void Awake () {
		findComponents();
	}
	
	// Use this for initialization
	void Start () {
		setComponents();
	}

	void findComponents(){
		itemButtonStack = carousel.GetComponentsInChildren<ItemSelectButton>();
		canvas=transform.FindChild("ItemSelect").gameObject.GetComponent<Canvas>();
	}

	void setComponents(){
		setItems();
		setCamera();

	}
	void setCamera(){
		canvas.worldCamera=GameObject.Find("OverlayCamera").GetComponent<Camera>();
	}
	public void exit(){
		UiManager._instance.showAllMainMenu();
		Player._instance.refresh();
		// Closing brings back the main menu and refreshes the player, then destroys this object's
		// parent, which removes the whole screen.
		Destroy(gameObject.transform.parent.gameObject);

	}

	public void setItems(){
	
	}


}
