/*
 * An animator state behaviour that forwards state events to the Basic_anim found under the
 * animator's root. When action is still null, a callback only looks it up and returns, so that
 * first callback's work is skipped. Afterwards, enter, update and exit call methods named by the
 * make_* enum values and the optional call_* strings, then Every_Start, Every_Update or Every_End.
 * It also turns easy.me.IkPass off for the state's duration and can feed action.Magnitude to the
 * animator.
 */
using UnityEngine;

public class start : StateMachineBehaviour {

	public Basic_anim action;
	public float after;
	public Basic_anim.Imake iam;
	public string choice;
	public int rand;
	public Basic_anim.EMenuMode make_start;
	public Basic_anim.EMenuMode make_update;
	public Basic_anim.EMenuMode make_exit;
	public bool resest_onetime;
	public bool magnitude;
	public bool back_in_pos;
	public Basic_anim.Anim check;
	public bool miroir;
	public string inverse;
	public bool IkPass;
	public string call_start = string.Empty;
	public string call_update = string.Empty;
	public string call_end = string.Empty;
	public bool canmove = true;

	public void Start() {
	}

	/// <summary>
	/// Clears the eight direction bool parameters on the given animator.
	/// </summary>
	public void resest_bool(Animator meca) {
		meca.SetBool("Left", false);
		meca.SetBool("Right", false);
		meca.SetBool("Up", false);
		meca.SetBool("Down", false);
		meca.SetBool("DownRight", false);
		meca.SetBool("DownLeft", false);
		meca.SetBool("UpLeft", false);
		meca.SetBool("UpRight", false);
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// On the first entry only the lookup happens, so make_start, call_start and Every_Start
		// are skipped that time.
		if (action == null) {
			action = animator.gameObject.transform.root.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}

		if (back_in_pos) {
			easy.me.back_in_pose();
		}

		// inverse names a bool parameter that is cleared on entry.
		if (inverse != string.Empty) {
			animator.SetBool(inverse, false);
		}

		// The enum's name is used as a method name, so Basic_anim needs a method named after each
		// value used.
		action.make = iam.ToString();
		action.Invoke(make_start.ToString(), 0f);
		if (call_start != string.Empty) {
			action.Invoke(call_start, 0f);
		}

		if (resest_onetime) {
			action.onetime = false;
		}

		action.toutletemps = check;
		action.Every_Start();

		Debug.Log("OnSTate " + make_start.ToString());

		// Restored in OnStateExit, but only while action is already set there.
		if (IkPass) {
			easy.me.IkPass = false;
		}

		// A check with an energy cost zeroes the "energie" parameter on entry.
		if (check.Energie_cost != 0) {
			animator.SetInteger("energie", 0);
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (action == null) {
			action = animator.gameObject.transform.root.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}

		// Update routes through change_action instead of Invoke.
		action.change_action(make_update.ToString());
		if (call_update != string.Empty) {
			action.Invoke(call_update, 0f);
		}
		action.Every_Update();

		if (magnitude) {
			animator.SetFloat("magnitude", action.Magnitude);
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (action == null) {
			action = animator.gameObject.transform.root.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}

		action.Invoke(make_exit.ToString(), 0f);
		if (call_end != string.Empty) {
			action.Invoke(call_end, 0f);
		}
		action.Every_End();

		if (IkPass) {
			easy.me.IkPass = true;
		}
	}

	/// <summary>
	/// Unlike the others, this lookup does not return early, though nothing follows it.
	/// </summary>
	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (action == null) {
			action = animator.gameObject.transform.root.gameObject.GetComponentInChildren<Basic_anim>();
		}
	}

	public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// These three search from the animator's own object rather than its root, so they can find
		// a different Basic_anim or none.
		if (action == null) {
			action = animator.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
		if (action == null) {
			action = animator.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}
	}

	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
		if (action == null) {
			action = animator.gameObject.GetComponentInChildren<Basic_anim>();
			return;
		}
	}
}
