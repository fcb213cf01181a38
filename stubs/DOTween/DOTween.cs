// Stand-in for DOTween (DG.Tweening): the Transform tweens src calls, moving over their duration on the engine's frame loop (default ease OutQuad).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	class Tween
	{
		internal Transform target;
		internal float duration;
		internal float elapsed;
		internal Action<float> apply;
	}

	public static class ShortcutExtensions
	{
		// Callers never snap to whole numbers.
		public static void DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			// This stub ignores snapping and returns no tween, unlike DOTween, which rounds the
			// values to whole numbers when snapping is true and returns the tween.
			Vector3 start = target.position;
			Run(target, duration, p => target.position = Vector3.Lerp(start, endValue, OutQuad(p)));
		}

		public static void DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 start = target.localScale;
			Vector3 end = new Vector3(endValue, endValue, endValue);
			Run(target, duration, p => target.localScale = Vector3.Lerp(start, end, OutQuad(p)));
		}

		public static void DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion start = target.rotation;
			Quaternion end = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
			Run(target, duration, p => target.rotation = Quaternion.Lerp(start, end, OutQuad(p)));
		}

		public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion start = target.localRotation;
			Quaternion end = Quaternion.Euler(endValue.x, endValue.y, endValue.z);
			Run(target, duration, p => target.localRotation = Quaternion.Lerp(start, end, OutQuad(p)));
		}

		// Punches shake away from the start value and settle back on it: vibrato+1 half-waves, fading out.
		public static void DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			// This stub ignores elasticity, unlike DOTween, where it sets how far the shake swings
			// back past the start value.
			Vector3 start = target.localScale;
			Run(target, duration, p => target.localScale = start + punch * Punch(p, vibrato));
		}

		public static void DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			Vector3 start = target.localEulerAngles;
			Run(target, duration, p => target.localEulerAngles = start + punch * Punch(p, vibrato));
		}

		static float OutQuad(float p)
		{
			return p * (2f - p);
		}

		static float Punch(float p, int vibrato)
		{
			return p >= 1f ? 0f : (float)Math.Sin(Math.PI * (vibrato + 1) * p) * (1f - p);
		}

		static void Run(Transform target, float duration, Action<float> apply)
		{
			DOTweenComponent.Get().tweens.Add(new Tween { target = target, duration = duration, apply = apply });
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
