using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Snaps a scrolling panel of buttons so the button nearest the center is in the middle, and
/// highlights it.
/// </summary>
public class CarouselManager : MonoBehaviour {
	/// <summary>
	/// Starts at -1 so the first Update always counts as a change and highlights a button.
	/// </summary>
	int oldMinBtnNum = -1;
	
	PlayerData playerData;
	
	public RectTransform panel; //Reference to the game object that contains the scrolling items

	public Button[] buttonStack; //Array that will contain all ItemSelectButtons inside the carousel
	public RectTransform center; //UI element :Reference to the center of the screen
	
	
	float[] distance; //Array that will hold the distance from center values;
	
	bool dragging=false;//Used to determind if the screen is being dragged right now or not
	
	int buttonDistance; //Distance in x between two neighbouring buttons
	
	int minBtnNum; //Index of the button closest to the center
	
	Button selectedButton; //UI plane: Button Currently selected by the carousel
	
	public Text nameTx; //Display name of the button
	public Text statusTx;
	
	public SelectType selectType;
	
	public GameObject unlockBtn;
	
	void Awake(){
		findComponents();
	}
	void findComponents(){}
	//Executes on startup. Used to center the carousel
	void setComponents(){
		
		float xPos = 0.0f;
		
		Vector2 tempVector = new Vector2(xPos, panel.anchoredPosition.y);
		panel.anchoredPosition = tempVector;
	}
	
	// Use this for startup
	void Start () {
	
		int buttonStackSize = buttonStack.Length; //Get how long the array is
				
		//Create a new empty array with the same size
		distance = new float[buttonStackSize];
		 
		//Distance Var = ist distance in x axis between ist item and second item
		float distanceCalc = buttonStack[1].GetComponent<RectTransform>().anchoredPosition.x - buttonStack[0].GetComponent<RectTransform>().anchoredPosition.x;
		
		//Convert the float buttonDistance to int
		buttonDistance = (int)distanceCalc;
		
		setComponents();
	}
	
	void Update () 
	{

		//For every button in the carousel array
		for (int i = 0; i < buttonStack.Length; i++)
		{
			//Store current button in a var
			Button thisButton = buttonStack[i];
			
			//Calculate and store the distance of the current button from the center of the scren
			//Absolute value is taken to it to remove 0 and negative values
			distance[i] = Mathf.Abs(center.transform.position.x - thisButton.transform.position.x);
		}
	
		// On ties, the later loop keeps the highest index.
		float minDistance = Mathf.Min(distance);
		
		for (int i = 0; i < buttonStack.Length; i++)
		{
			
			//when a distance in the array is equal to the lowest or closest value
			if (minDistance == distance[i])
			{
				//Store the index of the closest button
				minBtnNum = i;
			}
		}
		
		//if no screen dragging and no text animations
		if (!dragging)
		{
			//Mathf.Lerp function that moves the carousel
			//works out where to move it to
			LerpToButton(minBtnNum * -buttonDistance);
			setName();
		}
		else{
			//cleanup
			clearName();
			hideUnlockBtn();
		}
		
		updateHighlight();
		
		// Must run after updateHighlight, which compares against the previous frame's index.
		oldMinBtnNum = minBtnNum;
		
	}
	
	/// <summary>
	/// The highlight is only sent when the nearest button changes, so buttons are not rescaled
	/// every frame.
	/// </summary>
	void updateHighlight(){
		if(minBtnNum!=oldMinBtnNum){
			//if another button has been highlighted reset it to normal
					
			if(selectedButton!=null){
				selectedButton.gameObject.SendMessage("reset");
			}
			
			//set our new button to highlighted
			selectedButton = buttonStack[minBtnNum];
			
			selectedButton.gameObject.SendMessage("highlight");			
		}
	}
	
	//Gets the name of the button in the carousel that is currently closest to the center
	//and displays it or the status of it
	void setName(){
		
		// Null until the first updateHighlight has picked a button.
		if(selectedButton){
			ItemSelectButton selectedItemSelectButton = selectedButton.GetComponent<ItemSelectButton>();
		
			int id=selectedItemSelectButton.itemId;
		
		
		
			bool selected=false;

			if(selectedItemSelectButton.itemType==ItemType.NONE){
			}else if(selectedItemSelectButton.itemType==ItemType.HAT){
			}
		

			// Nothing above sets selected to true, so the status text is always cleared here.
			if(selected){
				statusTx.text="Selected";
			}else{
				statusTx.text=string.Empty;
			}
		
			if(selectedItemSelectButton.available){
				hideUnlockBtn();
			}else{
				showUnlockBtn();
			}
		}
	}
	void clearName(){
		nameTx.text=string.Empty;
		statusTx.text=string.Empty;
	}
	
	/// <summary>
	/// The factor goes above 1 when a frame takes longer than 0.1 seconds, which makes Lerp clamp
	/// and snap to the target.
	/// </summary>
	void LerpToButton (int position){
		float newX = Mathf.Lerp(panel.anchoredPosition.x,position,Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2(newX,panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;
	}
	
	//When the dragging starts
	public void startDrag(){
		dragging = true;
	}
	//When the dragging is stopped
	public void stopDrag(){
		dragging = false;
	}
	
	void hideUnlockBtn(){
		unlockBtn.SetActive(false);
	}
	void showUnlockBtn(){
		unlockBtn.SetActive(true);
	}
	void setUnlockBtn(float cost){
		string currency="$";
		string costString = cost.ToString();
		
		unlockBtn.transform.FindChild("tx").gameObject.GetComponent<Text>().text="Buy now for "+ currency + costString;
	}
}
