/*
 * A turret that tracks and shoots a Player-tagged object inside its trigger. OnTriggerEnter stores
 * the target and starts an aftershoot loop that reschedules itself every 0.75 to 1.5 seconds. Each
 * shot runs the linked Use's after_hit and sends takedmg_direct2 with 1 to the target, and leaving
 * the trigger cancels the loop. takedmg plays the dead animation, disables the sphere collider
 * and, 1.5 seconds later, destroys the turret and calls easy.me.repop. The same destroy and repop
 * happens at once if the player is more than 25 units away.
 */
using UnityEngine;

public class tourelle : MonoBehaviour {

	public bool dead;
	public Animator meca;
	public Use action;
	public GameObject Target;
	public float target_distance;

	void Start() {
	}

	void Update() {
		if (dead) {
			return;
		}

		if (Target != null) {
			lookme(Target);
		}

		float distance = Vector3.Distance(transform.position, easy.me.player.transform.position);

		if (distance > 25f) {
			Destroy(gameObject);
			easy.me.repop();
		}
	}

	public void takedmg() {
		if (dead) {
			return;
		}

		// Cancels the pending shot before marking it dead, so no shot fires during the death
		// animation.
		CancelInvoke("aftershoot");
		dead = true;
		meca.Play("Base Layer.dead");
		GetComponent<SphereCollider>().enabled = false;
		Invoke("repop", 1.5f);
	}

	public void repop() {
		Destroy(gameObject);
		easy.me.repop();
	}

	public void aftershoot() {
		if (dead) {
			return;
		}

		if (Target != null) {
			action.after_hit();
			Target.SendMessage("takedmg_direct2", 1, SendMessageOptions.DontRequireReceiver);
			// Rescheduled only while a target remains, so the loop ends on its own once Target is
			// cleared.
			Invoke("aftershoot", Random.Range(0.75f, 1.5f));
		}
	}

	public void OnTriggerEnter(Collider other) {
		if (dead) {
			return;
		}

		if (other.gameObject.tag == "Player") {
			Target = other.gameObject;

			// Prevents a second shooting loop when a Player re-enters during an active one.
			if (!IsInvoking("aftershoot")) {
				Invoke("aftershoot", Random.Range(0.75f, 1.5f));
			}
		}
	}

	public void OnTriggerExit(Collider other) {
		if (dead) {
			return;
		}

		if (other.gameObject == Target) {
			CancelInvoke("aftershoot");
			Target = null;
		}
	}

	public void lookme(GameObject target) {
		if (target != null && !dead) {
			Vector3 dir = target.transform.position - transform.position;
			// Flattening y makes the turret only yaw. A Lerp factor of deltaTime times 4 eases the
			// turn over several frames.
			dir.y = 0f;

			Quaternion rot = Quaternion.LookRotation(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 4f);

			Vector3 from = transform.position;
			Vector3 to = target.transform.position;
			from.y = 0f;
			to.y = 0f;

			// A horizontal distance, because both heights are zeroed.
			target_distance = Vector3.Distance(from, to);
		}
	}
}
