// Stand-in for DOTween's tweens and delayed calls: they run on the engine's frames through one hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// This stub has only two eases, while DOTween has many more, such as InQuad, OutBack and
	/// Elastic; OutQuad is the default in both.
	/// </summary>
	public enum Ease { Linear, OutQuad }

	public class Tween
	{
		internal float delay, duration, elapsed;
		internal bool begun, reached, active = true;
		internal Ease ease = Ease.OutQuad;
		internal object target;
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		internal void advance(float dt)
		{
			elapsed += dt;
			float past = elapsed - delay + 0.0001f;
			if (reached || past < 0) return;
			if (!begun) { begun = true; begin?.Invoke(); }
			float t = duration > 0 ? Math.Min(1f, past / duration) : 1f;
			apply?.Invoke(ease == Ease.OutQuad ? t * (2 - t) : t);
			reached = t >= 1;
		}

		internal void step(float dt)
		{
			if (target is Object o && !o) { active = false; return; }
			advance(dt);
			if (reached) finish();
		}

		void finish() { active = false; onComplete?.Invoke(); }

		public void Kill(bool complete = false)
		{
			if (!active) return;
			if (!complete) { active = false; return; }
			advance(delay + duration);
			finish();
		}
	}

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static Runner runner;

		class Runner : MonoBehaviour
		{
			void Update() { DOTween.update(); }
		}

		internal static T add<T>(T t) where T : Tween
		{
			if (!runner)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			tweens.Add(t);
			return t;
		}

		static void update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active) continue;
				try { t.step(dt); }
				// As DOTween's safe mode: an error inside a tween or its callback is a warning, and the others go on.
				catch (Exception e) { t.active = false; Debug.LogWarning("An error inside a tween callback was silently taken care of: " + e.GetType().Name + ": " + e.Message); }
			}
			tweens.RemoveAll(t => !t.active);
		}

		public static void Clear(bool destroy = false)
		{
			foreach (Tween t in tweens) t.active = false;
			tweens.Clear();
			if (destroy && runner) { Object.Destroy(runner.gameObject); runner = null; }
		}
	}

	public static class DOVirtual
	{
		// The engine has no time scale, so every call runs on Time.deltaTime whatever ignoreTimeScale says.
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.add(new Tween { delay = delay, apply = k => callback() });
		}
	}
}
