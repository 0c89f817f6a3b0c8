/*
 * Runs a timed spawning round, and can also keep one spawned object present at all times.
 */
using UnityEngine;
using System.Collections;

public class pechecanard : MonoBehaviour {

	public bool auto_start;
	public GameObject[] obj;
	public GameObject[] pos;
	public GameObject ob;
	public bool runtime;
	public bool auto_destroy;

	void Start() {
		if (auto_start) {
			StartCoroutine("run");
		}
	}

	/// <summary>
	/// Hides easy.me.car and spawns every second, plus extra spawns at 5 and 10 seconds. After 60
	/// seconds in total it calls easy.me.finish, stops spawning and shows the car again.
	/// </summary>
	IEnumerator run() {
		if (easy.me.car != null) {
			easy.me.car.SetActive(false);
		}

		InvokeRepeating("ready", 1f, 1f);

		yield return new WaitForSeconds(5f);
		Invoke("ready", 0f);

		yield return new WaitForSeconds(5f);
		Invoke("ready", 0f);

		yield return new WaitForSeconds(50f);

		easy.me.finish();
		CancelInvoke("ready");

		if (easy.me.car != null) {
			easy.me.car.SetActive(true);
		}
	}

	public void ready() {
		GameObject prefab = obj[Random.Range(0, obj.Length)];
		GameObject spot = pos[Random.Range(0, pos.Length)];

		ob = Instantiate(prefab, spot.transform.position, spot.transform.rotation);

		// With runtime also set, the next spawn appears three seconds later, once this one is
		// gone.
		if (auto_destroy) {
			Destroy(ob, 3f);
		}
	}

	void Update() {
		// Independent of run, this respawns whenever the last spawned object no longer exists.
		if (runtime && ob == null) {
			ready();
		}
	}
}
