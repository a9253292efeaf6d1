// Stand-in for DOTween (DG.Tweening), which cannot be had here: only the members that src/ calls.
// Each tween is advanced by the engine's frame step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { OutBack }

	public class Tween
	{
		internal float duration;
		internal Action<float> apply;
		float elapsed;
		bool outBack;
		readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();

		internal Tween() { Engine.tickers.Add(Tick); }

		bool Tick()
		{
			elapsed += Time.deltaTime;
			float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
			if (apply != null) apply(outBack ? OutBack(t - 1) : t);
			while (callbacks.Count > 0 && callbacks[0].Key <= elapsed)
			{
				TweenCallback callback = callbacks[0].Value;
				callbacks.RemoveAt(0);
				callback();
			}
			return t >= 1 && callbacks.Count == 0;
		}

		static float OutBack(float t) { return t * t * (2.70158f * t + 1.70158f) + 1; }

		public Tween SetEase(Ease ease)
		{
			outBack = ease == Ease.OutBack;
			return this;
		}

		/// <summary>
		/// Each call adds another callback, fired once elapsed reaches the duration at the time of
		/// the call. Real DOTween keeps a single OnComplete callback, replaced by each call, and
		/// fires it at the end.
		/// </summary>
		public Tween OnComplete(TweenCallback action)
		{
			callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, action));
			return this;
		}
	}

	public class Sequence : Tween
	{
		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			OnComplete(callback);
			return this;
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMoveY(this Transform target, float endValue, float duration)
		{
			float from = target.position.y;
			return new Tween { duration = duration, apply = t => target.position = new Vector3(target.position.x, from + (endValue - from) * t, target.position.z) };
		}
	}
}
