/*
 * Destroys this object once it is more than 25 units from easy.me.player, then calls
 * easy.me.repopother.
 */
using UnityEngine;

public class ondistance : MonoBehaviour {

	void Start() {
	}

	void Update() {
		float distance = Vector3.Distance(transform.position, easy.me.player.transform.position);

		if (distance > 25f) {
			Debug.Log("We Lost Lionne");
			Destroy(gameObject);
			easy.me.repopother();
		}
	}
}
