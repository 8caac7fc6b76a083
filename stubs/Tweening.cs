// Stand-in for the DOTween library (DG.Tweening): a tween sets its end value at once and its completion callback runs at once.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear }

	public enum LoopType { Yoyo }

	public class Tween { }

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { return t; }

		// The tween has already finished, so the callback runs now.
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			action();
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		// Nothing is running to kill.
		public static int DOKill(this Component target, bool complete = false) { return 0; }

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			target.localScale = endValue;
			return new Tweener();
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			target.localPosition = endValue;
			return new Tweener();
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			target.sizeDelta = endValue;
			return new Tweener();
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			Color c = target.color;
			c.a = endValue;
			target.color = c;
			return new Tweener();
		}

		public static Tweener DOColor(this Outline target, Color endValue, float duration)
		{
			target.effectColor = endValue;
			return new Tweener();
		}
	}
}
