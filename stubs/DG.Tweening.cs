// Stand-in for DOTween (DG.Tweening, DG.Tweening.Core): tweens interpolate over their duration in the stand-in frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public abstract class ABSSequentiable { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset = 0, Linear = 1, InQuad = 5, OutQuad = 6, InOutQuad = 7 }

	public abstract class Tween : Core.ABSSequentiable
	{
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool active = true;
		internal abstract bool Apply(float t);
		public bool IsActive() => active;
	}

	public class Tweener : Tween
	{
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Vector3 start, end;
		internal UnityEngine.Object target;
		bool started;

		internal override bool Apply(float t)
		{
			if (UnityEngine.Object.IsNull(target)) return false;
			if (!started) { started = true; start = getter(); }
			setter(Vector3.Lerp(start, end, t));
			return true;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static void Tick(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active) continue;
				t.elapsed += dt;
				float p = t.duration > 0 ? Math.Min(1f, t.elapsed / t.duration) : 1f;
				bool alive = false;
				Messages.Guard(() => alive = t.Apply(Evaluate(t.ease, p)));
				if (!alive) { t.active = false; continue; }
				if (p < 1f) continue;
				t.active = false;
				if (t.onComplete != null) Messages.Guard(() => t.onComplete());
			}
			tweens.RemoveAll(t => !t.active);
		}

		static float Evaluate(Ease e, float p)
		{
			switch (e)
			{
				case Ease.Linear: return p;
				case Ease.InQuad: return p * p;
				case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
				default: return 1 - (1 - p) * (1 - p);
			}
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// snapping is ignored in this stub; DOTween rounds the moved values to whole numbers when
		/// it is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var t = new Tweener { target = target, getter = () => target.position, setter = v => target.position = v, end = endValue, duration = duration };
			DOTween.tweens.Add(t);
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active) return;
			if (complete) { t.Apply(1f); t.onComplete?.Invoke(); }
			t.active = false;
		}
	}
}
