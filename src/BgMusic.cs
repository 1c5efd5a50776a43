using UnityEngine;

/// <summary>
/// Keeps one music object across scene loads by destroying every later copy in Awake.
/// </summary>
public class BgMusic : MonoBehaviour {
	private static BgMusic _instance;
	// Use this for initialization
	void Awake () {
		setInstance();
	}
	void Start () {
	}
	
	
	
	void setInstance(){
		if(_instance==null){
			_instance=this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
