using UnityEngine;

/// <summary>
/// Shot of a Weapon (obj) or of a Basic_anim (mono). Flies forward at speed; with homming it turns
/// towards its shooter's target. The first trigger outside its shooter's hierarchy takes the hit:
/// takedmg(mono) when a Basic_anim shot it, takedmg_direct(atk) otherwise, and the missile is gone.
/// </summary>
public class Missile : MonoBehaviour {

	public float speed = 10f;
	public int atk = 1;
	public GameObject obj;
	public bool homming;
	public Basic_anim mono;

	void Update() {
		GameObject target = null;
		if (mono != null) {
			target = mono.Target;
		} else if (obj != null && obj.GetComponent<Weapon>() != null) {
			target = obj.GetComponent<Weapon>().target;
		}

		if (homming && target != null) {
			Quaternion rot = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 4f);
		}

		transform.position += transform.forward * speed * Time.deltaTime;
	}

	void OnTriggerEnter(Collider other) {
		GameObject shooter = mono != null ? mono.gameObject : obj;
		if (shooter != null && other.transform.root == shooter.transform.root) {
			return;
		}

		if (mono != null) {
			other.transform.root.gameObject.SendMessage("takedmg", mono, SendMessageOptions.DontRequireReceiver);
		} else {
			other.transform.root.gameObject.SendMessage("takedmg_direct", atk, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}
