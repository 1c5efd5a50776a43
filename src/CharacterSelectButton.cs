/*
 * Scales an item button to 1.6 when it is highlighted and back to 1 when it is reset. A press
 * shrinks it to 1, and the release restores the size that its highlighted flag calls for.
 * highlight and reset are public, so they can be called by name, for example through SendMessage.
 */
using UnityEngine;

public class CharacterSelectButton : MonoBehaviour {
	public string characterId;
	
	public GameObject characterObject;
	
	public Material mat;
	
	public bool highlighted;
	
	public bool available;
	
	CharacterSelectManager characterSelectManager;
	
	void Awake(){
		findComponents();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void findComponents(){
		
		// Renderer.material returns this renderer's own material instance, so colour changes made
		// through mat don't reach other objects that share the material.
		mat = characterObject.GetComponent<Renderer>().material;
		
		characterSelectManager = GameObject.Find("CharacterSelectManager").GetComponent<CharacterSelectManager>();
		
	}
		
	// Update is called once per frame
	void Update () {
	
	}
	public void onSelect(){
		
	}
	
	public void onPointerDown(){
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	public void onPointerUp(){
		if(highlighted){
			transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		}else{
			reset();
		}
	}
	
	public void reset(){
		highlighted=false;
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	public void highlight(){
		highlighted=true;
		transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
	}
	
}
