/*
 * Drives a level set up for a car through Host: swapping between the player and the car, the car
 * camera, the enter trigger, bonuses, scoring and explosions, all read back from the level fields
 * after frames and messages. CarLevel fills only the level fields these steps touch, with the car
 * camera and car controls starting inactive.
 */
using UnityEngine;
using Xunit;

public class CarTests : World
{
	static easy CarLevel()
	{
		return Level.Make(l =>
		{
			l.create_player = true;
			l.car = new GameObject("car", typeof(BoxCollider), typeof(vehicule), typeof(Obj_Explo), typeof(check_if_can_out));
			l.car.GetComponent<vehicule>().player = l.car.GetComponent<Obj_Explo>().player = true;
			l.car.transform.position = new Vector3(50, 0, 0);
			l.cam_car = new GameObject("cam_car", typeof(Camera), typeof(Cam_follow));
			l.cam_car.SetActive(false);
			l.cam_player = new GameObject("cam_p");
			l.Control_car = new GameObject("cc");
			l.Control_car.SetActive(false);
			l.Control_player = new GameObject("cp");
			l.Control_enter = new GameObject("ce");
			l.pos_out = Level.Spot("out", 40);
			l.explosion = Host.Prefab("boom");
			l.son_take_bonus = new GameObject("son").AddComponent<AudioSource>();
			l.bt_boost = new GameObject("boost").AddComponent<ETCButton>();
			l.bt_boost.activated = l.bt_boost.visible = false;
			l.sprite = new[] { new Sprite() };
		});
	}

	[Fact]
	public void ChangeCam_swaps_to_the_car_and_back_the_car_camera_trails_it()
	{
		var e = CarLevel();
		Host.Seconds(0.3f);
		e.ChangeCam();
		Assert.True(e.is_on);
		Assert.True(e.cam_car.activeSelf && e.Control_car.activeSelf);
		Assert.False(e.cam_player.activeSelf || e.Control_player.activeSelf || e.player.activeSelf);
		Assert.Same(e.car, e.iam);
		Host.Frame();
		var cam = e.cam_car.transform;
		// The car stands at (50, 0, 0), so the camera is expected at its x and 10 units behind it
		// on z, looking at it.
		Assert.Equal(50, cam.position.x, 3);
		Assert.Equal(-10, cam.position.z, 3);
		Assert.True(Vector3.Angle(cam.forward, e.car.transform.position - cam.position) < 0.1f);

		// The car's own collider staying in its trigger hides the enter control; leaving shows it
		// again.
		e.car.SendMessage("OnTriggerStay", e.car.GetComponent<Collider>());
		Assert.False(e.Control_enter.activeSelf);
		e.car.SendMessage("OnTriggerExit", e.car.GetComponent<Collider>());
		Assert.True(e.Control_enter.activeSelf);

		e.ChangeCam();
		Assert.False(e.is_on);
		Assert.False(e.cam_car.activeSelf || e.Control_car.activeSelf);
		Assert.True(e.cam_player.activeSelf && e.Control_player.activeSelf && e.player.activeSelf);
		// The player is expected back at (40, 0, 0), where pos_out was made.
		Assert.Equal(new Vector3(40, 0, 0), e.player.transform.position);
		Assert.Same(e.player, e.iam);
	}

	[Fact]
	public void the_players_car_takes_bonus_and_explodes_into_a_crash_a_barrel_pays()
	{
		var e = CarLevel();
		Host.Seconds(0.3f);
		var bonus = new GameObject("b", typeof(BoxCollider)) { tag = "bonus" };
		e.car.SendMessage("OnTriggerEnter", bonus.GetComponent<Collider>());
		Host.Frame();
		// The bonus is destroyed after a frame, fills the boost button from sprite 0 and pays
		// between 100 and 249.
		Assert.False(bonus);
		Assert.Same(e.sprite[0], e.bt_boost.normalSprite);
		Assert.True(e.bt_boost.activated && e.bt_boost.visible);
		Assert.True(e.son_take_bonus.isPlaying);
		Assert.InRange(e.score, 100, 249);

		e.score = 0;
		e.addscore();
		Assert.InRange(e.score, 77, 110);
		Assert.Contains(e.objend.transform.position.x, new[] { 10f, 20f });

		var barrel = new GameObject("barrel", typeof(Obj_Explo)).GetComponent<Obj_Explo>();
		barrel.life = 0;
		barrel.SendMessage("OnCollisionEnter", new Collision(e.car.GetComponent<Collider>(), Vector3.zero));
		// This range is twice addscore's 77 to 110, so the crash into the barrel is expected to
		// pay one more such draw.
		Assert.InRange(e.score, 154, 220);
		Assert.NotNull(GameObject.Find("boom(Clone)"));
		Host.Frame();
		Assert.False(barrel);
		barrel = new GameObject("barrel", typeof(Obj_Explo)).GetComponent<Obj_Explo>();
		barrel.life = 0;
		barrel.takedmg(1);
		Host.Frame();
		Assert.False(barrel);

		// 50 damage leaves the level running; one more point ends it exactly once.
		e.car.SendMessage("takedmg", 50);
		Assert.Equal(0, Level.Ends);
		e.car.SendMessage("takedmg", 1);
		Assert.Equal(1, Level.Ends);
	}
}
