/*
 * Shows a floating damage number built from GameManager stats, turns it toward the main camera
 * every frame, and removes it after 1.5 seconds.
 */
using UnityEngine;

public class txtdmg : MonoBehaviour {

	public TextMesh text;

	void Start() {
		text = GetComponent<TextMesh>();

		int bonus = 0;

		if (GameManager.me.inperso < GameManager.me.perso.Count) {
			// If inperso is out of range, bonus stays 0 even when the weapon index is valid.
			bonus = GameManager.me.perso[GameManager.me.inperso].level + 1;
		}

		if (GameManager.me.inweapon < GameManager.me.weapon.Count) {
			bonus *= GameManager.me.inweapon + 1;
		}

		int dmg = GameManager.me.atk + GameManager.me.mtk + bonus;
		// Example: atk 10, mtk 5, perso level 2 (bonus 3) and inweapon 1 (bonus 6) give 21. The
		// int Range(-2, 2) excludes 2, so the result is 19 to 22. Under 10, dmg/10 is 0 and there
		// is no variation.
		dmg += Random.Range(-(dmg / 10), dmg / 10);

		if (dmg != 0) {
			text.text = dmg.ToString();
		} else {
			// A total of exactly 0 is shown as "miss".
			text.text = "miss";
		}

		Destroy(gameObject, 1.5f);
	}

	void Update() {
		transform.LookAt(Camera.main.transform.position);
	}
}
