// Small working replacement for the HOTween tween library (Holoville.HOTween), which no package
// registry serves. Only the members the project calls: it really interpolates float and Vector3
// fields or properties every frame, driven by a hidden component kept across level loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }

	public enum LoopType { Restart, Yoyo }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal List<bool> relative = new List<bool>();
		internal int loops = 1;
		internal LoopType loopType;
		internal float delay;
		internal Action onComplete;

		public TweenParms Prop(string propName, object endVal, bool isRelative)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			relative.Add(isRelative);
			return this;
		}

		/// <summary>Linear is the only ease the project uses.</summary>
		public TweenParms Ease(EaseType easeType) { return this; }

		public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

		public TweenParms OnComplete(Action function) { onComplete = function; return this; }

		public TweenParms Delay(float delay) { this.delay = delay; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal bool paused;
		internal Tweener next;
		object[] from, to;

		public void Kill() { HOTween.running.Remove(this); }

		/// <summary>Advances the tween; false once it has ended.</summary>
		internal bool Update(float deltaTime)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (unityTarget != null && unityTarget.destroyed) return false;
			elapsed += deltaTime;
			float time = elapsed - parms.delay;
			if (time < 0) return true;
			if (from == null)
			{
				from = new object[parms.props.Count];
				to = new object[parms.props.Count];
				for (int i = 0; i < from.Length; i++)
				{
					from[i] = Get(parms.props[i].Key);
					// Only float and Vector3 values are handled here, and any other end value goes
					// through Convert.ToSingle. HOTween itself also tweens ints, colors and other
					// types through its plug-ins.
					to[i] = parms.props[i].Value is Vector3 ? parms.props[i].Value : Convert.ToSingle(parms.props[i].Value);
					if (parms.relative[i]) to[i] = Lerp(from[i], to[i], 1, true);
				}
			}
			int loop = duration <= 0 ? 0 : (int)(time / duration);
			bool done = parms.loops >= 0 && (duration <= 0 || loop >= parms.loops);
			if (done) loop = Math.Max(parms.loops, 1) - 1;
			float fraction = done ? 1 : (time - loop * duration) / duration;
			if (parms.loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1 - fraction;
			for (int i = 0; i < from.Length; i++) Set(parms.props[i].Key, Lerp(from[i], to[i], fraction, false));
			if (!done) return true;
			if (parms.onComplete != null) parms.onComplete();
			if (next != null) next.paused = false;
			return false;
		}

		static object Lerp(object a, object b, float f, bool add)
		{
			if (a is Vector3) return add ? (Vector3)a + (Vector3)b : (Vector3)a + ((Vector3)b - (Vector3)a) * f;
			return add ? (float)a + (float)b : (float)a + ((float)b - (float)a) * f;
		}

		object Get(string name)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}

		void Set(string name, object value)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			if (p != null) p.SetValue(target, value);
			else target.GetType().GetField(name).SetValue(target, value);
		}
	}

	/// <summary>Appended tweens run one after another once the sequence plays.</summary>
	public class Sequence
	{
		readonly List<Tweener> tweens = new List<Tweener>();

		public void Append(Tweener tween)
		{
			tween.paused = true;
			if (tweens.Count > 0) tweens[tweens.Count - 1].next = tween;
			tweens.Add(tween);
		}

		public void Play()
		{
			if (tweens.Count > 0) tweens[0].paused = false;
		}
	}

	public static class HOTween
	{
		internal static List<Tweener> running = new List<Tweener>();
		static GameObject driver;

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (driver == null || driver.destroyed)
			{
				driver = new GameObject("HOTween");
				driver.AddComponent<HOTweenDriver>();
				UnityEngine.Object.DontDestroyOnLoad(driver);
			}
			Tweener tween = new Tweener { target = target, duration = duration, parms = parms };
			running.Add(tween);
			return tween;
		}

		class HOTweenDriver : MonoBehaviour
		{
			void Update()
			{
				foreach (Tweener tween in running.ToArray())
					if (!tween.paused && !tween.Update(Time.deltaTime)) running.Remove(tween);
			}
		}
	}
}
