/*
 * Tests the Use trigger inside a level made by Level.Make: triggers armed by hitme that charge
 * money and add score, auto_start effects applied after a delay, and effects applied when the
 * level ends. Each test waits 0.3 seconds first so the level and its player exist.
 */
using UnityEngine;
using Xunit;

public class UseTests : World
{
	[Fact]
	public void an_armed_trigger_checks_money_scores_with_combo_and_loads_its_scene()
	{
		var e = Level.Make(l => l.create_player = true);
		Host.Seconds(0.3f);
		var gm = GameManager.me;
		var u = new GameObject("use").AddComponent<Use>();
		u.onhit_by_player = u.combo = true;
		u.addscore = new Vector2(10, 11);
		u.money_cost = 100;
		var col = e.player.GetComponent<Collider>();
		gm.money = 50;
		u.SendMessage("OnTriggerStay", col);
		// Not yet armed by hitme, so a stay does nothing.
		Assert.Equal("", e.info);
		u.SendMessage("hitme");
		u.SendMessage("OnTriggerStay", col);
		Assert.Equal("No Money", e.info);
		gm.money = 250;
		e.combo = 2;
		u.SendMessage("OnTriggerStay", col);
		// Money is charged once, 250 down to 150, and the score is 10 doubled by combo 2.
		u.SendMessage("OnTriggerStay", col);
		Assert.Equal(20, e.score);
		Assert.Equal(150, gm.money);
		Assert.Same(e.scriptplayer.meca, u.meca);
		u.hitme();
		u.scene = "Menu";
		u.SendMessage("OnTriggerStay", col);
		Assert.Equal(50, e.score);
		Host.Frame();
		// The scene loads on the next frame, and lastscene records the level scene it left.
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Level", gm.lastscene);
	}

	[Fact]
	public void auto_start_applies_each_set_effect_after_its_delay()
	{
		var e = Level.Make(l => l.create_player = true);
		Host.Seconds(0.3f);
		var gm = GameManager.me;
		gm.inlevel = 1;
		gm.pow = 11;
		var box = new GameObject("box");
		var go = new GameObject("use");
		var u = go.AddComponent<Use>();
		u.auto_start = u.Save_Game = u.Replace_by_lvl = u.destroythis = true;
		u.after = 1;
		u.info = "open";
		u.send_Obj = e.gameObject;
		u.send = "crash";
		u.Obj_Set_Active = new[] { box };
		u.pow = 3;
		u.life = 7;
		// At 0.9 seconds nothing has happened; by 1.1 the one second delay has passed and every
		// effect applies.
		Host.Seconds(0.9f);
		Assert.Equal(0, Level.Ends);
		Host.Seconds(0.2f);
		Assert.Equal("open", e.info);
		Assert.Equal(1, Level.Ends);
		Assert.False(box.activeSelf);
		Assert.Equal(12, gm.pow);
		Assert.Equal(3, e.scriptplayer.Energie);
		Assert.Equal(10, e.scriptplayer.life);
		Assert.Equal(7, gm.life);
		Assert.True(ES2.Exists("lvl"));
		Assert.Equal(20, go.transform.position.x);
		// destroythis removes the Use component itself, leaving its object.
		Assert.Null(go.GetComponent<Use>());
	}

	[Fact]
	public void Active_On_End_applies_its_effects_once_when_the_level_ends()
	{
		var e = Level.Make();
		Host.Seconds(0.3f);
		var banner = new GameObject("banner");
		var u = new GameObject("use").AddComponent<Use>();
		u.Active_On_End = true;
		u.Obj_Set_Active = new[] { banner };
		Host.Frames(2);
		Assert.True(banner.activeSelf);
		e.finish();
		Host.Frames(4);
		// The banner stays active until the level ends, then goes inactive within four frames.
		Assert.False(banner.activeSelf);
	}
}
