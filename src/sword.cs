/*
 * A melee hitbox that, while ready, hits another character. On a collision it sends takedmg and
 * hithere to the other root and spawns easy.me.explosion at the first contact point. On a trigger
 * stay it broadcasts takedmg down the other root. In both cases it then broadcasts
 * ready_to_fight(false) through its own root, disarming every component under it that handles that
 * message until ready_to_fight(true) arrives.
 */
using UnityEngine;

public class sword : MonoBehaviour {

	public bool ready;
	public Basic_anim action;

	/// <summary>
	/// The Water layer and a trigger collider are set here regardless of the prefab.
	/// </summary>
	void Start() {
		// This character's Basic_anim, sent with takedmg and used to skip hits on itself.
		action = gameObject.transform.root.GetComponentInChildren<Basic_anim>();
		gameObject.layer = LayerMask.NameToLayer("Water");
		GetComponent<Collider>().isTrigger = true;
	}

	void Update() {
	}

	void ready_to_fight(bool read) {
		ready = read;
	}

	public void OnCollisionEnter(Collision other) {
		// Requires a Basic_anim on the other root that differs from this one.
		if (ready
			&& other.gameObject.transform.root.GetComponent<Basic_anim>() != null
			&& other.gameObject.transform.root.GetComponent<Basic_anim>() != action) {

			other.transform.root.gameObject.SendMessage("takedmg", action, SendMessageOptions.DontRequireReceiver);
			gameObject.transform.root.BroadcastMessage("ready_to_fight", false);
			other.transform.root.gameObject.SendMessage("hithere", other, SendMessageOptions.DontRequireReceiver);

			GameObject fx = Instantiate(easy.me.explosion, other.contacts[0].point, Quaternion.identity);
			Destroy(fx, 3f);

			Debug.Log("OnTriggerStay SWORD");
		}
	}

	public void OnTriggerStay(Collider other) {
		// This path only compares roots, so any object under another root can be hit, with or
		// without a Basic_anim.
		if (ready && other.gameObject.transform.root != transform.root) {
			other.transform.root.gameObject.BroadcastMessage("takedmg", action, SendMessageOptions.DontRequireReceiver);
			gameObject.transform.root.BroadcastMessage("ready_to_fight", false);
		}
	}
}
