// Small working replacement of DOTween (DG.Tweening), only what the scripts call: DOTween.Init and
// Sequence; Sequence Append / SetLoops / Play; Transform DOMove (snapping), DOMoveX, DOPunchScale and
// DORotate (RotateMode); Image DOColor. Tweens advance with game time (Time.deltaTime) from a hidden
// updater object ("[DOTween]") kept across scene loads and made again if it was destroyed. As in DOTween:
// a tween takes its start value when it starts running (standing alone: at once; in a Sequence: when its
// turn comes) and keeps it for every loop (each loop restarts from it); the ease is OutQuad (DOTween's
// default) for every tween; a tween ends exactly on its end value; a zero duration applies at once; a tween
// whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public static class DOTween
	{
		internal static List<Tween> running = new List<Tween>();
		static DOTweenUpdater updater;

		public static void Init() { EnsureUpdater(); }

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Run(s);
			return s;
		}

		// host-side (DOTween has it too): drops every tween; a test can start from none.
		public static int KillAll()
		{
			int n = running.Count;
			foreach (Tween t in running) t.killed = true;
			running.Clear();
			return n;
		}

		internal static void Run(Tween t)
		{
			EnsureUpdater();
			running.Add(t);
		}

		static void EnsureUpdater()
		{
			if (updater != null) return;
			var go = new GameObject("[DOTween]");
			updater = go.AddComponent<DOTweenUpdater>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}

		internal static void Update(float dt)
		{
			foreach (Tween t in running.ToArray())
			{
				if (t.killed) continue;
				if (!t.TargetsAlive()) t.killed = true;
				else t.Advance(dt);
			}
			running.RemoveAll(t => t.killed || t.complete);
		}
	}

	// The hidden updater: advances every running tween once a frame.
	public class DOTweenUpdater : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}

	public abstract class Tween
	{
		internal float duration;
		internal int loops = 1;
		internal int completedLoops;
		internal float position;
		internal bool complete, killed;

		internal abstract bool TargetsAlive();
		// Moves to that time of the current loop (0..duration).
		internal abstract void Goto(float time);
		// A new loop begins.
		internal virtual void Restart() { }

		internal void Advance(float dt)
		{
			if (duration <= 0)
			{
				Goto(0);
				complete = true;
				return;
			}
			position += dt;
			while (position >= duration)
			{
				Goto(duration);
				completedLoops++;
				if (loops >= 0 && completedLoops >= Math.Max(loops, 1)) { complete = true; return; }
				position -= duration;
				Restart();
			}
			Goto(position);
		}

		internal static float OutQuad(float t) { return -t * (t - 2); }
	}

	public static class TweenSettingsExtensions
	{
		// loops: how many times it plays; -1 forever.
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { return t; }
	}

	// One value going from its start to its end.
	public class Tweener : Tween
	{
		UnityEngine.Object target;
		Action begin;
		Action<float> apply;   // 0..1, eased; 1 sets the end value exactly
		bool begun;

		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
		}

		internal override bool TargetsAlive() { return target != null; }

		internal override void Goto(float time)
		{
			if (!begun) { begun = true; begin(); }
			apply(time >= duration ? 1 : OutQuad(time / duration));
		}

		// Standing alone, it starts at once; a zero duration lands on its end value at once.
		internal Tweener Start()
		{
			Goto(0);
			if (duration <= 0) complete = true;
			else DOTween.Run(this);
			return this;
		}

		// Taken into a Sequence: it waits for its turn and takes its start value then.
		internal void Adopt()
		{
			DOTween.running.Remove(this);
			begun = false;
			complete = false;
		}
	}

	public class Sequence : Tween
	{
		List<Tweener> tweens = new List<Tweener>();
		int reached;   // how many tweens of this loop have ended

		public Sequence Append(Tween t)
		{
			var tweener = t as Tweener;
			if (tweener == null) throw new NotSupportedException("This DOTween stand-in appends single tweens only");
			tweener.Adopt();
			tweens.Add(tweener);
			duration += tweener.duration;
			return this;
		}

		internal override bool TargetsAlive()
		{
			foreach (Tweener t in tweens) if (!t.TargetsAlive()) return false;
			return true;
		}

		internal override void Restart() { reached = 0; }

		internal override void Goto(float time)
		{
			float start = 0;
			for (int i = 0; i < tweens.Count; i++)
			{
				Tweener t = tweens[i];
				float end = start + t.duration;
				if (i < reached) { start = end; continue; }
				if (time >= end)
				{
					t.Goto(t.duration);
					reached = i + 1;
					start = end;
					continue;
				}
				t.Goto(time - start);
				return;
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.position, f =>
			{
				Vector3 v = f >= 1 ? endValue : Vector3.Lerp(from, endValue, f);
				if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
				target.position = v;
			}).Start();
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float from = 0;
			return new Tweener(target, duration, () => from = target.position.x, f =>
			{
				float x = f >= 1 ? endValue : Mathf.Lerp(from, endValue, f);
				if (snapping) x = Mathf.Round(x);
				Vector3 p = target.position;
				target.position = new Vector3(x, p.y, p.z);
			}).Start();
		}

		// Goes out towards start + punch and swings back past the start, vibrato times, dying away;
		// elasticity (0..1) scales the swings back. Ends on the start scale.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			Vector3 from = Vector3.one;
			int swings = Math.Max(vibrato, 1);
			float back = Mathf.Clamp01(elasticity);
			return new Tweener(target, duration, () => from = target.localScale, f =>
			{
				if (f >= 1) { target.localScale = from; return; }
				float wave = Mathf.Sin(f * swings * 2 * Mathf.PI);
				if (wave < 0) wave *= back;
				target.localScale = from + punch * (wave * (1 - f));
			}).Start();
		}

		// Fast: the shortest way to the rotation; FastBeyond360: the Euler angles themselves;
		// WorldAxisAdd / LocalAxisAdd: adds endValue (Euler angles) about the world / the object's own axes.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.identity;
			Vector3 fromEuler = Vector3.zero;
			// A whole turn ends where it began: the end value is taken modulo 360.
			Quaternion whole = Quaternion.Euler(new Vector3(endValue.x % 360, endValue.y % 360, endValue.z % 360));
			Action begin = () =>
			{
				from = mode == RotateMode.LocalAxisAdd ? target.localRotation : target.rotation;
				fromEuler = target.eulerAngles;
				to = mode == RotateMode.LocalAxisAdd ? from * whole : mode == RotateMode.WorldAxisAdd ? whole * from : Quaternion.Euler(endValue);
			};
			return new Tweener(target, duration, begin, f =>
			{
				if (mode == RotateMode.LocalAxisAdd) target.localRotation = f >= 1 ? to : from * Quaternion.Euler(endValue * f);
				else if (mode == RotateMode.WorldAxisAdd) target.rotation = f >= 1 ? to : Quaternion.Euler(endValue * f) * from;
				else if (mode == RotateMode.FastBeyond360) target.rotation = f >= 1 ? to : Quaternion.Euler(Vector3.Lerp(fromEuler, endValue, f));
				else target.rotation = f >= 1 ? to : Quaternion.Slerp(from, to, f);
			}).Start();
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			Color from = Color.white;
			return new Tweener(target, duration, () => from = target.color, f =>
			{
				target.color = f >= 1 ? endValue : Color.Lerp(from, endValue, f);
			}).Start();
		}
	}
}
