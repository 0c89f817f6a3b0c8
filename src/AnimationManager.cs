/*
 * Drives one character's animation and movement as a state machine that stores the current state
 * method in the animationState delegate. Update calls that delegate every frame, or Fun once end
 * is set. Each state plays an Animator state and hands over to the next state when the looped
 * normalized time passes a threshold. Move steers the CharacterController toward target, and
 * FixedUpdate feeds the measured speed into the Animator. The onetime flag is shared by the
 * states: Idle clears it and the others set it, and while it is clear a non-bot character on a
 * team other than 1 switches to Shoot when the ball comes within atk_distance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager :MonoBehaviour {

	/// <summary>
	/// Signature of every state method that animationState can hold.
	/// </summary>
	public delegate void AnimationHandle ();
	public AnimationHandle animationState;
	public Text txt;
	public action move;
	public action idle;
	public action cast;
	public action death;
	public action fun;
	public CharacterController car;
	public string state;
	public GameObject ball;
	/// <summary>
	/// The Animator used by every state; Start fills it from this GameObject.
	/// </summary>
	public Animator aninme;
	public string last_state;
	public bool onetime;
	public AnimationManager partenaire;
	public Transform startpos;
	public Transform service_pos;
	public bool jesers;
	public int team;
	public float main_force;
	public GameObject main_left;
	public GameObject main_right;
	public GameObject target;
	public GameObject target_base;
	public float speed=0.5f;
	public bool bot;
	public GameObject obj_prop;
	public Vector3 calcul_velocity;
	public Vector3 last_pos;
	public float Magnitude;
	public bool service_reussit;
	public bool mirroir;
	public float atk_distance;
	public bool end;
	/// <summary>
	/// Index of the victory animation (1 to 4) that Fun picks.
	/// </summary>
	int win=1;
	public void FixedUpdate() {
		// Velocity is derived from the position change since the last physics step; inside
		// FixedUpdate, Time.deltaTime gives the fixed step.
		calcul_velocity =(transform.position - last_pos) / Time.deltaTime;
		Magnitude=calcul_velocity.magnitude;
		last_pos = transform.position;
		// Smooths the Animator parameter toward the measured speed. At a 0.02 s step the blend
		// factor is 0.3, so a jump from 0 to 10 reads 3 after one step.
		aninme.SetFloat("Magnitude",Mathf.Lerp(aninme.GetFloat("Magnitude"),Magnitude,Time.deltaTime*15));

	}
	void Start () {
		
		this.aninme = this.gameObject.GetComponent<Animator>();
		ball=easy.me.ball.transform.gameObject;
		this.car = this.GetComponent<CharacterController>();
		// Keeps the CharacterController from colliding with the ball.
		Physics.IgnoreCollision(easy.me.ball.GetComponent<Collider>(), this.car);
		// Gives Update a state to call from the first frame.
		this.animationState = this.Idle;
	}

	public void resestpos() {
		// Only the serving player of the serving team goes to service_pos and holds the ball
		// there. Everyone else goes back to startpos and starts moving.
		if (this.jesers&&team==easy.me.service_team) {
			this.transform.position = this.service_pos.position;
			this.transform.rotation = this.service_pos.rotation;
			ball.SendMessage("active", false,SendMessageOptions.DontRequireReceiver);
			// Places the ball 1 unit in front of the server and 2 units up, and removes its
			// velocity and gravity so it hangs there until served.
			ball.transform.position = this.transform.position + this.transform.forward * 1f + new Vector3(0, 2, 0);
			easy.me.ball.velocity = Vector3.zero;
			easy.me.ball.useGravity = false;
			this.animationState = this.Idle;
		} else {
			this.transform.position = this.startpos.position;
			this.transform.rotation = this.startpos.rotation;

			this.animationState = this.Move;
		}
			
	}
	// Update is called once per frame
	void Update () {

		this.txt.text = state;
		// This local shadows the field of the same name and is true when the character stands at a
		// greater x than the ball.
		bool mirroir = false;
		if (transform.position.x > ball.transform.position.x) {
			mirroir = true;
		} else {
			mirroir = false;
		}
		if (aninme != null) {
			aninme.SetBool ("mirroir", mirroir);
		}
		if (this.animationState != null) {
			if (!end) {
				this.animationState ();
			} else {
				this.Fun ();
			}
		}
		// Before the automatic Shoot can fire again, Idle must first clear onetime.
		if (!bot && !onetime) {
			float dist = Vector3.Distance (ball.transform.position, transform.position);
			if (dist < this.atk_distance) {
				if(team!=1){
				animationState = this.Shoot;
				}
			}
		}

	}

	public void Play(){
		if (!easy.me.service) {
			animationState = this.Shoot;
			this.gameObject.BroadcastMessage ("Action", true, SendMessageOptions.DontRequireReceiver);
			// Cancelling first restarts the 0.5 s timer when Play is called repeatedly, so Action
			// false is sent 0.5 s after the last call.
			CancelInvoke ("after");
			Invoke ("after", 0.5f);
		
		}else {
			animationState = this.Service;
			this.gameObject.BroadcastMessage ("Action", true, SendMessageOptions.DontRequireReceiver);
			// The service branch only cancels a pending after and schedules none, so Action stays
			// true.
			CancelInvoke ("after");
		}
	}

	public void Service() {
		this.state = "Service";
		if(!onetime){
			onetime=true;
		}
		this.aninme.Play("Base Layer.service");
		// Taking the fractional part of normalizedTime tests progress within the current loop.
		// Past 80% of it, and once the service flag is clear, the character starts moving.
		if(this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.8f&&!easy.me.service){
			animationState = this.Move;}

	}
		public void after(){
		this.gameObject.BroadcastMessage ("Action", false, SendMessageOptions.DontRequireReceiver);
	}
	public void change_state() {
		animationState = this.Move;
	}

	public void Idle() {
		this.state = "Idle";
		this.onetime=false;
		this.aninme.Play("Base Layer.idle");
		if(this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.8f&&!easy.me.service){
			animationState = this.Move;}
	}
		
	public void Fun() {
		this.state = "win";
		// Entering Fun picks anew, whatever Move or Shoot left in onetime; the pick is kept after.
		if (!end) onetime = false;
		end=true;
		if (!onetime) {
			onetime = true;
			// The int overload excludes the upper bound, so this picks win1 to win4.
			win = UnityEngine.Random.Range (1, 5);
		}
		aninme.Play ("Base Layer.win"+win.ToString());
	}

	public void def() {
		this.state = "def";
		if (!onetime) {
			onetime = true;
				
		}
		aninme.Play ("Base Layer.fire");
		if (this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.77f){
			animationState = this.Move;
		}

	}
	public void pass() {
		this.state = "pass";
		if (!onetime) {
			onetime = true;

		}
		aninme.Play ("Base Layer.Roar");
		if (this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.77f){
			animationState = this.Move;
		}

	}

	public void Shoot() {
		this.state = "shoot";
		if (!onetime) {
			onetime = true;
			if (transform.position.x > ball.transform.position.x) {
				aninme.Play ("Base Layer.shoot2");
			} else {
				aninme.Play ("Base Layer.shoot");
			}

		}
		// For team 1, the shot animation is chosen again every frame, following the ball's side,
		// instead of only on entry.
		if(team==1){
			if (transform.position.x > ball.transform.position.x) {
				aninme.Play ("Base Layer.shoot2");
			} else {
				aninme.Play ("Base Layer.shoot");
			}}

		// Shoot returns to Idle rather than Move, so onetime is cleared again.
		if (this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.8f){
			animationState = this.Idle;
		}

	}
	public void atk() {
		this.state = "atk";
		aninme.Play ("Base Layer.jump");
		if (this.aninme.GetCurrentAnimatorStateInfo(0).normalizedTime%1>0.77f){
			animationState = this.Move;
		}
	}

	public void Move() {
		if (!onetime) {
			onetime = true;
		}
		this.state = "Move";
		Vector3 direction = target.transform.position - transform.position;
		// The angle is 0 to 180 degrees. Under 5 runs forward, over 90 runs backward, and anything
		// between strafes toward the target's x side. At 45 degrees with the target at a greater
		// x, "left" plays.
		float angle = Vector3.Angle(direction,transform.forward);
		Vector3 to = target.transform.position;
		Vector3 from = transform.position;

		// Only this position is flattened; the target keeps its y, so its height counts in dist.
		from.y = 0;
		float dist = Vector3.Distance (to, from);
		if (angle < 5f) {
				this.aninme.Play ("Base Layer.run");
		} else {
			if (angle > 90f) {
				this.aninme.Play ("Base Layer.runback");
			} else {
				if (target.transform.position.x > transform.position.x) {
					this.aninme.Play ("Base Layer.left");
				} else {
					this.aninme.Play ("Base Layer.right");
				}
			}
		}
		direction.y = 0;
		direction = Vector3.Normalize (direction);


			// Within 0.2 units the character stops and goes to Idle.
			if (dist > 0.2f) {
				this.car.Move (direction * speed * Time.deltaTime);
			} else {
				animationState = this.Idle;
			}
	}
	private bool jesuisdanslebonterrain() {
		bool good = false;
		// Team 1 belongs at z < -1 and the other team at z > 1. A character between -1 and 1
		// counts as out for both.
		if (this.team == 1) {
			if (transform.position.z < -1) {
				good = true;
			}
		} else {
			if (transform.position.z > 1) {
				good = true;
			}
		}
		return good;
	}
	public void CriticalAttack() {

	}

	public void TakeAttack() {

	}

	public void Cast() {

	}

	public void Death() {

	}

	/// <summary>
	/// Serializable so the action fields show up in the Inspector.
	/// </summary>
	[System.Serializable]
	public class action {
		public AnimationClip animation;
		public string animation_name;
		public float speedAnimation=1;

	}
}
