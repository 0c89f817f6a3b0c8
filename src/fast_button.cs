/*
 * After a 0.02-second wait, hands slid and root to ChangeLook.me, runs its check, and wires
 * buymask to destroy_mask and buycolor to change_mat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class fast_button : MonoBehaviour {

	public Button buymask;
	public Button buycolor;
	public Slider slid;
	public GameObject root;
	public bool onetime;

	IEnumerator Start() {
		yield return new WaitForSeconds(0.02f);

		// If onetime is already true when Start runs, nothing is wired.
		if (!onetime) {
			onetime = true;

			ChangeLook.me.slide = slid;
			ChangeLook.me.Root = root;
			ChangeLook.me.check();

			buymask.onClick.AddListener(() => {
				ChangeLook.me.destroy_mask();
			});

			buycolor.onClick.AddListener(() => {
				ChangeLook.me.change_mat();
			});
		}
	}

	void Update() {
	}
}
