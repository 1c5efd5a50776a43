// The scenes "home" and "game" and their prefabs, and the sky package's demo scene "sky", as the
// editor would hold them: every object the scripts find by name or read from Inspector fields, with
// plain values, and each button bound to the handler the code offers for it. No art: models are
// blank objects.
using System;
using System.Collections.Generic;
using Google2u;
using Tellafen.FarlandSkies.LowPoly;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	static readonly List<DogsRow> dogs = new Dogs ().Rows;
	static readonly List<GachaRow> prizes = new Gacha ().Rows;
	static readonly List<ItemsRow> items = new Items ().Rows;
	static GameObject settingsMaster, gameOverMaster, characterSelectMaster, itemSelectMaster, gachaMaster, crateItem;

	/// <summary>
	/// Registers the scenes, the overlay prefabs and a blank placeholder at every Resources path the
	/// code loads: NPC/pug, each crate prize and each dog's model (named after the dog).
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("home", home);
		Engine.RegisterScene ("game", game);
		Engine.RegisterScene ("sky", sky);
		settingsMaster = Engine.Prefab ("SettingsMaster", settingsOverlay);
		gameOverMaster = Engine.Prefab ("GameOverMaster", gameOverOverlay);
		characterSelectMaster = Engine.Prefab ("CharacterSelectMaster", go => selectOverlay (go, SelectType.CHARACTER));
		itemSelectMaster = Engine.Prefab ("ItemSelectMaster", go => selectOverlay (go, SelectType.ITEM));
		gachaMaster = Engine.Prefab ("GachaMaster", gachaOverlay);
		crateItem = Engine.Prefab ("CrateItem", go => go.AddComponent<MeshRenderer> ());
		Engine.RegisterResource ("NPC/pug", blank ("pug"));
		foreach (GachaRow prize in prizes) {
			Engine.RegisterResource ("gachaPrizes/GachPrize_" + prize._name, blank ("GachPrize_" + prize._name));
		}
		foreach (DogsRow dog in dogs) {
			Engine.RegisterResource (dog._type, blank (dog._type));
		}
	}

	// ---------- helpers

	public static GameObject obj (string name, GameObject parent, params Type[] comps)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform, false);
		}
		foreach (Type t in comps) {
			go.AddComponent (t);
		}
		return go;
	}

	/// <summary>
	/// A UI object: a RectTransform first, then the components.
	/// </summary>
	static GameObject ui (string name, GameObject parent, params Type[] comps)
	{
		GameObject go = obj (name, parent, typeof(RectTransform));
		foreach (Type t in comps) {
			go.AddComponent (t);
		}
		return go;
	}

	static T add<T> (string name, GameObject parent) where T : Component
	{
		return obj (name, parent).AddComponent<T> ();
	}

	static GameObject at (GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static Text text (string name, GameObject parent, string value = "")
	{
		Text t = ui (name, parent).AddComponent<Text> ();
		t.text = value;
		return t;
	}

	/// <summary>
	/// Makes the object a Button whose onClick calls the handler.
	/// </summary>
	static GameObject bind (GameObject go, UnityAction handler)
	{
		go.AddComponent<Button> ().onClick.AddListener (handler);
		return go;
	}

	static GameObject button (string name, GameObject parent, UnityAction handler)
	{
		return bind (ui (name, parent), handler);
	}

	static GameObject blank (string name)
	{
		return Engine.Prefab (name, go => { });
	}

	static AudioClip clip (string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject camera (string name, bool main)
	{
		GameObject go = at (obj (name, null, typeof(Camera)), 0f, 40f, -60f);
		if (main) {
			go.tag = "MainCamera";
		}
		return go;
	}

	static void sounds ()
	{
		SoundManager s = add<SoundManager> ("SoundManager", null);
		s.audio = s.gameObject.AddComponent<AudioSource> ();
		s.squeakSnd = clip ("squeak");
		s.warningSnd = clip ("warning");
		s.explodeSnd = clip ("explode");
		s.woof1 = clip ("woof1");
		s.woof2 = clip ("woof2");
		s.splashSnd = clip ("splash");
		s.pickUpSnd = clip ("pickUp");
	}

	static string title (string name)
	{
		return char.ToUpper (name [0]) + name.Substring (1);
	}

	// ---------- home

	/// <summary>
	/// The persistent objects come first, IAPManager before PlayerData (whose Awake registers the
	/// skus with it); each keeps only its first copy when "home" loads again.
	/// </summary>
	static void home ()
	{
		obj ("IAPManager", null, typeof(IAPManager));
		obj ("Google2uDatabase", null, typeof(Dogs), typeof(Items), typeof(Gacha), typeof(GameOverRates));
		PlayerData data = add<PlayerData> ("PlayerData", null);
		data.multiplierStack = new[] { 2, 3, 5 };
		// The splash is for the launch: HomeUiManager clears the flag on the PlayerData that lives on.
		data.showSplash = true;
		add<AdManager> ("AdManager", null).coinsRewardAmount = 50;
		SocialManager social = add<SocialManager> ("SocialManager", null);
		social.defaultLeaderboardId = social.defaultLeaderboardIdAndroid = "YOUR_LEADERBOARD_ID";
		obj ("BgMusic", null, typeof(BgMusic), typeof(AudioSource)).GetComponent<AudioSource> ().clip = clip ("music");
		sounds ();
		camera ("Main Camera", true);
		add<HomeManager> ("HomeManager", null).cameraSnd = clip ("camera");
		obj ("GlobalUiManager", null, typeof(GlobalUiManager));
		homeUi (add<HomeUiManager> ("HomeUiManager", null));
	}

	/// <summary>
	/// One close-up marker, dog (with its Hat holding one hidden child per hat prize) and page marker per dog
	/// of the sheet, then the close-up UI.
	/// </summary>
	static void homeUi (HomeUiManager h)
	{
		int n = dogs.Count;
		h.closeUpMarkers = new GameObject[n];
		h.homeCharacters = new HomeCharacter[n];
		h.pageMarkers = new GameObject[n];
		GameObject canvas = ui ("HomeCanvas", null, typeof(Canvas));
		GameObject pages = ui ("Pagination", canvas, typeof(CanvasGroup));
		for (int i = 0; i < n; i++) {
			h.closeUpMarkers [i] = at (obj ("CloseUpMarker" + i, null, typeof(MeshRenderer)), i * 50f, 5f, -20f);
			HomeCharacter dog = at (obj (dogs [i]._type, null, typeof(MeshRenderer)), i * 50f, 0f, 0f).AddComponent<HomeCharacter> ();
			dog.charId = i;
			GameObject hat = obj ("Hat", dog.gameObject, typeof(Hat));
			foreach (GachaRow prize in prizes) {
				if (prize._type == "hat") {
					obj (prize._name, hat, typeof(MeshRenderer)).SetActive (false);
				}
			}
			h.homeCharacters [i] = dog;
			h.pageMarkers [i] = ui ("PageMarker" + i, pages, typeof(Image));
		}
		h.splashMarker = at (obj ("SplashMarker", null), 0f, 30f, -100f);
		h.paginationHolder = pages;
		h.pageHolder = pages.GetComponent<CanvasGroup> ();
		button ("LeftArrowBtn", pages, () => h.moveToCloseUp (-1));
		button ("RightArrowBtn", pages, () => h.moveToCloseUp (1));

		GameObject settings = ui ("SettingsHolder", canvas, typeof(CanvasGroup));
		h.settingsHolder = settings.GetComponent<CanvasGroup> ();
		h.settingsBtn = button ("SettingsBtn", settings, h.onSelectSettingsBtn);
		button ("LeaderboardBtn", settings, h.onSelectLeaderboardBtn);
		button ("AchievementsBtn", settings, h.onShowAwards);
		button ("RestoreSavedGameBtn", settings, h.onRestoreSavedGame);
		button ("ClearBtn", settings, h.onClear);
		button ("UnlockAllBtn", settings, h.onUnlockAllCharacters);
		h.SettingsMaster = settingsMaster;
		h.coinHolder = ui ("CoinHolder", canvas, typeof(CanvasGroup));
		h.coinsTx = text ("coinsTx", h.coinHolder);

		h.infoHolder = ui ("InfoHolder", canvas);
		h.nameTx = text ("nameTx", h.infoHolder);
		h.breedTx = text ("breedTx", h.infoHolder);
		h.specialTx = text ("specialTx", h.infoHolder);
		h.turnSpeedTx = text ("turnSpeedTx", h.infoHolder).gameObject;
		h.jumpSpeedTx = text ("jumpSpeedTx", h.infoHolder).gameObject;
		h.levelTextHolder = ui ("LevelTextHolder", canvas);
		h.levelTx = text ("levelTx", h.levelTextHolder);
		h.xpHolder = ui ("XpHolder", h.levelTextHolder);
		h.xpTx = text ("xpTx", h.xpHolder).gameObject;
		h.rankTx = text ("rankTx", h.xpHolder).gameObject;
		h.xpFill = ui ("XpFill", h.xpHolder, typeof(Image));

		GameObject characterUi = ui ("CharacterUi", canvas, typeof(CanvasGroup));
		h.characterUiHolder = characterUi.GetComponent<CanvasGroup> ();
		button ("RunBtn", characterUi, h.OnRunBtn);
		button ("ShareBtn", characterUi, h.onSelectShareBtn);
		h.twitterBtn = button ("TwitterBtn", characterUi, h.onSelectShareTwitter);
		h.shareBtns = new[] { h.twitterBtn };
		h.hatBtn = button ("HatBtn", characterUi, h.onNextHat);
		text ("tx", h.hatBtn);
		// The code offers no handler for the skin button, so it is no Button.
		h.skinBtn = ui ("SkinBtn", characterUi);
		text ("tx", h.skinBtn);
		GameObject buy = button ("BuyBtn", canvas, () => IAPManager._instance.BuyCharacter ());
		h.buyCharacterBtn = buy.AddComponent<CanvasGroup> ();
		text ("tx", buy);

		h.shareTextHolder = ui ("ShareInfo", canvas);
		h.shareScoreTx = text ("shareScoreTx", h.shareTextHolder);
		h.cancelShareBtn = button ("CancelShareBtn", h.shareTextHolder, h.onSelectCancelPhoto);
		h.cancelShareBtn.SetActive (false);
		h.shareWarningHolder = ui ("ShareWarning", canvas);
		text ("shareWarningTx", h.shareWarningHolder, "SHARING IS NOT AVAILABLE");
		h.shareUrl = "https://example.com";
	}

	static void settingsOverlay (GameObject go)
	{
		SettingsManager s = go.AddComponent<SettingsManager> ();
		button ("BackBtn", go, s.onSelectBack);
		s.soundTx = text ("soundTx", button ("SfxBtn", go, s.onSelectSoundBtn));
		s.musicTx = text ("musicTx", button ("MusicBtn", go, s.onSelectMusicBtn));
		button ("ResetTutorialBtn", go, s.onResetTutorial);
		GameObject restore = ui ("RestorePurchasesBtn", go);
		bind (restore, () => s.onSelectRestorePurchaes (restore));
		GameObject cloud = ui ("RestoreCloudBtn", go);
		bind (cloud, () => s.onRestoreRemoteData (cloud));
		button ("SiteBtn", go, () => s.openSite ("https://example.com"));
	}

	// ---------- sky

	/// <summary>
	/// The sky package's demo scene: the skybox, the SceneManager that runs its day and night, and
	/// the pause and cloud rotation buttons.
	/// </summary>
	static void sky ()
	{
		obj ("Skybox", null, typeof(SkyboxController), typeof(SkyboxDayNightCycle));
		obj ("SceneManager", null, typeof(Tellafen.FarlandSkies.LowPoly.SceneManager));
		GameObject canvas = ui ("SkyCanvas", null, typeof(Canvas));
		GameObject pause = ui ("PauseBtn", canvas, typeof(PausetButton));
		bind (pause, pause.GetComponent<PausetButton> ().OnClick);
		GameObject clouds = ui ("CloudsRotationBtn", canvas, typeof(CloudsRotationButton));
		bind (clouds, clouds.GetComponent<CloudsRotationButton> ().ToggleCloudsRotation);
	}

	// ---------- game

	static void game ()
	{
		GameManager manager = add<GameManager> ("GameManager", null);
		UiManager u = add<UiManager> ("UiManager", null);
		GameObject player = obj ("Player", null, typeof(BoxCollider));
		player.GetComponent<BoxCollider> ().size = new Vector3 (4f, 4f, 4f);
		u.player = player.AddComponent<Player> ();
		LevelManager level = add<LevelManager> ("LevelManager", null);
		level.zoneTypes = (ZoneType[])Enum.GetValues (typeof(ZoneType));
		level.minZoneLength = 3;
		segments ();
		CollectibleCharacter npc = at (obj ("CollectibleDog", null, typeof(Animator)), 0f, 0f, 250f).AddComponent<CollectibleCharacter> ();
		npc.animator = npc.GetComponent<Animator> ();
		npc.mat = npc.gameObject.AddComponent<MeshRenderer> ().material;
		sounds ();
		camera ("Main Camera", true).AddComponent<CamManager> ().openingPositionMarker = at (obj ("OpeningPositionMarker", null), 0f, 80f, -120f);
		camera ("OverlayCamera", false);
		gameUi (u, manager);
	}

	/// <summary>
	/// Four segments, each with blocks of every zone (size 100): an entry block with bones and bridges,
	/// then a log block (a jumpable obstacle) and a pond block (water) across the middle of the path;
	/// each block has a moving obstacle that starts far to the left.
	/// </summary>
	static void segments ()
	{
		GameObject holder = obj ("SegmentHolder", null);
		for (int s = 0; s < 4; s++) {
			GameObject segment = obj ("MasterSegment" + s, holder, typeof(MasterSegment));
			foreach (ZoneType zone in Enum.GetValues (typeof(ZoneType))) {
				for (int kind = 0; kind < 3; kind++) {
					block (segment, zone, kind);
				}
			}
		}
	}

	static void block (GameObject segment, ZoneType zone, int kind)
	{
		string[] kinds = { "Entry", "Logs", "Pond" };
		Block b = add<Block> (zone + kinds [kind], segment);
		b.zoneType = zone;
		b.entryPoint = kind == 0;
		b.forceMinPickUp = true;
		b.size = 100f;
		for (int i = 0; i < 3; i++) {
			GameObject bone = at (obj ("Bone" + i, b.gameObject, typeof(MeshRenderer), typeof(BoxCollider)), 0f, 0f, 10f + 15f * i);
			bone.AddComponent<PickUp> ().rotSpeed = new Vector3 (0f, 2f, 0f);
		}
		at (obj ("Bridge0", b.gameObject, typeof(MeshRenderer), typeof(Bridge)), -30f, 0f, 50f);
		at (obj ("Bridge1", b.gameObject, typeof(MeshRenderer), typeof(Bridge)), 30f, 0f, 50f);
		// Every block has a mover far to the left, so the blocks shown when the run starts get "start".
		GameObject mover = at (obj ("MovingObstacle", b.gameObject, typeof(MeshRenderer), typeof(BoxCollider), typeof(MovingObstacle)), -250f, 0f, 90f);
		mover.AddComponent<Obstacle> ().soundOnCollider = "explode";
		mover.GetComponent<MovingObstacle> ().speed = 20f;
		if (kind == 0) {
			return;
		}
		GameObject hit = at (obj (kind == 1 ? "Log" : "Water", b.gameObject, typeof(MeshRenderer), typeof(BoxCollider)), 0f, 0f, 70f);
		hit.GetComponent<BoxCollider> ().size = new Vector3 (60f, 4f, 4f);
		Obstacle o = hit.AddComponent<Obstacle> ();
		o.jumpable = kind == 1;
		o.isWater = kind == 2;
		o.soundOnCollider = kind == 1 ? "squeak" : "splash";
	}

	static void gameUi (UiManager u, GameManager manager)
	{
		GameObject canvas = ui ("GameCanvas", null, typeof(Canvas));
		button ("BgTapBtn", canvas, u.onBgTap);
		u.coinsTx = text ("coinsTx", canvas);
		u.distanceTx = text ("distanceTx", canvas);
		u.levelInfoHolder = ui ("LevelInfo", canvas);
		text ("levelNameTx", u.levelInfoHolder);
		text ("characterNameTx", u.levelInfoHolder);
		u.startBtn = button ("StartBtn", canvas, () => {
			manager.startGame ();
			u.hideMainMenu ();
		});
		u.mainMenuUI = new[] { u.startBtn, u.levelInfoHolder, button ("CharactersBtn", canvas, u.addCharacterSelect), button ("ItemsBtn", canvas, u.addItemSelect) };
		u.stageBtn = ui ("StageBtn", canvas);
		u.mainMenuMoreUI = new[] { u.stageBtn };
		u.GameOverMaster = gameOverMaster;
		u.CharacterSelectMaster = characterSelectMaster;
		u.ItemSelectMaster = itemSelectMaster;
		u.GachaMaster = gachaMaster;

		u.combiBonusHolder = ui ("CombiBonus", canvas);
		u.adMultiplierTx = text ("adMultiplierTx", u.combiBonusHolder);
		u.combiBodyTx = text ("combiBodyTx", u.combiBonusHolder);
		button ("WatchAdBtn", u.combiBonusHolder, u.onSelectViewCombiAd);
		button ("CancelBonusBtn", u.combiBonusHolder, u.onCancelCombiBonus);
		u.multiHolder = ui ("MultiHolder", canvas);
		text ("innerTx", u.multiHolder);

		// The special button shows with the controls once the run starts.
		u.specialHolder = ui ("SpecialHolder", canvas);
		button ("SpecialBtn", u.specialHolder, u.clearSpecialChargeFill);
		u.specialFill = ui ("SpecialFill", u.specialHolder, typeof(Image)).GetComponent<Image> ();
		u.specialFill.fillAmount = 0f;
		u.specialFlash = ui ("SpecialFlash", u.specialHolder, typeof(Image)).GetComponent<Image> ();
		u.specialFlash.color = new Color (1f, 1f, 1f, 0f);
		u.controlsUi = new[] { u.specialHolder };
		u.specialHolder.SetActive (false);

		u.ratesHolder = at (ui ("RatesHolder", canvas), -300f, -60f, 0f);
		text ("msg", u.ratesHolder);
		u.gameOverRates = ui ("GameOverRates", canvas);
		u.gameOverRatesDog = at (ui ("GameOverRatesDog", u.gameOverRates), -400f, 0f, 0f);
		u.dogFace = ui ("DogFace", u.gameOverRatesDog);
		u.brontFace = ui ("BrontFace", u.gameOverRatesDog);
		u.gameOverRatesTx = at (text ("gameOverRatesTx", u.gameOverRates).gameObject, 550f, 0f, 0f);
		u.hint = text ("hintTx", canvas).gameObject;
		u.bigVig = ui ("BigVig", canvas);
		u.curtain = at (obj ("Curtain", null, typeof(MeshRenderer), typeof(Curtain)), 0f, 10f, 0f);

		// resurectUI[0] is the full offer, resurectUI[1] the countdown with the skip.
		GameObject offer = ui ("ReviveOffer", canvas);
		revive (offer, "ReviveBonesBtn", ResurectType.COINS);
		revive (offer, "ReviveAdBtn", ResurectType.AD_WATCH);
		GameObject plain = ui ("ReviveCountdown", canvas);
		u.resurectCountdown = text ("countdownTx", plain).gameObject;
		button ("SkipBtn", plain, u.skipResurect);
		u.resurectUI = new[] { offer, plain };
		u.resurectReadyHolder = ui ("ReadyHolder", canvas);
		text ("tx", u.resurectReadyHolder);
		u.resurectPrompt = text ("resurectPromptTx", canvas, "TAP TO RUN ON").gameObject;

		TutorialManager tutorial = add<TutorialManager> ("TutorialManager", null);
		tutorial.tutorial = ui ("Tutorial", canvas);
		text ("tutorialTx", tutorial.tutorial, "HOLD LEFT OR RIGHT TO STEER, TAP THE SPECIAL TO JUMP");
	}

	static void revive (GameObject parent, string name, ResurectType type)
	{
		ResurectButton r = ui (name, parent).AddComponent<ResurectButton> ();
		r.resurectType = type;
		// Hidden until the bones button shows its cost or its warning.
		r.cost = text ("cost", r.gameObject).gameObject;
		r.costMsg = text ("costMsg", r.gameObject).gameObject;
		r.warning = text ("warning", r.gameObject, "NOT ENOUGH BONES").gameObject;
		r.cost.SetActive (false);
		r.costMsg.SetActive (false);
		r.warning.SetActive (false);
		bind (r.gameObject, type == ResurectType.COINS ? (UnityAction)r.resurectForCoins : r.resurectForAd);
	}

	static void gameOverOverlay (GameObject go)
	{
		GameOverManager g = go.AddComponent<GameOverManager> ();
		g.distanceTx = text ("runDistanceTx", go);
		g.bestTx = text ("bestTx", go);
		g.levelUpHolder = text ("levelUpTx", go, "LEVEL UP!").gameObject;
		g.colorUnlockHolder = text ("colorUnlockTx", go, "NEW COLOUR UNLOCKED!").gameObject;
		g.newStuffHolder = text ("newStuffTx", go, "NEW STUFF TO SEE!").gameObject;
		button ("ReplayBtn", go, g.onReplay);
		button ("HomeBtn", go, g.onHome);
		button ("OpenCrateBtn", go, g.onOpenCrate);
	}

	/// <summary>
	/// The manager sits on a child of the overlay's root, since exit destroys its parent; its canvas
	/// child holds the carousel, dragged by touch, of one button per dog (or item) of the sheet, 500 apart.
	/// </summary>
	static void selectOverlay (GameObject root, SelectType type)
	{
		bool characters = type == SelectType.CHARACTER;
		GameObject holder = obj (characters ? "CharacterSelectManager" : "ItemSelectManager", root);
		GameObject canvas = ui (characters ? "CharacterSelect" : "ItemSelect", holder, typeof(Canvas));
		CarouselManager c = ui ("Carousel", canvas, typeof(CarouselDrag)).AddComponent<CarouselManager> ();
		c.selectType = type;
		c.panel = (RectTransform)ui ("Panel", c.gameObject).transform;
		c.center = (RectTransform)ui ("Center", c.gameObject).transform;
		c.nameTx = text ("nameTx", c.gameObject);
		c.statusTx = text ("statusTx", c.gameObject);
		c.unlockBtn = ui ("UnlockBtn", canvas);
		text ("tx", c.unlockBtn, "UNLOCK");
		List<string> names = new List<string> ();
		if (characters) {
			dogs.ForEach (d => names.Add (d._type));
		} else {
			items.ForEach (i => names.Add (i._name));
		}
		c.buttonStack = new Button[names.Count];
		for (int i = 0; i < names.Count; i++) {
			ItemSelectButton b = at (ui (title (names [i]) + "Btn", c.panel.gameObject, typeof(Click)), i * 500f, 0f, 0f).AddComponent<ItemSelectButton> ();
			b.itemId = i;
			b.itemType = characters ? ItemType.CHARACTER : ItemType.SPECIAL;
			b.itemObject = obj ("model", b.gameObject, typeof(MeshRenderer));
			// Only the first dog is owned at the start.
			b.available = characters && i == 0;
			c.buttonStack [i] = bind (b.gameObject, b.onSelect).GetComponent<Button> ();
		}
		UnityAction exit;
		if (characters) {
			CharacterSelectManager m = holder.AddComponent<CharacterSelectManager> ();
			m.carousel = c.gameObject;
			exit = m.exit;
		} else {
			ItemSelectManager m = holder.AddComponent<ItemSelectManager> ();
			m.carousel = c.gameObject;
			m.selectType = type;
			exit = m.exit;
		}
		button ("ExitBtn", canvas, exit);
	}

	/// <summary>
	/// The manager sits on a child of the overlay's root, since exit destroys its parent. The crate is
	/// the button: one click presses and releases it.
	/// </summary>
	static void gachaOverlay (GameObject root)
	{
		GameObject go = obj ("Gacha", root);
		GachaManager g = go.AddComponent<GachaManager> ();
		ui ("GachaCanvas", go, typeof(Canvas));
		ui ("Flash", go, typeof(Image)).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
		ui ("PrizeHolder", go);
		text ("GachaInstructions", go, "TAP THE CRATE TO OPEN IT");
		g.gachaHolder = button ("CrateBtn", go, () => {
			g.onPressGacha ();
			g.onReleaseGacha ();
		});
		g.gachaItems = new[] { crateItem };
		g.warning = text ("warningTx", go, "NOT ENOUGH BONES").gameObject;
		g.useNowBtn = ui ("UseNowBtn", go);
		g.prizeName = text ("prizeNameTx", go).gameObject;
		g.costHolder = text ("costTx", go).gameObject;
		g.particles = obj ("Particles", go, typeof(ParticleSystem));
		g.continueBtn = button ("ContinueBtn", go, g.exit);
		g.backBtn = button ("BackBtn", go, g.exit);
	}

	/// <summary>
	/// The carousel's ScrollRect and EventTrigger: a finger drags the panel across, and the drag's
	/// begin and end go to startDrag and stopDrag.
	/// </summary>
	class CarouselDrag : MonoBehaviour
	{
		void Update ()
		{
			CarouselManager carousel = GetComponent<CarouselManager> ();
			foreach (Touch t in Input.touches) {
				if (t.phase == TouchPhase.Began) {
					carousel.startDrag ();
				} else if (t.phase == TouchPhase.Moved) {
					carousel.panel.anchoredPosition += new Vector2 (t.deltaPosition.x, 0f);
				} else if (t.phase == TouchPhase.Ended) {
					carousel.stopDrag ();
				}
			}
		}
	}
}
