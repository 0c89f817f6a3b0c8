/*
 * Tests the level menu and the shop pages by building their scenes in code through Host, then
 * driving them with presses and frame or time steps. Ui.Press calls pointer handlers the way the
 * EventSystem would. Boot registers the menu, level and shop scenes and loads the menu, while
 * ThreeOfEach and Shop prepare a GameManager with three items per list and build one shop page.
 * The tests keep one order: set GameManager values, build or load a scene, advance a frame so
 * Awake and Start run, then press and step time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// What the EventSystem does for a press: OnPointerDown of the object's active, enabled handlers.
public static class Ui
{
	public static void Press(string name)
	{
		// GameObject.Find only sees active objects, and handlers are called directly with no
		// raycast, so a covered button still receives the press.
		foreach (var h in GameObject.Find(name).GetComponents<IPointerDownHandler>())
			if (((Behaviour)h).isActiveAndEnabled) h.OnPointerDown(new PointerEventData(null));
	}
	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		// The RectTransform is added before T so UI components such as Text or Image sit on a UI
		// transform.
		return Host.Child(parent, name, typeof(RectTransform), typeof(T)).GetComponent<T>();
	}
	public static bouton Button(string name, bouton.Do doo, string info = "", int type = 0)
	{
		// The button has no parent; built during a scene builder it belongs to that scene, and
		// Press finds it by name.
		var b = new GameObject(name, typeof(RectTransform)).AddComponent<bouton>();
		b.doo = doo; b.info = info; b.type = type;
		return b;
	}
}

public class MenuTests : World
{
	// The menu scene: Menu with create_menu and its level button prefab (Menu_info, bouton with routine,
	// three star icons in a GroupUi, a lock, texts), and plain buttons.
	static void MenuScene()
	{
		// Template that Menu clones once per level; the grid test expects 40 clones named "1" to
		// "40".
		var bt = Host.Prefab("bouton", typeof(RectTransform));
		var info = bt.AddComponent<Menu_info>();
		info.bouto = bt.AddComponent<bouton>();
		info.bouto.routine = true;
		info.bouto.doo = bouton.Do.GolevelNumber;
		info.cadena = Host.Child(bt, "cadena");
		info.txt_score = Ui.Add<Text>(bt, "score");
		info.txt_level = Ui.Add<Text>(bt, "level");
		info.group = Ui.Add<GroupUi>(bt, "stars");
		info.group.gameObject.AddComponent<Image>();   // the star row's own background
		info.group.doo = GroupUi.Do.score;
		// Three star images; with lvl_star[1] = 2 the grid test expects alphas 1, 1, 0.
		for (int i = 0; i < 3; i++) Ui.Add<Image>(info.group.gameObject, "star");
		var m = new GameObject("Menu").AddComponent<Menu>();
		m.create_menu = true;
		m.obj_bouton = bt;
		m.Map = new GameObject("Map", typeof(RectTransform));
		m.Level = "Level1";
		m.txt_loading = new GameObject("loading").AddComponent<Text>();
		Ui.Button("fb", bouton.Do.Facebook);
		Ui.Button("tw", bouton.Do.Tweeter);
		Ui.Button("gv", bouton.Do.Garvaro);
		Ui.Button("shop", bouton.Do.GoToThisLevel, "Shop");
	}

	static GameManager Boot()
	{
		var gm = Scenes.Boot();
		// Only level 1 has a score and stars, so the grid test expects level 2 unlocked with an
		// empty score and level 3 locked.
		gm.lvl[1] = 500;
		gm.lvl_star[1] = 2;
		// Scenes are registered as builders by name; LoadScene followed by Frame runs the builder
		// and then Awake and Start.
		Host.AddScene("Menu", MenuScene);
		Host.AddScene("Level1", () => { });
		Host.AddScene("Shop", () => { });
		Host.LoadScene("Menu");
		Host.Frame();
		return gm;
	}

	[Fact]
	public void the_grid_has_40_levels_with_score_stars_and_locks()
	{
		Boot();
		var map = GameObject.Find("Map").transform;
		// Child index 0 is level 1, which matches gm.lvl[1] because the lists are indexed by level
		// number.
		Assert.Equal(Enumerable.Range(1, 40).Select(i => i + ""), map.Cast<Transform>().Select(t => t.name));
		var one = map.GetChild(0).GetComponent<Menu_info>();
		Assert.Equal(("500", "1", false, true), (one.txt_score.text, one.txt_level.text, one.cadena.activeSelf, one.bouto.enabled));
		Assert.Equal(new[] { 1f, 1, 0 }, one.group.all.Select(i => i.color.a));
		var two = map.GetChild(1).GetComponent<Menu_info>();
		var three = map.GetChild(2).GetComponent<Menu_info>();
		Assert.Equal(("", "2", false, true), (two.txt_score.text, two.txt_level.text, two.cadena.activeSelf, two.bouto.enabled));
		Assert.Equal(("", true, false), (three.txt_level.text, three.cadena.activeSelf, three.bouto.enabled));
		// The static easy.me is cleared by reflection, and a frame after adding a GroupUi to the
		// map must print no exception.
		typeof(easy).GetProperty("me").SetValue(null, null);   // no level has run
		Ui.Add<GroupUi>(GameObject.Find("Map"), "lives");
		Assert.DoesNotContain("Exception", Printed(Host.Frame));
	}

	[Fact]
	public void buttons_send_their_action_to_the_menu()
	{
		var gm = Boot();
		Ui.Press("fb"); Ui.Press("tw"); Ui.Press("gv");
		// Each of the three link buttons opens a different address.
		Assert.Equal(3, Application.openedURLs.Distinct().Count());
		Ui.Press("shop");
		// The scene change only takes effect on the next frame, so the level name is checked after
		// Frame.
		Host.Frame();
		Assert.Equal("Shop", Application.loadedLevelName);

		Host.LoadScene("Menu");
		Host.Frame();
		// Level buttons all load m.Level; the map is expected to be gone at once, with "Loading"
		// shown before the new scene arrives on the next frame.
		Ui.Press("3");
		Ui.Press("2");
		Assert.Equal(2, gm.inlevel);
		Assert.False(GameObject.Find("Map"));
		Assert.Equal("Loading", Menu.me.txt_loading.text);
		Host.Frame();
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	// A shop page scene: Menu with buy_<kind>, create_item and AutoCount_Page, its arrow and buy buttons.
	static Menu Shop(GameManager gm, bool perso, int money = 0)
	{
		// Money is set before Build so Awake and Start see it.
		gm.money = money;
		Menu m = null;
		Host.Build(() =>
		{
			m = new GameObject("Menu").AddComponent<Menu>();
			m.buy_perso = perso;
			m.buy_car = !perso;
			m.create_item = m.AutoCount_Page = true;
			m.pose = new GameObject("pose").transform;
			// Shown models take this scale, as the page test checks with the first model.
			m.Scale = Vector3.one * 2;
			m.Map = new GameObject("Map");
			m.bt_droite = Ui.Button("droite", bouton.Do.Droite).gameObject;
			m.bt_gauche = Ui.Button("gauche", bouton.Do.Gauche).gameObject;
			m.bt_buy = Ui.Button("buy", bouton.Do.Buy).gameObject;
			m.bt_start = new GameObject("start");
			m.son_cant_buy = new GameObject("no").AddComponent<AudioSource>();
			Ui.Button("boost", bouton.Do.Boost);
		});
		Host.Frame();
		return m;
	}

	static GameManager ThreeOfEach()
	{
		var p = Scenes.GameManagerPrefab();
		var gm = p.GetComponent<GameManager>();
		// Each list has two entries from the prefab, so this adds a third; only index 0 is owned.
		foreach (var l in new[] { gm.car, gm.perso, gm.weapon }) l.Add(new GameManager.Stuff());
		// Car and perso entries at the same index share a model prefab, which appears as
		// "modelN(Clone)" once instantiated.
		for (int i = 0; i < 3; i++) gm.car[i].iampresent = gm.perso[i].iampresent = Host.Prefab("model" + i);
		return Scenes.Boot(p);
	}

	[Fact]
	public void pages_turn_with_the_map_and_a_half_second_lock()
	{
		var gm = ThreeOfEach();
		var m = Shop(gm, true);
		var shown = GameObject.Find("model0(Clone)");
		Assert.Equal(Vector3.one * 2, shown.transform.localScale);
		Assert.Equal((true, false, false, true), (m.bt_start.activeSelf, m.bt_buy.activeSelf, m.bt_gauche.activeSelf, m.bt_droite.activeSelf));
		Host.Seconds(1);
		// After a second the shown model has turned away from its start angle.
		Assert.NotEqual(0, shown.transform.eulerAngles.y, 1);
		Ui.Press("droite");
		// The second press falls within the half second lock, so after the wait the page is 1, not
		// 2.
		Ui.Press("droite");
		Host.Seconds(0.5f);
		// The map moves 12 units left per page: page 1 gives -12 and page 2 gives -24.
		Assert.Equal((1, 1, -12f), (m.page, gm.inperso, m.Map.transform.position.x));
		Assert.False(shown);
		// Item 1 is not owned, so start is hidden and buy is shown.
		Assert.Equal((false, true, true), (m.bt_start.activeSelf, m.bt_buy.activeSelf, m.bt_gauche.activeSelf));
		Assert.True(GameObject.Find("model1(Clone)"));
		Ui.Press("droite");
		Host.Seconds(0.5f);
		// Page 2 is the last of three, so the right arrow hides.
		Assert.Equal((2, -24f, false), (m.page, m.Map.transform.position.x, m.bt_droite.activeSelf));
		Ui.Press("gauche");
		Host.Seconds(0.5f);
		Assert.Equal((1, -12f, true), (m.page, m.Map.transform.position.x, m.bt_droite.activeSelf));
	}

	[Fact]
	public void buy_needs_the_money_and_boost_stops_at_10()
	{
		var gm = ThreeOfEach();
		// With atk at 9, one boost reaches the cap of 10.
		gm.car[1].atk = 9;
		// perso false makes this a car page.
		var m = Shop(gm, false, 30000);
		Host.Seconds(0.5f);
		Ui.Press("droite");
		Ui.Press("buy");
		// Buying car 1 takes 30000 down to 20000 and shows start because the item is now owned.
		Assert.Equal((true, 20000, true), (gm.car[1].igot, gm.money, m.bt_start.activeSelf));
		Ui.Press("boost");
		Assert.Equal((10, 10000), (gm.car[1].atk, gm.money));
		Ui.Press("boost");
		// A boost at the cap is refused: atk and money stay the same and the refusal sound plays.
		Assert.Equal((10, 10000, true), (gm.car[1].atk, gm.money, m.son_cant_buy.isPlaying));
		// Stopping the sound makes the next isPlaying check show a new refusal.
		m.son_cant_buy.Stop();
		Host.Seconds(0.5f);
		Ui.Press("droite");
		Ui.Press("buy");
		// With 10000 left, car 2 is expected to be refused.
		Assert.Equal((false, 10000, true), (gm.car[2].igot, gm.money, m.son_cant_buy.isPlaying));
	}
}
