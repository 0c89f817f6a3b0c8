// The start. Unity can't run here, so this program plays the Unity player's part with the game's
// own classes: it registers the Resources the code loads and the scenes (built in code: no scene
// files, no art), loads "Menu", presses level 1, plays the level until the Ending has saved, goes
// back to the Menu and prints what the game shows. The save lives in a folder it names, so a second
// run starts from the first run's save.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		Debug.verbose = false;
		UnityEngine.Random.InitState(1);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example-save");
		Console.WriteLine("save folder: " + Application.persistentDataPath);

		Host.AddResource("GameManager", GameManagerPrefab());
		Host.AddResource("Canvas_end", EndCanvasPrefab());
		Host.AddScene("Menu", BuildMenu);
		Host.AddScene("Level", BuildLevel);

		Host.LoadScene("Menu");
		Host.Seconds(1);
		Console.WriteLine("Menu: money " + GameManager.me.money + ", level 1 score '" + Button(1).txt_score.text + "'");

		Button(1).GetComponent<bouton>().OnPointerDown(new PointerEventData(null));
		Host.Seconds(2);
		Console.WriteLine("Level " + GameManager.me.inlevel + " loaded: " + Application.loadedLevelName);

		// The bot falls off the map; the level's timer ends the game.
		foreach (var bot in GameObject.FindGameObjectsWithTag("Player"))
			if (bot.GetComponent<Basic_anim>().bot) bot.transform.position = new Vector3(0, -200, 0);
		Host.Seconds(9);
		var ending = UnityEngine.Object.FindObjectOfType<Ending>();
		Console.WriteLine("End screen: '" + ending.fin_score.text + "', score " + easy.me.score);

		ending.change_scene();
		Host.Seconds(1);
		var one = Button(1);
		Console.WriteLine("Menu: money " + GameManager.me.money + ", level 1 score " + one.txt_score.text
			+ ", stars " + one.group.count + ", level 2 " + (Button(2).cadena.activeSelf ? "locked" : "unlocked"));
	}

	static Menu_info Button(int n) { return GameObject.Find(n.ToString()).GetComponent<Menu_info>(); }

	static GameObject GameManagerPrefab()
	{
		var p = Host.Prefab("GameManager");
		p.AddComponent<ES2Init>();
		var gm = p.AddComponent<GameManager>();
		gm.lvl = new List<int>(new int[41]);
		gm.lvl_star = new List<int>(new int[41]);
		gm.custom_skin = new List<int>();
		gm.item_bag = new List<int>();
		gm.item_stuff = new List<int>();
		gm.car = new List<GameManager.Stuff>();
		gm.weapon = new List<GameManager.Stuff>();
		gm.perso = new List<GameManager.Stuff> { new GameManager.Stuff(1, 1, 1, 0, 1, Fighter("Perso", false), "Perso", true) };
		return p;
	}

	static GameObject Fighter(string name, bool bot)
	{
		var p = Host.Prefab(name, typeof(CharacterController), typeof(Animator), typeof(AudioSource));
		p.tag = "Player";
		var f = p.AddComponent<Basic_anim>();
		f.bot = bot;
		f.Jump_curve = AnimationCurve.Linear(0, 0, 1, 0);
		return p;
	}

	static GameObject EndCanvasPrefab()
	{
		var p = Host.Prefab("Canvas_end", typeof(RectTransform));
		var e = p.AddComponent<Ending>();
		e.fin_score = Host.Child(p, "score", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		return p;
	}

	static void BuildMenu()
	{
		new GameObject("check").AddComponent<CheckGameManager>();
		var b = Host.Prefab("bouton", typeof(RectTransform));
		var button = b.AddComponent<bouton>();
		button.routine = true;
		button.doo = bouton.Do.GolevelNumber;
		var info = b.AddComponent<Menu_info>();
		info.bouto = button;
		info.cadena = Host.Child(b, "cadena", typeof(RectTransform), typeof(Image));
		info.txt_score = Host.Child(b, "score", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		info.txt_level = Host.Child(b, "level", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		info.group = Host.Child(b, "stars", typeof(RectTransform)).AddComponent<GroupUi>();
		info.group.doo = GroupUi.Do.nothing;
		for (int i = 0; i < 3; i++) Host.Child(info.group.gameObject, "star", typeof(RectTransform), typeof(Image));

		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.create_menu = true;
		menu.Level = "Level";
		menu.obj_bouton = b;
		menu.Map = new GameObject("Map", typeof(RectTransform));
		menu.txt_loading = new GameObject("loading", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
	}

	static void BuildLevel()
	{
		var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 10, -10);
		for (int i = 0; i < 3; i++) new GameObject("spawn" + i) { tag = i < 2 ? "Respawn" : "Finish" }.transform.position = new Vector3(i * 5, 0, 0);
		var game = new GameObject("easy").AddComponent<easy>();
		game.create_player = true;
		game.invoke_finish = 8;
		game.bot_nombre = 1;
		game.bot = new[] { Fighter("Bot", true) };
	}
}
