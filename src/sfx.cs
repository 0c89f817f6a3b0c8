/*
 * sf spawns a copy of obj here and destroys it three seconds later.
 */
using UnityEngine;

public class sfx : MonoBehaviour {

	public GameObject obj;

	void Start() {
	}

	void Update() {
	}

	public void sf() {
		GameObject copy = Instantiate(obj, transform.position, Quaternion.identity);
		Destroy(copy, 3f);
	}
}
