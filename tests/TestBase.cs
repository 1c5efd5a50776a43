using System;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using Prime31;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a fresh engine, prefs file and services, with the host's scenes registered.
public abstract class TestBase : IDisposable
{
	static bool registered;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected int allowedErrors;

	protected TestBase()
	{
		Engine.Reset();
		P31Prefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		SetStatic(typeof(IAPManager), "m_StoreController", null);
		SetStatic(typeof(IAPManager), "m_StoreExtensionProvider", null);
		IAPManager.characterProductList = null;
		StandardPurchasingModule.approvePurchases = false;
		SetStatic(typeof(PlayGamesPlatform), "instance", null);
		Social.Active = null;
		SocialManager.connectedToSocial = false;
		SerialFiller.DataFill = new System.Collections.Generic.List<SerialFillerData>();
		SerialFiller.IsFilling = false;
		GameOverManager.newStuffToShow = false;
		Player.splashed = false;
		UiManager.rateCount = 0;
		UnityEngine.Random.InitState(1);
		if (!registered) Scenes.Register();
		registered = true;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(P31Prefs.path);
		Assert.True(Engine.ErrorCount <= allowedErrors, "errors logged:\n" + string.Join("\n", Array.FindAll(Log.Split('\n'), l => l.StartsWith("ERROR") || l.StartsWith("   at"))));
	}

	protected string Log { get { return log.ToString(); } }

	protected static PlayerData Pd { get { return PlayerData._instance; } }

	protected static void SetStatic(Type t, string field, object value)
	{
		t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	protected static object Get(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	protected static GameObject Go(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go, "no active object " + name);
		return go;
	}

	protected static bool Active(string name) { return GameObject.Find(name); }

	protected static string Tx(string name) { return Go(name).GetComponent<Text>().text; }

	/// As the host's `click NAME`: the active button's onClick, when it and its canvas groups are interactable; then a frame.
	protected static void Click(string name)
	{
		Button b = Go(name).GetComponent<Button>();
		Assert.True(b != null && b.interactable, name + " is no interactable button");
		for (Transform t = b.transform; t != null; t = t.parent)
			Assert.True(t.GetComponent<CanvasGroup>() == null || t.GetComponent<CanvasGroup>().interactable, name + " is under a non-interactable group");
		b.onClick.Invoke();
		Engine.Frame();
	}

	/// The home screen at launch, past the splash.
	protected static void Home(float seconds = 6f)
	{
		Engine.LoadScene("home");
		Engine.Run(seconds);
	}

	/// The game scene as the run button loads it, from a home screen past the splash.
	protected static void Game()
	{
		Home();
		Click("RunBtn");
		Engine.Run(0.1f);
		Assert.Equal("game", Engine.ActiveScene);
	}

	/// Starts the run (past a multiplier offer) off the path's own bones and obstacles, so only a test's count.
	protected static void Start(bool invincible = false, float x = 100f)
	{
		if (Active("CombiBonus"))
		{
			Click("CancelBonusBtn");
			Engine.Run(0.8f);
		}
		Click("StartBtn");
		Player._instance.setInvincible(invincible);
		Player._instance.transform.position = new Vector3(x, 0f, Player._instance.transform.position.z);
	}

	/// A box in the dog's path this far ahead of it.
	protected static GameObject Ahead(float z, params Type[] comps)
	{
		GameObject go = new GameObject("Ahead");
		go.transform.position = Player._instance.transform.position + new Vector3(0f, 0f, z);
		go.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	/// Runs frames until the condition holds, at most the given seconds; true when it held.
	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
		return done();
	}

	protected static void Crash()
	{
		Ahead(6f, typeof(Obstacle));
		Assert.True(RunUntil(() => !Player._instance.running, 1f), "no crash");
	}

	/// A crash on a run that earns the full revive offer (tutorial done, not the first run).
	protected static void CrashWithOffer(int coins = 100)
	{
		Home();
		Pd.setTutorialComplete();
		Pd.firstRun = false;
		Pd.coins = coins;
		Click("RunBtn");
		Engine.Run(0.1f);
		Start();
		Engine.Run(0.3f);
		Crash();
	}

	protected static void ToGameOver()
	{
		Start();
		Engine.Run(0.3f);
		Crash();
		Click("SkipBtn");
		Engine.Run(0.6f);
		Assert.True(Active("GameOverOverlay"));
		Engine.Frame();
	}

	protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
