/*
 * Checks the in-level display parts against the GameManager and the level object easy. These are
 * the text, slider and image helpers, the life icons and goal arrow, the objects, materials, sky
 * and fog picked by level, time, distance or power, and the HotEnable tweens. Each test builds
 * through Level, then runs frames or seconds and compares what the components show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using H = Txt_Help_gui.Do;

public class HudTests : World
{
	// A level: the camera, easy (ending after invoke_finish seconds), and whatever the test adds.
	static easy Level(System.Action<easy> more, int finishAt = 1)
	{
		Host.AddResource("Canvas_end", Host.Prefab("Canvas_end"));
		easy e = null;
		Host.Build(() =>
		{
			Make<Camera>("cam").tag = "MainCamera";
			e = Make<easy>();
			e.invoke_finish = finishAt;
			more(e);
		});
		return e;
	}

	[Fact]
	public void the_hud_shows_its_values_and_hides_at_the_end()
	{
		var gm = Scenes.Boot();
		(gm.money, gm.ilvl, gm.life, gm.car[0].atk, gm.perso[0].name, gm.perso[0].level) = (1234, 7, 2, 4, "Bob", 3);
		gm.weapon[1].igot = true;
		gm.image_buy = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		gm.image_splash = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		var hud = new System.Collections.Generic.List<Txt_Help_gui>();
		Slider[] sliders = null;
		Image[] images = null;
		GroupUi lives = null;
		flechelook arrow = null;
		var e = Level(l =>
		{
			(l.score, l.combo, l.info) = (120, 3, "hi");
			Make<Menu>().page = 1;
			// Each text mode is paired with its prefix, in the order of the expected strings.
			// Money with $ and 1234 gives $1234, combo with x and 3 gives x3, and level_perso with
			// L and 3 gives L3.
			foreach (var (d, s) in new[] { (H.Money, "$"), (H.cost_car, ""), (H.cost_weapon, ""), (H.score, ""), (H.combo, "x"), (H.info, ""), (H.name_perso, ""), (H.level_perso, "L"), (H.ilvl, "") })
			{
				var t = Make<Txt_Help_gui>(d + "");
				t.gameObject.AddComponent<Text>();
				(t.doo, t.str) = (d, s);
				hud.Add(t);
			}
			// Only the Money text is marked to stay at the end, so after the finish it is the only
			// one of these texts, and the lives group, still active.
			hud[0].active_at_end = true;
			sliders = new[] { Slider_Help.Do.car_atk, Slider_Help.Do.slider_life }.Select(d =>
			{
				var s = Make<Slider>(d + "");
				s.maxValue = 10;
				s.gameObject.AddComponent<Slider_Help>().doo = d;
				return s;
			}).ToArray();
			images = new[] { Image_help.Do.basic, Image_help.Do.splash }.Select(d =>
			{
				var i = Make<Image>(d + "");
				var h = i.gameObject.AddComponent<Image_help>();
				(h.doo, h.img) = (d, i);
				return i;
			}).ToArray();
			var player = Make<Basic_anim>("player");
			player.gameObject.AddComponent<Animator>();
			player.life = 3;
			l.scriptplayer = player;
			lives = Make<GroupUi>("lives");
			// There are five icons. With the player's life at 3 the first three are expected
			// opaque and the rest transparent, and at life 1 only the first.
			for (int i = 0; i < 5; i++) Ui.Add<Image>(lives.gameObject, "icon");
			arrow = new GameObject("arrow", typeof(RectTransform), typeof(Image)).AddComponent<flechelook>();
			l.iam = new GameObject("car");
			l.objend = new GameObject("goal");
			l.objend.transform.position = new Vector3(10, 0, 10);
		});
		Host.Frames(2);
		Assert.Equal(new[] { "$1234", "10000", "", "120", "x3", "hi", "Bob", "L3", "7" }, hud.Select(t => t.txt.text));
		Assert.Equal(new[] { 4f, 2 }, sliders.Select(s => s.value));
		Assert.Equal(new[] { gm.image_buy, gm.image_splash }, images.Select(i => i.sprite));
		Assert.Equal(new[] { 1f, 1, 1, 0, 0 }, lives.all.Select(i => i.color.a));
		// The goal at (10, 0, 10) lies diagonally from the car at the origin. The arrow is
		// expected at 315 degrees, checked to two decimals, and is expected hidden once objend is
		// null.
		Assert.Equal(315, arrow.rec.eulerAngles.z, 2);
		Assert.True(arrow.img.enabled);
		e.scriptplayer.life = 1;
		e.score = 0;
		e.objend = null;
		Host.Frame();
		Assert.Equal(new[] { 1f, 0, 0, 0, 0 }, lives.all.Select(i => i.color.a));
		Assert.Equal("", hud[3].txt.text);
		Assert.False(arrow.img.enabled);
		// One second reaches the default finish time of 1 set in Level.
		Host.Seconds(1);
		Assert.Equal(new[] { "Money" }, hud.Select(t => t.gameObject).Append(lives.gameObject).Where(g => g.activeSelf).Select(g => g.name));
	}

	[Fact]
	public void objects_materials_sky_and_fog_follow_the_level()
	{
		var gm = Scenes.Boot();
		(gm.inlevel, gm.pow) = (4, 0);
		var mats = new[] { new Material(), new Material(), new Material() };
		GameObject[] act = null, late = null;
		HideBylvl byLevel = null;
		var colors = new[] { Color.red, Color.green, Color.blue };
		Renderer rend = null;
		Level(l =>
		{
			act = new[] { Sactive.Do.time, Sactive.Do.Distance, Sactive.Do.Distance, Sactive.Do.pow }.Select((d, i) =>
			{
				var s = Make<Sactive>();
				s.atstart = d;
				// Odd indexes sit at x = -20 and even ones at 0. So the two Distance objects
				// differ only in position: the one at index 1 is expected active, the one at index
				// 2 not.
				s.transform.localPosition = new Vector3(-20 * (i & 1), 0, 0);
				return s.gameObject;
			}).Append(Make<Help_Active>().gameObject).Append(Make<Help_Active>().gameObject).Append(Make<hideatend>().gameObject).ToArray();
			// Of the two Help_Active objects only this one is flagged, and it is the one expected
			// to turn inactive.
			act[4].GetComponent<Help_Active>().active = true;
			late = new[] { Sactive.Do.time, Sactive.Do.isfinish }.Select(d =>
			{
				var s = Make<Sactive>();
				s.atstart = d;
				s.gameObject.SetActive(false);
				return s.gameObject;
			}).ToArray();
			byLevel = Make<HideBylvl>();
			byLevel.mat = Enumerable.Range(0, 3).Select(i => Host.Child(byLevel.gameObject, "m" + i)).ToArray();
			foreach (var m in byLevel.mat) m.SetActive(false);
			var ml = Make<matbylvl>();
			(ml.mat, ml.bylvl) = (mats, true);
			ml.transform.position = new Vector3(320, 0, 0);
			rend = ml.gameObject.AddComponent<MeshRenderer>();
			var a = Make<ambiance>();
			(a.sky, a.colfog) = (mats, colors);
		}, 3);
		Host.Frame();
		// With inlevel 4 and pow 0, the time object and the shifted Distance object are expected
		// on, the other Distance and the pow objects off, the flagged Help_Active off, and the
		// unflagged one and hideatend on.
		Assert.Equal(new[] { true, true, false, false, false, true, true }, act.Select(g => g.activeSelf));
		Assert.Equal(new[] { false, true, false }, byLevel.mat.Select(g => g.activeSelf));
		Assert.Same(mats[0], rend.material);
		Assert.Equal((mats[1], Color.green), (RenderSettings.skybox, RenderSettings.fogColor));
		// Finish is set to 3 s. late[0] is switched on at 2.6 s, before it, and late[1] at 3.1 s,
		// after it. One frame later both, and hideatend, are expected off.
		Host.Seconds(2.6f);
		late[0].SetActive(true);
		Host.Seconds(0.5f);
		late[1].SetActive(true);
		Host.Frame();
		Assert.Equal(new[] { false, false, false }, late.Append(act[6]).Select(g => g.activeSelf));
	}

	[Fact]
	public void each_HotEnable_mode_tweens_its_object_after_its_delay()
	{
		HotEnable[] h = null;
		Host.Build(() => h = new[] { HotEnable.Do.move, HotEnable.Do.movefrom, HotEnable.Do.scale, HotEnable.Do.fade, HotEnable.Do.rotation }.Select(d =>
		{
			var x = new GameObject(d + "", typeof(RectTransform), typeof(Image)).AddComponent<HotEnable>();
			(x.me, x.after, x.move_to, x.Speed) = (d, 0.5f, new Vector3(0, 10, 0), 1);
			return x;
		}).ToArray());
		System.Func<float[]> look = () => new[] { h[0].transform.position.y, h[1].transform.position.y, h[2].transform.localScale.y, h[3].GetComponent<Image>().color.a, h[4].transform.eulerAngles.y };
		Host.Seconds(0.45f);
		Assert.Equal(new[] { 0f, 0, 1, 1, 0 }, look());
		Host.Seconds(0.56f);
		var a = look();
		Host.Seconds(0.75f);
		var b = look();
		// Each ratio must lie between 0.1 and 0.9 about half a second after the delay: move y over
		// 10, one minus movefrom y over 10, the alpha, and rotation over a full turn.
		Assert.All(new[] { a[0] / 10, 1 - a[1] / 10, a[3], a[4] / 360 }, x => Assert.InRange(x, 0.1f, 0.9f));
		// Scale must by then be above 1.5. Another 0.75 s later, the move y and the alpha must
		// both be lower than at the first sample.
		Assert.True(a[2] > 1.5f && b[0] < a[0] && b[3] < a[3]);
	}
}
