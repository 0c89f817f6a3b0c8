// Plain stand-in of Unity's Animator: no animation is sampled. It keeps the current state and its
// time, the parameters, and calls the StateMachineBehaviours that the host attaches to a state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int fullPathHash, shortNameHash;
		public float normalizedTime, length, speed;
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}


	public class Animator : Behaviour
	{
		public float speed = 1;
		public bool applyRootMotion;
		internal string state = "Base Layer.idle";
		internal float stateTime;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Dictionary<string, int> ints = new Dictionary<string, int>();
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// host-side: state lengths in seconds (one second when not given) and attached behaviours.
		public Dictionary<string, float> lengths = new Dictionary<string, float>();
		public List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();

		/// <summary>
		/// The hash numbers differ from those of Unity's own StringToHash, so a hash made here
		/// matches only other hashes made by this stub.
		/// </summary>
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
		static string Full(string s) { return s.Contains(".") ? s : "Base Layer." + s; }

		// host-side: attaches a behaviour to a state (as the Animator window does).
		public void AddBehaviour(string stateName, StateMachineBehaviour b) { behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(Full(stateName), b)); }
		// host-side: the current state's full name.
		public string currentState { get { return state; } }

		float Length(string s) { float l; return lengths.TryGetValue(s, out l) || lengths.TryGetValue(s.Substring(s.IndexOf('.') + 1), out l) ? l : 1f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			float len = Length(state);
			return new AnimatorStateInfo { fullPathHash = StringToHash(state), shortNameHash = StringToHash(state.Substring(state.IndexOf('.') + 1)), length = len, normalizedTime = stateTime / len, speed = speed };
		}
		IEnumerable<StateMachineBehaviour> Of(string s) { return behaviours.Where(b => b.Key == s).Select(b => b.Value).ToList(); }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		/// <summary>
		/// The layer argument is ignored and behaviours always get layer 0. Unity plays the state
		/// on the given layer.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			var s = Full(stateName);
			if (s == state)
			{
				if (!float.IsNegativeInfinity(normalizedTime)) stateTime = normalizedTime * Length(s);
				return;
			}
			var old = state;
			// Exit and enter callbacks run at once inside Play in this stub. Unity runs them
			// during the animator's next update.
			foreach (var b in Of(old)) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			state = s;
			stateTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * Length(s);
			foreach (var b in Of(s)) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		// Called by the frame loop: time passes and the state's behaviours get OnStateUpdate.
		internal void Advance(float dt)
		{
			stateTime += dt * speed;
			foreach (var b in Of(state)) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		/// <summary>
		/// Parameters are only stored and no transition reads them, so the state changes only
		/// through Play. In Unity, the controller's transitions act on them.
		/// </summary>
		public void SetFloat(string n, float v) { floats[n] = v; }
		public float GetFloat(string n) { float v; return floats.TryGetValue(n, out v) ? v : 0; }
		public void SetInteger(string n, int v) { ints[n] = v; }
		public int GetInteger(string n) { int v; return ints.TryGetValue(n, out v) ? v : 0; }
		public void SetBool(string n, bool v) { bools[n] = v; }
		public bool GetBool(string n) { bool v; return bools.TryGetValue(n, out v) && v; }
	}
}
