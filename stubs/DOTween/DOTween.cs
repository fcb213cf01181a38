// Stand-in for DOTween (DG.Tweening): the Transform tweens src calls, moving over their duration on the engine's frame loop (default ease OutQuad).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal Transform target;
		internal float duration;
		internal float elapsed;
		internal Action<float> apply;
	}

	public class Tweener : Tween
	{
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = target.position;
			return Run(target, duration, p =>
			{
				Vector3 v = Vector3.Lerp(start, endValue, OutQuad(p));
				target.position = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 start = target.localScale;
			Vector3 end = new Vector3(endValue, endValue, endValue);
			return Run(target, duration, p => target.localScale = Vector3.Lerp(start, end, OutQuad(p)));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion start = target.rotation;
			Quaternion end = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
			return Run(target, duration, p => target.rotation = Quaternion.Lerp(start, end, OutQuad(p)));
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion start = target.localRotation;
			Quaternion end = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
			return Run(target, duration, p => target.localRotation = Quaternion.Lerp(start, end, OutQuad(p)));
		}

		// Punches shake away from the start value and settle back on it: vibrato+1 half-waves, fading out.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			Vector3 start = target.localScale;
			return Run(target, duration, p => target.localScale = start + punch * Punch(p, vibrato));
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			Vector3 start = target.localEulerAngles;
			return Run(target, duration, p => target.localEulerAngles = start + punch * Punch(p, vibrato));
		}

		static float OutQuad(float p)
		{
			return p * (2f - p);
		}

		static float Punch(float p, int vibrato)
		{
			return p >= 1f ? 0f : (float)Math.Sin(Math.PI * (vibrato + 1) * p) * (1f - p);
		}

		static Tweener Run(Transform target, float duration, Action<float> apply)
		{
			Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
			DOTweenComponent.Get().tweens.Add(tween);
			return tween;
		}
	}

	// The "[DOTween]" object that advances every running tween once a frame by Time.deltaTime.
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		internal readonly List<Tween> tweens = new List<Tween>();

		internal static DOTweenComponent Get()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenComponent>();
			}
			return instance;
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.target == null)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float p = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
				tween.apply(p);
				if (p >= 1f)
				{
					tweens.Remove(tween);
				}
			}
		}
	}
}
