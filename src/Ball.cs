using UnityEngine;

/// <summary>
/// On easy.ball: every collision of the ball goes to easy's scoring (ball_collider).
/// </summary>
public class Ball : MonoBehaviour {

	void OnCollisionEnter(Collision other) {
		easy.me.StartCoroutine(easy.me.ball_collider(other));
	}
}
