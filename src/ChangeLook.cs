using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The look screen. Root's children are the masks and GameManager.custom_skin lists the ones worn;
/// mat holds the colours, GameManager.inmat the one on every renderer under Root. The weight
/// (poids gained plus one per mask worn) shows on slide. fast_button hands over slide and Root.
/// </summary>
public class ChangeLook : MonoBehaviour {

	public static ChangeLook me;

	public Slider slide;
	public GameObject Root;
	public Material[] mat;
	public int poids;

	void Awake() {
		me = this;
	}

	/// <summary>
	/// Shows the saved look: the worn masks, the colour and the weight.
	/// </summary>
	public void check() {
		for (int i = 0; i < Root.transform.childCount; i++) {
			Root.transform.GetChild(i).gameObject.SetActive(GameManager.me.custom_skin.Contains(i));
		}

		foreach (Renderer r in Root.GetComponentsInChildren<Renderer>(true)) {
			r.material = mat[GameManager.me.inmat];
		}

		cacul_poids();
	}

	public void set_mask(int mask) {
		if (!GameManager.me.custom_skin.Contains(mask)) {
			GameManager.me.custom_skin.Add(mask);
		}
		check();
	}

	public void destroy_mask() {
		GameManager.me.custom_skin.Clear();
		check();
	}

	/// <summary>
	/// Next colour, back to the first after the last.
	/// </summary>
	public void change_mat() {
		GameManager.me.inmat = (GameManager.me.inmat + 1) % mat.Length;
		check();
	}

	public void cacul_poids() {
		slide.value = poids + GameManager.me.custom_skin.Count;
	}

	public void addpoids(int add) {
		poids += add;
		cacul_poids();
	}
}
