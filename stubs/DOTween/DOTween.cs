/*
 * Small working replacement for the DOTween tweening library (DG.Tweening), which no registry here
 * serves: only the members that this project calls, written from its callers. Tweens run on a
 * hidden "[DOTween]" object whose Update advances them by Time.deltaTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum LogBehaviour { ErrorsOnly }
	public enum LoopType { Yoyo }
	public enum Ease { OutQuad }
	public enum PathType { CatmullRom }
	public enum PathMode { Full3D }

	public static class DOTween
	{
		/// <summary>
		/// All three arguments are ignored, and this only creates the runner; DOTween itself
		/// applies them as its recycling, safe mode and logging settings.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			Running();
		}

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return new Tweener(getter, setter, endValue, duration);
		}

		public static Sequence Sequence()
		{
			Sequence sequence = new Sequence();
			Running().Add(sequence);
			return sequence;
		}

		// The running tweens, on the hidden object that is made the first time they are needed.
		internal static List<Tween> Running()
		{
			GameObject runner = GameObject.Find("[DOTween]");
			if (runner == null)
			{
				runner = new GameObject("[DOTween]");
				runner.AddComponent<DOTweenComponent>();
			}
			return runner.GetComponent<DOTweenComponent>().tweens;
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				tween.elapsed += Time.deltaTime;
				if (tween.Goto(tween.elapsed))
				{
					tweens.Remove(tween);
					tween.on_complete?.Invoke();
				}
			}
		}
	}

	public class Tween
	{
		internal float duration, elapsed, insert_time;
		internal int loops = 1;
		internal bool yoyo, relative, started;
		internal Action on_complete;

		/// <summary>
		/// Gives one loop's length; DOTween's Duration includes loops by default.
		/// </summary>
		public float Duration()
		{
			return duration;
		}

		/// <summary>
		/// These setters return Tween, where DOTween's generic ones return the caller's own type,
		/// such as Tweener or Sequence.
		/// </summary>
		public Tween SetRelative()
		{
			relative = true;
			return this;
		}

		// loops -1 repeats for ever.
		public Tween SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops;
			yoyo = loopType == LoopType.Yoyo;
			return this;
		}

		// OutQuad is the one ease here, and the default.
		public Tween SetEase(Ease ease)
		{
			return this;
		}

		public Tween OnComplete(Action action)
		{
			on_complete = action;
			return this;
		}

		// Moves to the given seconds from its start, loops included; true once the last loop is done.
		internal bool Goto(float position)
		{
			if (!started)
			{
				started = true;
				Begin();
			}
			bool complete = loops >= 0 && position >= duration * loops;
			int loop = complete ? loops - 1 : (int)(position / duration);
			float fraction = complete ? 1 : position / duration - loop;
			Apply(yoyo && loop % 2 == 1 ? 1 - fraction : fraction);
			return complete;
		}

		internal virtual void Begin()
		{
		}

		internal virtual void Apply(float fraction)
		{
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		Vector3 start, end;
		internal Vector3[] path;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
			DOTween.Running().Add(this);
		}

		internal override void Begin()
		{
			start = getter();
			if (relative)
			{
				end = start + end;
			}
			if (path != null)
			{
				path = new[] { start }.Concat(path).ToArray();
			}
		}

		internal override void Apply(float fraction)
		{
			float t = fraction * (2 - fraction);
			setter(path == null ? start + (end - start) * t : PathPoint(t));
		}

		// A Catmull-Rom curve from the start through the waypoints, its ends doubled as controls.
		Vector3 PathPoint(float t)
		{
			Vector3[] p = path;
			int segments = p.Length - 1;
			int i = Math.Min((int)(t * segments), segments - 1);
			float u = t * segments - i;
			Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, segments)];
			return p1 + ((p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f;
		}
	}

	// Places its tweens on its own timeline and drives them itself.
	public class Sequence : Tween
	{
		readonly List<Tween> tweens = new List<Tween>();
		float last_insert;

		public Sequence Append(Tween tween)
		{
			return Insert(duration, tween);
		}

		public Sequence Join(Tween tween)
		{
			return Insert(last_insert, tween);
		}

		public Sequence Insert(float atPosition, Tween tween)
		{
			DOTween.Running().Remove(tween);
			tween.insert_time = last_insert = atPosition;
			tweens.Add(tween);
			duration = Math.Max(duration, atPosition + tween.duration);
			return this;
		}

		internal override void Apply(float fraction)
		{
			float position = fraction * duration;
			foreach (Tween tween in tweens.Where(t => t.started || position >= t.insert_time))
			{
				tween.Goto(Math.Clamp(position - tween.insert_time, 0, tween.duration));
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(() => target.position, v => target.position = v, 0, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(() => target.position, v => target.position = v, 1, endValue, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Axis(() => target.localScale, v => target.localScale = v, 1, endValue, duration);
		}

		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
		{
			Tweener tween = target.DOMove(default, duration);
			tween.path = path;
			return tween;
		}

		// Tweens one axis alone, leaving the others as they are.
		static Tweener Axis(Func<Vector3> getter, Action<Vector3> setter, int axis, float endValue, float duration)
		{
			Vector3 end = default;
			end[axis] = endValue;
			return DOTween.To(() => { Vector3 v = default; v[axis] = getter()[axis]; return v; },
				v => { Vector3 now = getter(); now[axis] = v[axis]; setter(now); }, end, duration);
		}
	}
}
