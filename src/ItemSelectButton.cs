/*
 * Shows an item button's highlight through its scale. highlight sets 1.6 and reset sets 1.0. A
 * press shrinks the button to 1.0, and release restores 1.6 only if it is still highlighted.
 */
using UnityEngine;
using DG.Tweening;

public class ItemSelectButton : MonoBehaviour {

	public int itemId;
	public ItemType itemType;

	public GameObject itemObject;
	public Material mat;

	public bool highlighted;
	public bool available;

	ItemSelectManager itemSelectManager;
	
	// Use this for initialization
	void Awake () {
		findComponents();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	void findComponents(){
		// Reading Renderer.material gives this object its own material instance, which is cached
		// here.
		mat=itemObject.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onSelect(){
		
	}

	public void onPointerDown(){
		transform.localScale=new Vector3(1.0f,1.0f,1.0f);
		
	}
	public void onPointerUp(){
		if(highlighted){
			transform.localScale=new Vector3(1.6f,1.6f,1.6f);
		}else{
			reset();
		}
	}

	public void reset(){
		highlighted=false;
		transform.localScale=new Vector3(1.0f,1.0f,1.0f);
	}
	public void highlight(){
		highlighted=true;
		transform.localScale=new Vector3(1.6f,1.6f,1.6f);
	}
}
