/*
 * Tests ranged and melee hits between two Basic_anim fighters in an arena level. A Weapon fires
 * homing missiles at its fireRate toward its target; missiles ignore their shooter and hurt what
 * they reach, then disappear. A sword only hurts once its fighter is ready to fight, and only once
 * per swing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : World
{
	[Fact]
	public void a_ready_sword_hits_once_per_swing_and_Missiles_fly_at_fireRate_and_hurt_what_they_reach()
	{
		Basic_anim a = null, b = null;
		Weapon gun = null;
		sword sw = null;
		var shot = Host.Prefab("missile", typeof(SphereCollider), typeof(Missile));
		shot.GetComponent<Missile>().atk = 3;
		Host.Build(() =>
		{
			Arena.Level();
			a = Arena.Fighter(Vector3.zero);
			b = Arena.Fighter(new Vector3(5, 0, 10));
			sw = Host.Child(a.gameObject, "sword", typeof(BoxCollider), typeof(sword)).GetComponent<sword>();
			gun = new GameObject("gun", typeof(BoxCollider)).AddComponent<Weapon>();
			gun.shoot_pos = gun.gameObject;
			gun.missile = shot;
			gun.effect = Host.Prefab("flash");
			gun.sound = new AudioClip[0];
			// At 0.51 seconds per shot, one second of time fires two missiles.
			gun.fireRate = 0.51f;
			gun.atk = 2;
			gun.shoot = gun.homming = true;
			gun.target = b.gameObject;
		});
		var hb = b.GetComponent<Collider>();

		Host.Seconds(1f);
		var ms = Object.FindObjectsOfType<Missile>();
		Assert.Equal(2, ms.Length);
		Assert.True(ms[0].transform.position.x > 1 && ms[0].transform.position.z > 5);   // turned towards b
		ms[0].SendMessage("OnTriggerEnter", gun.GetComponent<Collider>());
		// The gun's own collider is ignored, while hitting b leaves it at 3 life.
		ms[0].SendMessage("OnTriggerEnter", hb);
		Host.Frame();
		Assert.Equal(3, b.life);
		// The missile that hit is gone by the next frame.
		Assert.Single(Object.FindObjectsOfType<Missile>());

		a.Shoot(shot);
		var m = Object.FindObjectsOfType<Missile>().Single(x => x.mono == a);
		m.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
		// A missile fired by a ignores a's own collider.
		m.SendMessage("OnTriggerEnter", hb);
		Assert.Equal(2, b.life);

		Host.Seconds(0.2f);
		sw.SendMessage("OnTriggerStay", hb);
		a.BroadcastMessage("ready_to_fight", true);
		sw.SendMessage("OnTriggerStay", a.GetComponent<Collider>());
		sw.SendMessage("OnTriggerStay", hb);
		Host.Seconds(0.2f);
		sw.SendMessage("OnTriggerStay", hb);
		// Before ready_to_fight the sword does nothing; after it, a's own collider is ignored and
		// the two stays on b, 0.2 seconds apart, take only one life.
		Assert.Equal(1, b.life);
	}
}
