/*
 * Checks small effect scripts on bare objects, each driven by Host time: sfx copying a prefab,
 * txtdmg damage text, the ball button with MecaSpeed, getchild, and UniqueGameLogic spawning
 * through UniqueObjectManager.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : World
{
	[Fact]
	public void sfx_copies_for_3s_txtdmg_shows_damage_or_miss_facing_the_camera_for_1_5s()
	{
		var gm = Scenes.Boot();
		gm.atk = 100;
		gm.perso[0].level = 1;
		gm.inweapon = 1;
		new GameObject("cam", typeof(Camera)).tag = "MainCamera";
		var s = new GameObject("s").AddComponent<sfx>();
		s.obj = Host.Prefab("fx");
		s.transform.position = new Vector3(1, 2, 3);
		s.SendMessage("sf");
		var fx = GameObject.Find("fx(Clone)");
		Assert.Equal(new Vector3(1, 2, 3), fx.transform.position);
		var t = new GameObject("t", typeof(TextMesh), typeof(txtdmg));
		t.transform.position = new Vector3(0, 0, 5);
		Host.Frame();
		// With atk 100 the shown damage is expected between 94 and 113; the camera is at the
		// origin and the text at z 5, so facing it means forward is (0, 0, -1).
		Assert.InRange(int.Parse(t.GetComponent<TextMesh>().text), 94, 113);
		Assert.True(t.transform.forward == Vector3.back);
		gm.atk = 0;
		gm.inperso = 5;
		var m = new GameObject("m", typeof(TextMesh), typeof(txtdmg));
		Host.Frame();
		Assert.Equal("miss", m.GetComponent<TextMesh>().text);
		// The damage text is gone after 1.5 s and the fx copy after 3 s.
		Host.Seconds(1.5f);
		Assert.False(t);
		Host.Seconds(1.5f);
		Assert.False(fx);
	}

	[Fact]
	public void the_ball_button_plays_the_state_getchild_parents_to_what_is_above()
	{
		var above = new GameObject("above", typeof(BoxCollider));
		above.transform.position = new Vector3(0, 2, 0);
		var c = new GameObject("c", typeof(getchild));
		var bt = new GameObject("ball").AddComponent<ETCButton>();
		var ms = new GameObject("m", typeof(Animator), typeof(AudioSource)).AddComponent<MecaSpeed>();
		ms.anime = ms.GetComponent<Animator>();
		ms.son = ms.GetComponent<AudioSource>();
		ms.go = "kick";
		Host.Frame();
		// getchild parents c to the collider placed 2 units above it, then removes itself.
		Assert.Same(above.transform, c.transform.parent);
		Assert.Null(c.GetComponent<getchild>());
		bt.Press();
		Host.Frame();
		Assert.Equal("Base Layer.kick", ms.anime.currentState);
		Assert.True(ms.son.isPlaying);
	}

	[Fact]
	public void UniqueGameLogic_creates_destroys_reparents_and_scales()
	{
		GameObject scene = null;
		Host.Build(() =>
		{
			var m = new GameObject("m").AddComponent<UniqueObjectManager>();
			m.prefabs = new[] { Host.Prefab("u") };
			m.sceneObjects = new[] { scene = new GameObject("s") };
			m.gameObject.AddComponent<UniqueGameLogic>();
		});
		// No object exists at 2.9 s, one at 3.1 s and nine at 13.1 s.
		Host.Seconds(2.9f);
		Assert.Empty(UniqueObjectManager.CreatedObjects);
		Host.Seconds(0.2f);
		Assert.Single(UniqueObjectManager.CreatedObjects);
		Assert.True(scene.transform.localScale.magnitude <= 1);
		Host.Seconds(10);
		Assert.Equal(9, UniqueObjectManager.CreatedObjects.Count);
		Assert.NotNull(UniqueObjectManager.CreatedObjects[0].transform.parent);
	}
}
