using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new world: no objects, no scenes, time 0, a seeded Random and its own
// save folder.
public abstract class World : IDisposable
{
	protected World()
	{
		Host.Reset();
		Debug.verbose = false;
		UnityEngine.Random.InitState(7);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		// The plug-ins' statics outlive a world, as they outlive a scene.
		AndroidAdMobController.calls.Clear();
		AndroidInAppPurchaseManager.ActionProductPurchased = AndroidInAppPurchaseManager.ActionProductConsumed =
			AndroidInAppPurchaseManager.ActionBillingSetupFinished = AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = delegate { };
	}

	public void Dispose() { Host.Reset(); }

	// What was printed while act ran (logged exceptions always are).
	protected static string Printed(Action act)
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	// A scene object with components, built as a scene holds it (fields set before Awake by Host.Build).
	protected static T Make<T>(string name = null, GameObject parent = null) where T : Component
	{
		var go = parent == null ? new GameObject(name ?? typeof(T).Name) : Host.Child(parent, name ?? typeof(T).Name);
		return go.AddComponent<T>();
	}
}

public static class Scenes
{
	// The GameManager prefab as the Resources folder holds it: ES2Init and GameManager, levels 0..40 (index = level number).
	public static GameObject GameManagerPrefab()
	{
		var p = Host.Prefab("GameManager");
		p.AddComponent<ES2Init>();
		p.AddComponent<AudioSource>();
		var gm = p.AddComponent<GameManager>();
		gm.lvl = new System.Collections.Generic.List<int>(new int[41]);
		gm.lvl_star = new System.Collections.Generic.List<int>(new int[41]);
		gm.custom_skin = new System.Collections.Generic.List<int>();
		gm.item_bag = new System.Collections.Generic.List<int>();
		gm.item_stuff = new System.Collections.Generic.List<int>();
		gm.car = new System.Collections.Generic.List<GameManager.Stuff> { new GameManager.Stuff(), new GameManager.Stuff() };
		gm.perso = new System.Collections.Generic.List<GameManager.Stuff> { new GameManager.Stuff(), new GameManager.Stuff() };
		gm.weapon = new System.Collections.Generic.List<GameManager.Stuff> { new GameManager.Stuff(), new GameManager.Stuff() };
		gm.car[0].igot = gm.perso[0].igot = gm.weapon[0].igot = true;
		return p;
	}

	// Registers the prefab and boots it the way the first scene does (CheckGameManager).
	public static GameManager Boot(GameObject prefab = null)
	{
		Host.AddResource("GameManager", prefab ?? GameManagerPrefab());
		Host.Build(() => new GameObject("check").AddComponent<CheckGameManager>());
		Host.Frame();
		return GameManager.me;
	}
}
