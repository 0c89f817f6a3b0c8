using UnityEngine;

/// <summary>
/// On easy.ball: every collision of the ball goes to easy's scoring (ball_collider). active(false)
/// holds the ball for the service; the first hit on the held ball is the serve.
/// </summary>
public class Ball : MonoBehaviour {

	bool held;

	void active(bool on) {
		held = !on;
	}

	void OnCollisionEnter(Collision other) {
		if (held) {
			held = false;
			GetComponent<Rigidbody>().useGravity = true;
			easy.me.service = false;
		}
		easy.me.StartCoroutine(easy.me.ball_collider(other));
	}
}
