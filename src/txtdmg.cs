using UnityEngine;

public class txtdmg : MonoBehaviour {

	public TextMesh text;

	void Start() {
		text = GetComponent<TextMesh>();

		int a = 0;

		if (GameManager.me.inperso < GameManager.me.perso.Count) {
			a = GameManager.me.perso[GameManager.me.inperso].level + 1;
		}

		if (GameManager.me.inweapon < GameManager.me.weapon.Count) {
			a *= GameManager.me.inweapon + 1;
		}

		// atk + mtk + (level+1)*(weapon index+1), then about ±10%. 100 gives 90..109, since the
		// upper bound is excluded. Below 10 there is no jitter.
		int b = GameManager.me.atk + GameManager.me.mtk + a;
		b += Random.Range(-(b / 10), b / 10);

		if (b != 0) {
			text.text = b.ToString();
		} else {
			text.text = "miss";
		}

		Destroy(gameObject, 1.5f);
	}

	void Update() {
		transform.LookAt(Camera.main.transform.position);
	}
}
