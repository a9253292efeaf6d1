// Stand-in for HOTween (Holoville.HOTween), which cannot be had here: only the members that src/ calls.
// A path tween moves the position along the path's points, advanced by the engine's frame step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public List<Vector3> points = new List<Vector3>();

		public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path { points = points.ToArray() }; }
	}
}

namespace Holoville.HOTween
{
	public enum LoopType { Yoyo }

	public enum EaseType { Linear }

	public class PlugVector3Path
	{
		internal Vector3[] points;

		public PlugVector3Path Is2D(bool is2D) { return this; }
	}

	public class TweenParms
	{
		internal PlugVector3Path path;
		internal int loops = 1;

		public TweenParms Prop(string propertyName, PlugVector3Path plugin)
		{
			path = plugin;
			return this;
		}

		public TweenParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			return this;
		}

		public TweenParms Ease(EaseType easeType) { return this; }
	}

	public class Tweener
	{
		public bool isPaused;

		public void Pause() { isPaused = true; }
		public void Play() { isPaused = false; }
	}

	public static class HOTween
	{
		// Back and forth along the points, one way each duration; loops -1 is forever.
		public static Tweener To(Transform target, float duration, TweenParms parms)
		{
			var tweener = new Tweener();
			Vector3[] p = parms.path.points;
			float elapsed = 0;
			Engine.tickers.Add(() =>
			{
				if (target == null) return true;
				if (tweener.isPaused) return false;
				elapsed += Time.deltaTime;
				int loop = (int)(elapsed / duration);
				bool done = parms.loops >= 0 && loop >= parms.loops;
				float f = done ? 1 : elapsed / duration - loop;
				if (done ? parms.loops % 2 == 0 : loop % 2 == 1) f = 1 - f;
				float at = f * (p.Length - 1);
				int i = Math.Min((int)at, p.Length - 2);
				target.position = p[i] + (p[i + 1] + p[i] * -1) * (at - i);
				return done;
			});
			return tweener;
		}
	}
}
