using UnityEngine;

public class Utils : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Deactivates every object; a null entry throws.
    /// </summary>
    public static void hideGameObjects(GameObject[] stack)
    {
        for (int i = 0; i < stack.Length; ++i)
        {
            stack[i].SetActive(false);
        }
    }

    public static void showGameObjects(GameObject[] stack)
    {
        for (int i = 0; i < stack.Length; ++i)
        {
            stack[i].SetActive(true);
        }
    }
}
