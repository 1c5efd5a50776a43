using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One slot of the level that LevelManager places and recycles. It holds child Blocks of every
/// zone, entry blocks and others, and shows one of them at a time.
/// </summary>
public class MasterSegment : MonoBehaviour
{
	public Block activeBlock;

	Block[] blockStack;
	ZoneType currentZoneType;

	void Awake ()
	{
		findComponents ();
	}

	void findComponents ()
	{
		// Hidden blocks are inactive, so inactive children are included.
		blockStack = GetComponentsInChildren<Block> (true);
	}

	/// <summary>
	/// Shows an entry block of the zone while startBlock is set, else a random other block of it.
	/// </summary>
	public void showNewSegment (ZoneType zone, bool startBlock)
	{
		currentZoneType = zone;
		showBlock (chooseBlock (zone, startBlock));
	}

	public void refresh ()
	{
		activeBlock.refresh ();
	}

	public void setToEntryPoint ()
	{
		showBlock (chooseBlock (currentZoneType, true));
		activeBlock.refresh ();
	}

	/// <summary>
	/// Falls back to any block of the zone when none of the kind is held.
	/// </summary>
	Block chooseBlock (ZoneType zone, bool entry)
	{
		List<Block> choices = new List<Block> ();
		for (int i = 0; i < blockStack.Length; i++) {
			if (blockStack [i].zoneType == zone && blockStack [i].entryPoint == entry) {
				choices.Add (blockStack [i]);
			}
		}
		if (choices.Count == 0) {
			for (int i = 0; i < blockStack.Length; i++) {
				if (blockStack [i].zoneType == zone) {
					choices.Add (blockStack [i]);
				}
			}
		}
		return choices [Random.Range (0, choices.Count)];
	}

	void showBlock (Block blockToShow)
	{
		for (int i = 0; i < blockStack.Length; i++) {
			if (blockStack [i] != blockToShow) {
				blockStack [i].hide ();
			}
		}
		blockToShow.show ();
		activeBlock = blockToShow;
	}
}
