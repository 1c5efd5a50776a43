// Stand-in for DOTween's shortcut methods (DOScale, DOMove, DOFade, ...): each tweens one value of its target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener to<T>(object target, Func<T> get, Action<T> set, T end, float d, Func<T, T, float, T> lerp)
		{
			T s = default;
			Tweener tw = DOTween.add(new Tweener { target = target, duration = d, begin = () => s = get(), apply = k => set(k >= 1 ? end : lerp(s, end, k)) });
			if (d <= 0) tw.advance(0);
			return tw;
		}

		static float lerp(float a, float b, float k) { return a + (b - a) * k; }
		static Vector3 lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }
		static Vector2 lerp(Vector2 a, Vector2 b, float k) { return a + (b - a) * k; }
		static float angle(float a, float b, float k) { return a + (((b - a) % 360 + 540) % 360 - 180) * k; }

		static Tweener fade(object target, Func<Color> get, Action<Color> set, float end, float d)
		{
			return to(target, () => get().a, a => { Color c = get(); c.a = a; set(c); }, end, d, lerp);
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float d) { return to(t, () => t.localScale, v => t.localScale = v, end, d, lerp); }
		public static Tweener DOScale(this Transform t, float end, float d) { return t.DOScale(new Vector3(end, end, end), d); }
		public static Tweener DOMove(this Transform t, Vector3 end, float d) { return to(t, () => t.position, v => t.position = v, end, d, lerp); }
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float d) { return to(t, () => t.localPosition, v => t.localPosition = v, end, d, lerp); }

		public static Tweener DORotate(this Transform t, Vector3 end, float d)
		{
			return to(t, () => t.eulerAngles, v => t.eulerAngles = v, end, d, (a, b, k) => new Vector3(angle(a.x, b.x, k), angle(a.y, b.y, k), angle(a.z, b.z, k)));
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float d) { return to(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, d, lerp); }

		public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false)
		{
			return to(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(snapping ? (float)Math.Round(x) : x, t.anchoredPosition.y), end, d, lerp);
		}

		public static Tweener DOFade(this Graphic g, float end, float d) { return fade(g, () => g.color, c => g.color = c, end, d); }
		public static Tweener DOFade(this Material m, float end, float d) { return fade(m, () => m.color, c => m.color = c, end, d); }
		public static Tweener DOFade(this CanvasGroup g, float end, float d) { return to(g, () => g.alpha, a => g.alpha = a, end, d, lerp); }
		public static Tweener DOFillAmount(this Image i, float end, float d) { return to(i, () => i.fillAmount, f => i.fillAmount = f, end, d, lerp); }
		public static Tweener DOOrthoSize(this Camera c, float end, float d) { return to(c, () => c.orthographicSize, s => c.orthographicSize = s, end, d, lerp); }
	}
}
