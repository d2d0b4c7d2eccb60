// Stand-in for DOTween (DG.Tweening): each tween runs on a hidden component of its target, on scaled engine time.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutSine, OutExpo }

	public class Tween
	{
		public TweenCallback onComplete;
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
	}

	public class Tweener : Tween { }

	internal class TweenRunner : MonoBehaviour
	{
		internal Tween tween;

		void Update()
		{
			if (tween.Step(Time.deltaTime)) Destroy(this);
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Run(GameObject target, float from, float to, float duration, Action<float> set)
		{
			var t = new Tweener { duration = duration };
			t.apply = k => set(from + (to - from) * k);
			target.AddComponent<TweenRunner>().tween = t;
			return t;
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return Run(target.gameObject, target.localPosition.y, endValue, duration, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; });
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Run(target.gameObject, target.color.a, endValue, duration, a => { Color c = target.color; c.a = a; target.color = c; });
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
