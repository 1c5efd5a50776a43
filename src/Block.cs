/*
 * Manages a block's child pick-ups and bridges. Awake caches them, Start moves the block to its
 * parent's origin, and refresh re-rolls every bridge's visibility and refreshes each pick-up.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
	public ZoneType zoneType;
	public bool entryPoint;
	public bool forceMinPickUp;
	PickUp[] pickUpStack;
	Bridge[] bridgeStack;
	public int score;
	public float size = 50f;

	void Awake()
	{
		findComponents();
	}

	// Use this for initialization
	void Start()
	{
		setComponents();
	}

	void findComponents()
	{
		pickUpStack = GetComponentsInChildren<PickUp>();
		bridgeStack = GetComponentsInChildren<Bridge>();
	}

	void setComponents()
	{
		resetPos();
	}

	void resetPos()
	{
		Vector3 pos = new Vector3(0, 0, 0);
		transform.localPosition = pos;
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

	public void refresh()
	{
		refreshAllPickUps();
		refreshAllBridges();
	}

	void refreshAllPickUps()
	{
		// Re-queried on each refresh instead of reusing the Awake cache, so the current children
		// are the ones refreshed.
		pickUpStack = GetComponentsInChildren<PickUp>();
		for (int i = 0; i < pickUpStack.Length; i++)
		{
			PickUp eachPickUp = pickUpStack[i];
			eachPickUp.refresh();
		}
	}

	void refreshAllBridges()
	{
		// Stays true only when every bridge's refresh returned false and hid itself, or when there
		// are no bridges.
		bool atLeastOneBridgeSuccess = true;
		for (int i = 0; i < bridgeStack.Length; i++)
		{
			Bridge eachBridge = bridgeStack[i];
			bool returnValue = eachBridge.refresh();
			if (returnValue)
				atLeastOneBridgeSuccess = false;
		}

		// When forceMinPickUp is set and every bridge hid, one random bridge is shown so at least
		// one stays visible.
		if (forceMinPickUp && atLeastOneBridgeSuccess)
		{
			// choose a random bridge
			int randomInt  = UnityEngine.Random.Range(0, bridgeStack.Length);
			Bridge randomBridge = bridgeStack[randomInt];
			randomBridge.show();
		}
	}
}
