/*
 * Keeps an endless track going by recycling a fixed set of MasterSegment objects found in the
 * scene. At startup it places them end to end, and every frame it moves any segment more than 300
 * units behind the player along z to just past the furthest one. Each placement counts down the
 * current zone's minimum length, may then switch to a random zone type, and passes the zone and an
 * entry flag to the segment. startBlock forces entry placements from Start until allowObstacles
 * clears it.
 */
using UnityEngine;
using DG.Tweening;

public class LevelManager : MonoBehaviour {

	public static LevelManager _instance;

	public ZoneType[] zoneTypes;
	public int minZoneLength;

	public ZoneType currentZoneType;

	// 'segmentStack' will be an array of MasterSegments
	MasterSegment[] segmentStack;

	// current available segment
	int currentSegmentId = 0;

	Player player;

	int currentMinZoneLength;

	public bool startBlock;


	public GameObject MasterSegmentToUse;


	/// <summary>
	/// Awake gathers the segments and the player so that Start can place segments and Update can
	/// track the player.
	/// </summary>
	void Awake() {
		setInstance ();
		createComponents ();
		findComponents ();
	}

	void setInstance() {
		_instance = this;
	}

	void Start () {
		setComponents ();
	}

	void Update () {
		checkSegments ();
	}

	void createComponents() {
		Transform segmentHolder = GameObject.Find ("SegmentHolder").transform;
	}

	void findComponents() {
		findSegments ();
		findPlayer ();
	}

	void setComponents() {
		// The zone is chosen first because it also resets the minimum length counter that
		// placements count down.
		chooseNewZoneType ();
		startBlock = true;
		positionAllSegments ();
	}

	void addNpc() {
		int npcCount = 10;
		for (int i = 0; i < npcCount; i++) {
			GameObject npc = Instantiate(Resources.Load("NPC/pug") as GameObject);
			Vector3 spawnPos = new Vector3();
			spawnPos.x = Random.Range(0, 60);
			spawnPos.z = Player._instance.transform.position.z+Random.Range(500, 1500);
			spawnPos.y = 0f;
			npc.transform.position = spawnPos;
		}
	}

	void chooseNewZoneType() {
		currentZoneType = getRandomZoneType ();
		currentMinZoneLength = minZoneLength;
	}

	public ZoneType getRandomZoneType() {
		// The int overload excludes the upper bound, so every entry is equally likely; an empty
		// zoneTypes array makes the indexing throw.
		int arrayInt = Random.Range (0, zoneTypes.Length);
		return zoneTypes [arrayInt];
	}

	void findPlayer() {
		player = GameObject.Find ("Player").GetComponent<Player> ();
	}

	void findSegments() {
		segmentStack = GameObject.FindObjectsOfType<MasterSegment> ();
	}

	void positionAllSegments() {
		currentSegmentId = 0;
		for (int i = 0; i < segmentStack.Length; i++) {
			MasterSegment segment = segmentStack [i];
			placeNewSegment (segment);
		}
	}

	void checkSegments() {
		float playerPos = player.transform.position.z;
		// Example: with the player at z 1000, any segment below z 700 is moved to the front.
		float triggerPos = playerPos - 300f;

		for (int i = 0; i < segmentStack.Length; i++) {
			MasterSegment segment = segmentStack [i];
			float segmentPos = segment.transform.position.z;

			if (segmentPos < triggerPos) {
				placeNewSegment (segment);
			}
		}
	}

	float getNextSegmentPosition() {

		MasterSegment mostAdvancedSegment = segmentStack [0];
		// The search includes the segment being placed, which has not moved yet, so the new
		// position is always past every current segment.
		float mostAdvancedSegmentPosition = -1f;

		for (int i = 0; i < segmentStack.Length; i++) {
			MasterSegment thisSegment = segmentStack [i];

			if (thisSegment.transform.position.z > mostAdvancedSegmentPosition) {
				mostAdvancedSegmentPosition = thisSegment.transform.position.z;
				mostAdvancedSegment = thisSegment;
			}

		}

		float nextPosition = mostAdvancedSegmentPosition + mostAdvancedSegment.activeBlock.size;
		return nextPosition;
	}

	void placeNewSegment(MasterSegment segmentToPlace) {

		currentMinZoneLength--;
		// While startBlock is true, every placement gets an entry block.
		bool entry = startBlock;
		if (currentMinZoneLength <= 0) {
			// Once the counter reaches zero, each placement has a 1 in 10 chance (only 0 of 0 to
			// 9) of rolling a new zone.
			int i = UnityEngine.Random.Range (0, 10);
			if (i < 1) {
				ZoneType previousZoneType = currentZoneType;
				chooseNewZoneType ();
				// The random pick can return the same zone, so only a real change shows an entry
				// block, for this one placement.
				if (currentZoneType != previousZoneType) {
					entry = true;
				}
			}
		}

		segmentToPlace.showNewSegment (currentZoneType, entry);			

		// calculate furthest segment
		float nextFreeSegment = getNextSegmentPosition ();

		Vector3 newPos = new Vector3 ();
		newPos = segmentToPlace.transform.position;
		newPos.x = 0f;
		newPos.y = 0f;
		newPos.z = nextFreeSegment;
		// x and y are zeroed, so only z carries over from the segment's layout.
		segmentToPlace.transform.localPosition = newPos;

		currentSegmentId++;

		segmentToPlace.refresh ();

	}

	public void stopObstacles() {
		Transform segmentHolder = GameObject.Find ("SegmentHolder").transform;
		// DontRequireReceiver lets children without a matching method ignore the broadcast.
		segmentHolder.BroadcastMessage ("stop", SendMessageOptions.DontRequireReceiver);
	}

	public void startObstacles() {
		Transform segmentHolder = GameObject.Find ("SegmentHolder").transform;
		segmentHolder.BroadcastMessage ("start", SendMessageOptions.DontRequireReceiver);
	}

	public void clearPath() {
		for (int i = 0; i < segmentStack.Length; i++) {
			MasterSegment segment = segmentStack [i];
			segment.setToEntryPoint ();
		}
	}

	public void allowObstaclesWithDelay(float delay) {
		// After delay seconds, startBlock is cleared and placements stop forcing entry blocks.
		DOVirtual.DelayedCall (delay, allowObstacles);
	}

	void allowObstacles() {
		startBlock = false;
	}

}
