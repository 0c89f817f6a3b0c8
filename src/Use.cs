/*
 * A configurable action component that a designer fills in field by field. Activation comes from
 * auto_start in Start, from a pointer-up on an interactable Button, or from a collider with the
 * configured tag staying in the trigger. hitme arms ready_to_active and, unless onhit_by_player is
 * set, schedules after_hit after `after` seconds. after_hit first checks money_cost, then applies
 * the configured effects in a fixed order to the shared singletons easy.me, GameManager.me,
 * invo.me and ChangeLook.me, with scene loading and destruction last. Update keeps the Button
 * interactable only while money covers money_cost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Use : MonoBehaviour, IPointerUpHandler, IDragHandler, IEventSystemHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler {

	Button bt;

	[Header("START")]
	public bool onhit_by_player;
	public bool ready_to_active;
	public bool auto_start;
	public bool one_use;
	public bool Active_On_Destroy;
	public bool Active_On_End;
	public float reactive_after;
	public bool destroythis;

	[Header("SCENE")]
	public string scene;
	public string info;
	public int Musique;
	public AudioSource son;
	public GameObject send_Obj;
	public string send;

	[Header("CAMERA")]
	public GameObject camera_look_here;
	public bool Resest_Camera;
	public bool destroy;
	public Vector2 addscore;
	public bool combo;
	public bool finish;
	public float after;
	public GameObject Insta;
	public GameObject Insta_forever;

	[Header("Sound")]
	public bool son_clik;
	public bool son_win;
	public bool son_los;
	public bool hide_me;
	public Use use;

	[Header("Move")]
	public bool Replace_random;
	public bool Replace_by_lvl;
	public int perso_level_up;
	public int lvl_up_ilvl;
	public int fake_loot;
	public Transform Move_Here;
	public bool destroy_look;
	public bool money_boost;

	[Header("Player")]
	public Animator meca;
	public string play;
	public GameObject gopos;
	public bool gotit;
	public bool destroy_gopos;
	public GameObject[] Obj_Set_Active;
	public bool Save_Game;
	public int life;
	public int pow;
	public int money_cost;
	public int weight;

	GameObject[] place;

	public bool can_move = true;

	[Header("Bonus")]
	public int loot = -1;
	public bool you_can_look_me = true;
	public int SkinMe = -1;
	public bool can_send_hit = true;
	public string tag = "Player";

	void Start() {
		gameObject.layer = LayerMask.NameToLayer("Water");

		// A trigger collider is what lets OnTriggerStay run the effects when onhit_by_player is
		// set.
		if (onhit_by_player && GetComponent<Collider>() != null) {
			GetComponent<Collider>().isTrigger = true;
		}

		bt = GetComponent<Button>();

		if (auto_start) {
			hitme();
		}
	}

	void OnDestroy() {
		// Runs the effects as the object dies, but not once easy.me.isfinish is true.
		if (!easy.me.isfinish && Active_On_Destroy) {
			after_hit();
		}
	}

	void Update() {
		if (Active_On_End && easy.me.isfinish) {
			// Cleared before the call so the effects run once; otherwise they would repeat every
			// frame after the finish.
			Active_On_End = false;
			after_hit();
		}

		if (money_cost > GameManager.me.money) {
			if (bt != null) {
				bt.interactable = false;
			}
		} else if (bt != null) {
			bt.interactable = true;
		}
	}

	public void hitme() {
		ready_to_active = true;

		// With onhit_by_player, hitme only arms the component, and OnTriggerStay does the work.
		if (!onhit_by_player) {
			Invoke("after_hit", after);
		}
	}

	public void takedmg() {
	}

	public void IgotMoney() {
		easy.me.info = "No Money";
	}

	public void reactive() {
		ready_to_active = true;
	}

	public void after_hit() {
		Debug.Log("TRY USE");

		// Nothing is applied and ready_to_active is left unchanged; money_cost is only deducted
		// near the end of this method.
		if (money_cost > GameManager.me.money) {
			IgotMoney();
			return;
		}

		if (easy.me != null) {
			easy.me.send_hit = can_send_hit;
			Debug.Log(easy.me.send_hit + "sen" + can_send_hit);
			easy.me.can_move = can_move;
		}

		// Disarmed here; with reactive_after at 0, only hitme or reactive arm it again.
		ready_to_active = false;

		if (reactive_after != 0f) {
			Invoke("reactive", reactive_after);
		}

		if (info != string.Empty) {
			easy.me.info = info;
		}

		if (son != null && !son.isPlaying) {
			son.Play();
		}

		if (Save_Game) {
			GameManager.me.saveProgress();
		}

		if (Resest_Camera) {
			easy.me.Resest_Camera();
		}

		if (send != string.Empty) {
			send_Obj.SendMessage(send, SendMessageOptions.DontRequireReceiver);
		}

		if (Insta != null) {
			GameObject copy = Instantiate(Insta, transform.position, Quaternion.identity);
			Destroy(copy, 5f);
		}

		if (Insta_forever != null) {
			Instantiate(Insta_forever, transform.position, Quaternion.identity);
		}

		if (Musique == 1) {
			GameManager.me.option_sound(true);
		}

		if (Musique == 2) {
			GameManager.me.option_sound(false);
		}

		// The combo is read before it is updated below. For example, addscore (10, 20) with combo
		// 3 gives a float in that range truncated to an int, such as 14.7 becoming 14, and adds
		// 42. A combo of 0 counts as 1.
		if (addscore != Vector2.zero) {
			int multiplier = easy.me.combo;
			int points = (int)Random.Range(addscore.x, addscore.y);

			if (easy.me.combo == 0) {
				multiplier = 1;
			}

			easy.me.score += points * multiplier;
		}

		if (GameManager.me.perso[GameManager.me.inperso] != null) {
			GameManager.me.perso[GameManager.me.inperso].level += perso_level_up;
		}

		GameManager.me.ilvl += lvl_up_ilvl;
		GameManager.me.fakeloot += fake_loot;

		// Uses ilvl after lvl_up_ilvl was added, so ilvl 5 with lvl_up_ilvl 1 adds 6 to both money
		// totals.
		if (money_boost) {
			GameManager.me.money += GameManager.me.ilvl;
			invo.me.money += GameManager.me.ilvl;
		}

		// Any action without combo set breaks the chain back to 0.
		if (combo) {
			if (easy.me != null) {
				easy.me.combo++;
			}
		} else if (easy.me != null) {
			easy.me.combo = 0;
		}

		if (camera_look_here != null) {
			easy.me.camera_look_here = camera_look_here;
		}

		// Needs camera_look_here. The target just assigned above is cleared again, and the main
		// camera snaps to that transform instead.
		if (destroy_look) {
			easy.me.camera_look_here = null;
			Camera.main.transform.position = camera_look_here.transform.position;
			Camera.main.transform.rotation = camera_look_here.transform.rotation;
		}

		if (destroy_gopos) {
			easy.me.gopos = null;
		}

		if (finish) {
			easy.me.finish();
		}

		if (son_clik) {
			easy.me.sound_click();
		}

		// Chains another Use, which runs its own after_hit after its own `after` delay.
		if (use != null) {
			use.Invoke("after_hit", use.after);
		}

		if (gopos != null) {
			easy.me.gopos = gopos;
		}

		if (loot != -1) {
			invo.me.drop_loot();
		}

		// Moves send_Obj when it is set, otherwise this object.
		if (Move_Here != null) {
			if (send_Obj != null) {
				send_Obj.transform.position = Move_Here.position;
				send_Obj.transform.rotation = Move_Here.rotation;
			} else {
				transform.position = Move_Here.position;
				transform.rotation = Move_Here.rotation;
			}
		}

		if (meca != null && play != string.Empty) {
			Debug.Log("Try anime Base Layer." + play);
			meca.Play("Base Layer." + play);
		}

		// Flips each object's current active state rather than forcing it on.
		if (Obj_Set_Active.Length != 0) {
			foreach (GameObject obj in Obj_Set_Active) {
				obj.SetActive(!obj.activeSelf);
			}
		}

		if (hide_me) {
			gameObject.SetActive(false);
		}

		if (easy.me.scriptplayer != null) {
			// The player script keeps energy and life within 0 to 10, while GameManager keeps pow
			// within 0 to 12 and life within 0 to 100.
			easy.me.scriptplayer.Energie = Mathf.Clamp(easy.me.scriptplayer.Energie + pow, 0, 10);
			easy.me.scriptplayer.life = Mathf.Clamp(easy.me.scriptplayer.life + life, 0, 10);
		}

		GameManager.me.pow = Mathf.Clamp(GameManager.me.pow + pow, 0, 12);
		GameManager.me.life = Mathf.Clamp(GameManager.me.life + life, 0, 100);
		// The deduction is floored at 0; for example, money 50 with money_cost 20 leaves 30.
		GameManager.me.money = (int)Mathf.Clamp(GameManager.me.money - money_cost, 0f, 1e+13f);

		// SkinMe 0 or above is a mask index, -2 recalculates weight, and the default -1 does
		// neither.
		if (SkinMe >= 0) {
			ChangeLook.me.set_mask(SkinMe);
		}

		if (SkinMe == -2) {
			ChangeLook.me.cacul_poids();
		}

		if (weight != 0) {
			ChangeLook.me.addpoids(weight);
		}

		if (Replace_by_lvl) {
			place = GameObject.FindGameObjectsWithTag("Respawn");
			// Cycles through Respawn-tagged points by level; for example, inlevel 7 with 3 points
			// picks index 1. No points would give a divide-by-zero.
			transform.position = place[GameManager.me.inlevel % place.Length].transform.position;
		}

		if (Replace_random) {
			place = GameObject.FindGameObjectsWithTag("Respawn");
			// The int overload excludes the upper bound, so any index from 0 to Length-1 can be
			// picked.
			transform.position = place[Random.Range(0, place.Length)].transform.position;
		}

		if (scene != string.Empty) {
			// Stores the current scene name before the load replaces it.
			GameManager.me.lastscene = Application.loadedLevelName;
			Application.LoadLevel(scene);
		}

		// Destruction comes last so every earlier effect is applied first.
		if (destroy) {
			Destroy(gameObject);
		}

		// Removes only this component and leaves the GameObject in place.
		if (destroythis) {
			Destroy(this);
		}
	}

	public void OnTriggerStay(Collider other) {
		// gotit blocks activation by trigger entirely.
		if (gotit) {
			return;
		}

		// The public tag field shadows the inherited Component.tag, so this compares against the
		// configured string, "Player" by default.
		if (other.tag == tag && ready_to_active) {
			you_can_look_me = false;
			// Replaces meca with the animator under the visitor's root, so `play` animates the
			// visitor.
			meca = other.transform.root.GetComponentInChildren<Animator>();
			after_hit();
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		// Requires a Button on this object; its interactable state follows the money check in
		// Update.
		if (GetComponent<Button>().IsInteractable()) {
			hitme();
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
	}

	public void OnDrag(PointerEventData eventData) {
	}

	public void OnBeginDrag(PointerEventData eventData) {
	}

	public void OnPointerDown(PointerEventData eventData) {
	}
}
