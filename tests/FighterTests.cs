/*
 * Drives fighters in levels built by Level.Make through Host: damage, death and bot replacement,
 * knockback, mounting, landing explosions, bot chase and attack, state costs and food drain, and
 * the turret. Each test waits 0.2 to 0.3 s after making the level, then sends messages such as
 * takedmg and checks fields, Animator states and Level.Ends.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FighterTests : World
{
	[Fact]
	public void a_hit_fighter_dies_past_zero_a_bot_pays_and_is_replaced_a_player_ends()
	{
		var e = Level.Make(l => { l.create_player = true; l.bot = new[] { Level.Fighter("bot", true) }; l.bot_nombre = 1; });
		Host.Seconds(0.3f);
		var bot = Level.Named("bot(Clone)")[0];
		var p = e.scriptplayer;
		bot.SendMessage("takedmg", p);   // as a sword does
		bot.SendMessage("takedmg", p);   // still invulnerable
		// Only the first hit counts, leaving life at 3 with the hit animation playing.
		Assert.Equal(3, bot.life);
		Assert.Equal("Base Layer.hit", bot.meca.currentState);
		Host.Seconds(0.1f);
		// After 0.1 s a direct 3 damage is expected not to kill; the next sword hit does, raising
		// ilvl and fakeloot to 1 and paying 188 to 319.
		bot.SendMessage("takedmg_direct", 3);
		Assert.False(bot.dead);
		int score = e.score;
		bot.SendMessage("takedmg", p);
		Assert.True(bot.dead);
		Assert.Equal(1, GameManager.me.ilvl);
		Assert.Equal(1, GameManager.me.fakeloot);
		Assert.InRange(e.score - score, 188, 319);
		// The dead bot lasts until between 2.9 and 3 s, and a single bot(Clone) exists after it
		// goes.
		Host.Seconds(2.9f);
		Assert.True(bot);
		Host.Seconds(0.1f);
		Assert.False(bot);
		Assert.Single(Level.Named("bot(Clone)"));

		// 6 direct damage kills the player, and the level ends between 1.45 and 1.55 s later.
		p.SendMessage("takedmg_direct2", 6);
		Assert.Equal("Base Layer.dead", p.meca.currentState);
		Host.Seconds(1.45f);
		Assert.Equal(0, Level.Ends);
		Host.Seconds(0.1f);
		Assert.Equal(1, Level.Ends);
	}

	[Fact]
	public void a_pushed_fighter_without_strafe_comes_to_rest_and_a_hit_on_the_last_game_life_ends()
	{
		var bot = Level.Fighter("bot", true);
		bot.AddComponent<CharacterController>();
		var e = Level.Make(l => { l.create_player = true; l.bot = new[] { bot }; l.bot_nombre = 1; l.UIlife = new GameObject("life").AddComponent<GroupUi>(); });
		Host.Seconds(0.3f);
		var b = Level.Named("bot(Clone)")[0];
		var from = b.transform.position;
		// With Velo_on_dash 1 the hit pushes the bot; it moves within 2 s, then less than 0.01
		// over the next second.
		e.scriptplayer.Velo_on_dash = 1;
		b.SendMessage("takedmg", e.scriptplayer);
		Host.Seconds(2);
		var at = b.transform.position;
		Assert.NotEqual(from, at);
		Host.Seconds(1);
		Assert.True(Vector3.Distance(at, b.transform.position) < 0.01f);

		// With one game life left, takedmgB finishes the level.
		e.life = 1;
		e.scriptplayer.SendMessage("takedmgB");   // the last life on the player's button
		Assert.True(e.isfinish);
	}

	[Fact]
	public void a_bot_with_no_one_to_target_runs_its_frames()
	{
		Level.Make(l => { l.bot = new[] { Level.Fighter("bot", true) }; l.bot_nombre = 1; });
		Host.Seconds(0.3f);
		// Printed captures what the frames write, and no NullReferenceException may appear with no
		// player to target.
		Assert.DoesNotContain("NullReferenceException", Printed(() => Host.Frames(2)));
	}

	[Fact]
	public void a_state_calling_letmount_mounts_the_car_near_on_GoMount_and_dismounts_on_the_next_press()
	{
		ETCButton bt = null;
		var e = Level.Make(l => { l.create_player = true; l.car = new GameObject("mount"); bt = new GameObject("GoMount").AddComponent<ETCButton>(); });
		Host.Seconds(0.3f);
		var p = e.scriptplayer;
		p.mount_offset = Vector3.up;
		// The car is 3 units to the side; a press held over two frames mounts it, placing it at
		// the player plus mount_offset, and the next press dismounts.
		e.car.transform.position = p.transform.position + new Vector3(3, 0, 0);
		var st = ScriptableObject.CreateInstance<start>();
		st.call_update = "letmount";
		p.meca.AddBehaviour("ride", st);
		p.meca.Play("ride");   // the first callback only finds its Basic_anim
		Host.Frames(2);
		bt.Press();
		Host.Frames(2);
		bt.Release();
		Assert.True(p.isMount && p.meca.GetBool("Mount"));
		Assert.Equal(p.transform.position + Vector3.up, e.car.transform.position);
		bt.Press();
		Host.Frames(2);
		bt.Release();
		Assert.False(p.isMount);
	}

	[Fact]
	public void a_fighter_landing_away_from_the_origin_explodes_on_those_around()
	{
		var e = Level.Make(l => { l.create_player = true; l.bot = new[] { Level.Fighter("bot", true) }; l.bot_nombre = 1; });
		var ground = new GameObject("ground", typeof(BoxCollider));
		ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		Host.Seconds(0.3f);
		var p = e.scriptplayer;
		var bot = Level.Named("bot(Clone)")[0];
		p.Explosion_obj = Host.Prefab("boom");
		// The ground is 100 by 100 with its top at y 0; at y 3 the player keeps Explosion_obj, and
		// landing near y 0.2 spends it, spawns boom and takes 1 life from the bot.
		p.transform.position = new Vector3(10, 3, 0);
		Host.Frame();
		Assert.NotNull(p.Explosion_obj);
		int life = bot.life;
		p.transform.position = new Vector3(10, 0.2f, 0);
		Host.Frame();
		Assert.Null(p.Explosion_obj);
		Assert.NotNull(GameObject.Find("boom(Clone)"));
		Assert.Equal(life - 1, bot.life);
		// A layer 8 box 0.9 ahead and 0.35 up is expected to become hit_forward_obj.
		var wall = new GameObject("wall", typeof(BoxCollider)) { layer = 8 };
		wall.transform.position = p.transform.position + p.transform.forward * 0.9f + Vector3.up * 0.35f;
		Host.Frame();
		Assert.Same(wall, p.hit_forward_obj);
	}

	[Fact]
	public void a_bot_follows_and_attacks_its_target_and_the_player_runs_to_the_touch()
	{
		var bot = Level.Fighter("bot", true);
		bot.AddComponent<NavMeshAgent>();
		bot.GetComponent<Basic_anim>().can_atk = true;
		var e = Level.Make(l => { l.create_player = true; l.bot = new[] { bot }; l.bot_nombre = 1; });
		var perso = GameManager.me.perso[0].iam;
		perso.AddComponent<CharacterController>();
		perso.GetComponent<Basic_anim>().strafe = true;
		Host.Seconds(0.2f);
		var b = Level.Named("bot(Clone)")[0];
		var p = e.scriptplayer;
		b.transform.position = new Vector3(10, 0, 20);
		// The held touch at (30, 0, 0) turns the player to +x and runs it past x 12 in 1.5 s while
		// the bot targets it without attacking; after release the bot closes to under 3 units and
		// attacks.
		e.hit_pos.position = new Vector3(30, 0, 0);
		e.hitscreen = true;   // a finger holds the screen there
		Host.Seconds(1.5f);
		Assert.Same(p.gameObject, b.Target);
		Assert.True(p.transform.forward.x > 0.9f && p.transform.position.x > 12);
		Assert.False(b.meca.GetBool("atk"));
		e.hitscreen = false;
		Host.Seconds(5);
		Assert.True(Vector3.Distance(b.transform.position, p.transform.position) < 3);
		Assert.True(b.meca.GetBool("atk"));
	}

	[Fact]
	public void a_state_with_start_runs_its_action_and_Food_drains_energy()
	{
		var e = Level.Make(l => l.create_player = true);
		Host.Seconds(0.3f);
		var p = e.scriptplayer;
		var sw = Host.Child(p.gameObject, "sword", typeof(BoxCollider), typeof(sword)).GetComponent<sword>();
		p.Energie = 5;
		var st = ScriptableObject.CreateInstance<start>();
		st.check = new Basic_anim.Anim { Energie_cost = 2, stop_move = true, ready = true, soundFX = new AudioClip() };
		p.meca.AddBehaviour("atk", st);
		p.meca.Play("atk");   // the first callback only finds its Basic_anim
		p.meca.Play("move");
		p.meca.Play("atk");
		// Energie_cost 2 takes 5 to 3, stop_move stops moving, ready arms the sword and soundFX
		// plays; leaving the state undoes the move stop and the sword.
		Assert.Equal(3, p.Energie);
		Assert.False(p.can_move);
		Assert.True(sw.ready);
		Assert.True(p.odio.isPlaying);
		p.meca.Play("move");
		Assert.True(p.can_move);
		Assert.False(sw.ready);

		// From 2, food drain is expected to leave 1 after 9 s and to finish the level by 18 s.
		p.Energie = 2;
		Host.Seconds(9);
		Assert.Equal(1, p.Energie);
		Host.Seconds(9);
		Assert.True(e.isfinish);
	}

	[Fact]
	public void the_turret_shoots_a_Player_in_its_trigger_dies_repops_and_goes_when_far()
	{
		var tp = Host.Prefab("tur", typeof(SphereCollider), typeof(Animator), typeof(Use), typeof(tourelle));
		var t = tp.GetComponent<tourelle>();
		t.meca = tp.GetComponent<Animator>();
		t.action = tp.GetComponent<Use>();
		t.action.addscore = new Vector2(10, 11);
		var e = Level.Make(l => { l.create_player = true; l.repop1 = tp; l.repop2 = Host.Prefab("lion", typeof(ondistance)); });
		Host.Seconds(0.3f);
		t = Object.Instantiate(tp, new Vector3(10, 0, 5), Quaternion.identity).GetComponent<tourelle>();
		Object.Instantiate(e.repop2);
		var col = e.player.GetComponent<Collider>();
		t.SendMessage("OnTriggerEnter", col);
		// An addscore of 10 to 11 pays exactly 10; after 1.5 s in the trigger the player has 4
		// life and the turret faces -z, and 3 s outside it cost no life.
		Host.Seconds(1.5f);
		Assert.Equal(4, e.scriptplayer.life);
		Assert.Equal(10, e.score);
		Assert.True(t.transform.forward.z < -0.9f);
		t.SendMessage("OnTriggerExit", col);
		Host.Seconds(3);
		Assert.Equal(4, e.scriptplayer.life);

		// A takedmg message plays dead, turns off the collider and removes the turret by 1.5 s; a
		// tourelle is then found at x 10 or 20.
		t.SendMessage("takedmg");
		Assert.Equal("Base Layer.dead", t.meca.currentState);
		Assert.False(t.GetComponent<Collider>().enabled);
		Host.Seconds(1.5f);
		Assert.False(t);
		t = Object.FindObjectOfType<tourelle>();
		Assert.Contains(t.transform.position.x, new[] { 10f, 20f });

		// With the player at x 100, that tourelle goes after a frame, one tourelle remains and the
		// ondistance object stands at (30, 0, 0).
		e.player.transform.position = new Vector3(100, 0, 0);
		Host.Frame();
		Assert.False(t);
		Assert.Single(Object.FindObjectsOfType<tourelle>());
		Assert.Equal(new Vector3(30, 0, 0), Object.FindObjectOfType<ondistance>().transform.position);
	}
}
