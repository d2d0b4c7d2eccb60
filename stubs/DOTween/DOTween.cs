// Stand-in for DOTween (DG.Tweening): tweens run on the engine clock (scaled time) whatever their target's active state; a destroyed target's tween stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutSine, OutExpo }

	public class Tween
	{
		internal static List<Tween> running = new List<Tween>();
		public TweenCallback onComplete;
		internal UnityEngine.Object target;
		internal Ease ease;
		internal float duration, elapsed;
		internal Action<float> apply;

		// Advances by dt; true once it has ended (onComplete called).
		internal bool Step(float dt)
		{
			elapsed += dt;
			float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			apply(ease == Ease.OutSine ? (float)Math.Sin(t * Math.PI / 2) : ease == Ease.OutExpo ? (t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t)) : t);
			if (t < 1f) return false;
			if (onComplete != null) onComplete();
			return true;
		}

		// Each engine frame, after the Updates.
		internal static void Tick(float dt)
		{
			foreach (Tween t in running.ToArray())
				if (!t.target || t.Step(dt)) running.Remove(t);
		}
	}

	public class Tweener : Tween { }

	public static class ShortcutExtensions
	{
		/// <summary>
		/// The start value is read here, when the tween is made; DOTween reads it when the tween
		/// starts up.
		/// </summary>
		static Tweener Run(Component target, float from, float to, float duration, Action<float> set)
		{
			// The ease stays Linear unless SetEase is called, while DOTween's own default ease is
			// OutQuad.
			var t = new Tweener { duration = duration, target = target };
			t.apply = k => set(from + (to - from) * k);
			Tween.running.Add(t);
			return t;
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return Run(target, target.localPosition.y, endValue, duration, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; });
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Run(target, target.color.a, endValue, duration, a => { Color c = target.color; c.a = a; target.color = c; });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}
	}
}
