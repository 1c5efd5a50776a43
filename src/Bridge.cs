using System;
using UnityEngine;

public class Bridge : MonoBehaviour
{
	public Renderer rend;

	void Awake()
	{
		findComponents ();
	}

	// Use this for initialization
	void Start()
	{
	}

	void findComponents()
	{
		rend = gameObject.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// when refreshing we roll the dice to see if we show or not
	/// </summary>
	public bool refresh()
	{
		bool returnValue;
		// Both arguments are ints, so this gives 0 to 9. Only 6 to 9 show the bridge, a 4-in-10
		// chance.
		float randomValue = UnityEngine.Random.Range(0, 10);
		
		if (randomValue > 5)
		{
			show();
			returnValue = true;
		}
		else
		{
			hide();
			returnValue = false;
		}

		// True means the bridge is now shown.
		return returnValue;
	}
}
