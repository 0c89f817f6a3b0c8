/*
 * When marked as the player, collects bonus-tagged objects by calling easy.me.take_bonus and
 * destroying them.
 */
using UnityEngine;

public class vehicule : MonoBehaviour {

	public bool player;

	void Start() {
	}

	void Update() {
	}

	void OnTriggerEnter(Collider other) {
		if (player && other.tag == "bonus") {
			easy.me.take_bonus();
			Destroy(other.gameObject);
		}
	}
}
