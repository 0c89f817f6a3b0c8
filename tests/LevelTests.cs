/*
 * Runs the level logic through a scene built by Level.Make: spawning at tagged points, the end
 * screen, touch picking and swipes, the shot duel, gamepad joining and camera cycling, and the
 * shooting gallery's timing. Make boots the GameManager, registers prefabs and the Menu and Level
 * scenes, loads Level and returns easy.me. Spot makes tagged points, Fighter makes Player-tagged
 * fighter prefabs, Ends counts Ending objects and Named finds fighters by name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Scene "Level" (after "Menu"): GameManager slots holding fighter and car prefabs, a MainCamera,
// Respawn points at x 10 and 20, Finish at x 30, "Canvas_end" holding an Ending, and easy.
static class Level
{
	public static easy Make(Action<easy> set = null)
	{
		var gm = Scenes.Boot();
		gm.perso[0].iam = gm.perso[1].iam = Fighter("perso");
		gm.car[0].iam = Host.Prefab("car");
		var end = Host.Prefab("Canvas_end", typeof(Ending));
		end.GetComponent<Ending>().fin_score = Host.Child(end, "txt", typeof(Text)).GetComponent<Text>();
		Host.AddResource("Canvas_end", end);
		Host.AddScene("Menu", () => { });
		Host.AddScene("Level", () =>
		{
			new GameObject("cam", typeof(Camera)).tag = "MainCamera";
			Spot("Respawn", 10); Spot("Respawn", 20); Spot("Finish", 30);
			var e = new GameObject("easy").AddComponent<easy>();
			e.objend = new GameObject("objend");
			// The setter runs after easy and its objend are made, so it can set fields on both.
			if (set != null) set(e);
		});
		Host.LoadScene("Level");
		return easy.me;
	}
	public static GameObject Spot(string tag, float x)
	{
		var g = new GameObject(tag) { tag = tag };
		g.transform.position = new Vector3(x, 0, 0);
		return g;
	}
	public static GameObject Fighter(string name, bool bot = false)
	{
		var p = Host.Prefab(name, typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider), typeof(Basic_anim));
		p.tag = "Player";
		p.GetComponent<Basic_anim>().bot = bot;
		return p;
	}
	public static int Ends { get { return Object.FindObjectsOfType<Ending>().Length; } }
	public static Basic_anim[] Named(string n) { return Object.FindObjectsOfType<Basic_anim>().Where(b => b.name == n).ToArray(); }
}

public class LevelTests : World
{
	[Fact]
	public void Start_spawns_each_at_its_point_and_finish_makes_one_end_screen()
	{
		var e = Level.Make(l => { l.create_car = l.create_player = l.create_boss = true; l.bot = new[] { Level.Fighter("bot", true) }; l.bot_nombre = 2; l.invoke_finish = 2; });
		GameManager.me.inlevel = 1;
		Host.Seconds(0.3f);
		// Expected layout: the car at the first Respawn (x 10), the player at the second (x 20),
		// the boss at Finish (x 30), and the two bots and objend at either Respawn.
		Assert.Equal(new Vector3(10, 0, 0), GameObject.Find("Car").transform.position);
		Assert.Equal(new Vector3(20, 0, 0), e.player.transform.position);
		Assert.Equal(new Vector3(30, 0, 0), e.boss.transform.position);
		Assert.True(e.scriptboss.bot);
		var bots = Level.Named("bot(Clone)");
		Assert.Equal(2, bots.Length);
		Assert.All(bots, b => Assert.Contains(b.transform.position.x, new[] { 10f, 20f }));
		Assert.Contains(e.objend.transform.position.x, new[] { 10f, 20f });
		Assert.Equal(0, Level.Ends);
		// This waits out invoke_finish of 2 s before finish(), which must add exactly one Ending.
		Host.Seconds(2);
		e.finish();
		Assert.Equal(1, Level.Ends);
		// After bot_dead and a further 3.1 s there must still be two bot clones.
		e.bot_dead();
		Host.Seconds(3.1f);
		Assert.Equal(2, Level.Named("bot(Clone)").Length);
	}

	[Fact]
	public void a_touch_arms_the_picked_object_and_moves_hit_pos_a_swipe_flags_for_0_1s()
	{
		var e = Level.Make(l =>
		{
			l.layer_ground = 1 << 8;
			var b = new GameObject("ground") { layer = 8 }.AddComponent<BoxCollider>();
			b.center = new Vector3(0, -0.5f, 0);
			b.size = new Vector3(100, 1, 100);
		});
		var cam = Camera.main.transform;
		// The camera looks straight down from (5, 10, 3), so the screen-centre ray meets the box
		// at (5, 1, 3). The ground, centred 0.5 below 0 with height 1, has its top at y 0, where
		// hit_pos is expected.
		cam.position = new Vector3(5, 10, 3);
		cam.rotation = Quaternion.Euler(90, 0, 0);
		var use = new GameObject("box", typeof(BoxCollider)).AddComponent<Use>();
		use.onhit_by_player = true;
		use.transform.position = new Vector3(5, 1, 3);
		Host.Frame();

		EasyTouch.Touch(new Vector2(640, 360));
		Assert.True(use.ready_to_active);
		Assert.Same(use.gameObject, e.PickObj);
		Assert.True(new Vector3(5, 0, 3) == e.hit_pos.position);
		EasyTouch.Release(new Vector2(640, 360));
		Assert.Null(e.PickObj);
		Assert.False(e.hitscreen);

		// A leftward drag from x 600 to 300 sets drag_left and drag_float 180, and 0.1 s later the
		// flag is cleared.
		EasyTouch.Drag(new Vector2(600, 300), new Vector2(300, 300));
		Assert.True(e.drag_left);
		Assert.Equal(180, e.drag_float);
		Host.Seconds(0.1f);
		Assert.False(e.drag_left);
	}

	[Fact]
	public void a_ready_player_shot_wins_the_duel_once_a_bot_shot_hurts()
	{
		var e = Level.Make(l =>
		{
			l.create_player = true;
			l.bot_cow = new GameObject("cow", typeof(Animator));
			l.bouton_shoot = new GameObject("shoot", typeof(ETCButton));
			l.cam_player = new GameObject("cam_player");
		});
		var v = Inv.Build(false);
		Host.Seconds(0.3f);
		var p = e.scriptplayer;
		p.life = 1;
		e.cam.SetActive(false);
		e.shoot_ready = true;
		// There are two calls but shoot_ready is set once. The expected result is a score in
		// 1500..2999, one loot drop shown, life 5, the player in hit and the cow dead, then by
		// 1.55 s the cow destroyed and the camera back on.
		e.player_shoot();
		e.player_shoot();
		Assert.InRange(e.score, 1500, 2999);
		Assert.Equal(GameManager.me.item_bag.Single(), v.Panel_loot.GetComponentInChildren<Item>().loot.id);
		Assert.Equal(5, p.life);
		Assert.Equal("Base Layer.hit", p.meca.currentState);
		Assert.Equal("Base Layer.dead", e.bot_cow.GetComponent<Animator>().currentState);
		Assert.False(e.bouton_shoot.GetComponent<ETCButton>().visible);
		Host.Seconds(1.55f);
		Assert.False(e.bot_cow);
		Assert.True(e.cam.activeSelf);

		e.bot_cow = new GameObject("cow2", typeof(Animator));
		e.shoot_ready = true;
		// With the shot ready, after_shoot is expected to cost one life (5 to 4) and leave money
		// at 0. At life 1 it is expected to kill the player and finish the level.
		e.after_shoot();
		Assert.Equal(4, p.life);
		Assert.Equal(0, GameManager.me.money);
		Assert.False(e.isfinish);
		e.shoot_ready = true;
		p.life = 1;
		e.after_shoot();
		Assert.Equal("Base Layer.dead", p.meca.currentState);
		Assert.True(e.isfinish);
	}

	[Fact]
	public void hit_player_change_cam_pos_and_a_gamepad_Start()
	{
		var e = Level.Make(l =>
		{
			l.UIlife = new GameObject("life").AddComponent<GroupUi>();
			l.camopose = new[] { Level.Spot("c0", 1), Level.Spot("c1", 2) };
			l.camopose[1].transform.localScale = new Vector3(30, 1, 1);
			l.inpot.Add(new easy.control());
			l.inpot.Add(new easy.control());
		});
		Host.Seconds(1.7f);   // ready
		// Gamepad 1 input: the left stick axis and Start are expected to land in inpot[1], which
		// is the only one set to play, and a Perso with iam 1 is expected to spawn.
		Input.axes["L_XAxis_1"] = 0.5f;
		Input.buttons.Add("Start_1");
		Host.Frames(3);
		Assert.Equal(0.5f, e.inpot[1].h);
		Assert.Equal((false, true), (e.inpot[0].play, e.inpot[1].play));
		Assert.Equal(1, Level.Named("Perso").Single().iam);
		e.scriptplayer.life = 1;
		// At life 1, one hit must empty the life UI and finish the level.
		e.hit_player();
		Assert.Equal(0, e.UIlife.count);
		Assert.True(e.isfinish);
		// Each call moves to the next camopose point and wraps. First comes c1 at x 2, with the
		// field of view matching its x scale of 30, then c0 at x 1.
		e.change_cam_pos();
		Assert.Equal(new Vector3(2, 0, 0), Camera.main.transform.position);
		Assert.Equal(30, Camera.main.fieldOfView);
		e.change_cam_pos();
		Assert.Equal(new Vector3(1, 0, 0), Camera.main.transform.position);
	}

	[Fact]
	public void the_gallery_spawns_on_time_hides_the_car_and_finishes_at_60s()
	{
		var e = Level.Make(l =>
		{
			l.car = new GameObject("car");
			var g = new GameObject("gallery").AddComponent<pechecanard>();
			g.auto_start = true;
			g.obj = new[] { Host.Prefab("duck") };
			g.pos = new[] { Level.Spot("p", 5) };
		});
		System.Func<int> ducks = () => Object.FindObjectsOfType<Transform>().Count(t => t.name == "duck(Clone)");
		// Six ducks after 5.1 s and six more 5 s later. The level must not be finished at 59.9 s
		// but must be at 60.1 s, with the car shown again and no further ducks after that.
		Host.Seconds(5.1f);
		Assert.False(e.car.activeSelf);
		Assert.Equal(6, ducks());
		Host.Seconds(5);
		Assert.Equal(12, ducks());
		Host.Seconds(49.8f);
		Assert.False(e.isfinish);
		Host.Seconds(0.2f);
		Assert.True(e.isfinish);
		Assert.True(e.car.activeSelf);
		int n = ducks();
		Host.Seconds(2);
		Assert.Equal(n, ducks());
	}

	[Fact]
	public void runtime_respawns_a_gone_target_auto_destroy_removes_it_after_3s()
	{
		pechecanard g = null;
		Level.Make(l =>
		{
			g = new GameObject("gallery").AddComponent<pechecanard>();
			g.runtime = g.auto_destroy = true;
			g.obj = new[] { Host.Prefab("duck") };
			g.pos = new[] { Level.Spot("p", 5) };
		});
		// With runtime set, the first duck appears at the spot within a frame. auto_destroy
		// removes it past 3 s, and a new one must then exist.
		Host.Frame();
		var first = g.ob;
		Assert.Equal(new Vector3(5, 0, 0), first.transform.position);
		Host.Seconds(2.9f);
		Assert.Same(first, g.ob);
		Host.Seconds(0.2f);
		Assert.False(first);
		Assert.True(g.ob);
	}
}
