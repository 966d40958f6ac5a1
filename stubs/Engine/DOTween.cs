// Stand-in for DOTween (Demigiant): tweens of a Transform's position, scale and rotation that advance once a frame on
// game time (EngineHost.FrameTick) over their duration, with loops, relative values, delays, ids, OnComplete and Kill.
// Eases are approximated; start values are taken when a tween starts, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InOutQuint, OutCirc, InOutFlash }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { LocalAxisAdd }
	public delegate void TweenCallback();

	public abstract class Tween
	{
		static readonly List<Tween> running = new List<Tween>();
		internal Transform target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool relative, started, killed;
		internal object id;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;

		static Tween()
		{
			EngineHost.FrameTick += Step;
			EngineHost.Resetting += running.Clear;
		}

		internal void Init(Transform t, float d, Action b, Action<float> a)
		{
			target = t; duration = d; begin = b; apply = a;
			running.Add(this);
		}

		static void Step()
		{
			foreach (Tween tw in running.ToArray())
			{
				if (tw.killed) continue;
				if (tw.target == null || tw.target.gameObject == null) tw.killed = true;
				else if (tw.Advance(Time.deltaTime))
				{
					tw.killed = true;
					if (tw.onComplete != null) tw.onComplete();
				}
			}
			running.RemoveAll(tw => tw.killed);
		}

		// Moves the tween on by dt; true when its last loop has ended.
		bool Advance(float dt)
		{
			elapsed += dt;
			if (elapsed < delay) return false;
			if (!started) { started = true; begin(); }
			float e = elapsed - delay;
			int n = Math.Max(loops, 1);
			int loop = duration > 0 ? (int)(e / duration) : n;
			if (loops >= 0 && loop >= n)
			{
				apply(loopType == LoopType.Yoyo && n % 2 == 0 ? 0f : 1f);
				return true;
			}
			float p = (e - loop * duration) / duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
			apply(Eased(p));
			return false;
		}

		float Eased(float p)
		{
			switch (ease)
			{
				case Ease.Linear: case Ease.InOutFlash: return p;
				case Ease.InCubic: return p * p * p;
				case Ease.OutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
				case Ease.OutCirc: return (float)Math.Sqrt(1f - (p - 1f) * (p - 1f));
				case Ease.InOutQuad: return InOut(p, 2);
				case Ease.InOutCubic: return InOut(p, 3);
				case Ease.InOutQuint: return InOut(p, 5);
				default: return 1f - (1f - p) * (1f - p);
			}
		}

		static float InOut(float p, int power)
		{
			return p < 0.5f ? 0.5f * (float)Math.Pow(2f * p, power) : 1f - 0.5f * (float)Math.Pow(2f - 2f * p, power);
		}

		internal static int KillAll(object targetOrId)
		{
			int n = 0;
			foreach (Tween tw in running)
				if (tw.Running(targetOrId)) { tw.killed = true; n++; }
			return n;
		}

		internal static bool AnyRunning(object targetOrId)
		{
			return running.Exists(tw => tw.Running(targetOrId));
		}

		bool Running(object targetOrId)
		{
			return !killed && (Equals(id, targetOrId) || ReferenceEquals(target, targetOrId));
		}
	}

	public class Tweener : Tween { }

	public sealed class Sequence : Tween { }

	public static class DOTween
	{
		/// <summary>
		/// The complete argument is ignored in this stub: matching tweens are only marked killed
		/// and end where they stand, with no OnComplete, while DOTween given true first sends them
		/// to their end.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return Tween.KillAll(targetOrId);
		}

		public static bool IsTweening(object targetOrId)
		{
			return Tween.AnyRunning(targetOrId);
		}
	}

	public static class TweenExtensions
	{
		/// <summary>
		/// As in DOTween.Kill here, complete is ignored, unlike DOTween, which completes the tween
		/// first when it is true.
		/// </summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			t.killed = true;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float f)
		{
			return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
		}

		static Vector3 Sum(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		static Vector3 Get(Transform t, int what)
		{
			return what == 0 ? t.position : what == 1 ? t.localPosition : t.localScale;
		}

		static void Set(Transform t, int what, Vector3 v)
		{
			if (what == 0) t.position = v;
			else if (what == 1) t.localPosition = v;
			else t.localScale = v;
		}

		// what: 0 position, 1 localPosition, 2 localScale; jumps add an arc of the given height.
		static T To<T>(T tw, Transform t, int what, Vector3 to, float d, float jumpPower = 0f, int jumps = 0) where T : Tween
		{
			Vector3 from = default(Vector3), end = default(Vector3);
			tw.Init(t, d, () => { from = Get(t, what); end = tw.relative ? Sum(from, to) : to; }, f =>
			{
				Vector3 v = Lerp(from, end, f);
				if (jumps > 0) { float k = f * jumps % 1f; v.y += jumpPower * 4f * k * (1f - k); }
				Set(t, what, v);
			});
			return tw;
		}

		// Punch and shake wander around the start value and end on it.
		static Tweener Around(Transform t, int what, Vector3 size, float d, int vibrato)
		{
			Tweener tw = new Tweener();
			Vector3 from = default(Vector3);
			tw.Init(t, d, () => from = Get(t, what), f =>
			{
				float w = (float)Math.Sin(f * Math.PI * Math.Max(vibrato, 1)) * (1f - f);
				Set(t, what, Sum(from, new Vector3(size.x * w, size.y * w, size.z * w)));
			});
			return tw;
		}

		/// <summary>
		/// Snapping is ignored in this stub, as in DOLocalMove and the jumps; DOTween rounds the
		/// values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(new Tweener(), target, 0, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(new Tweener(), target, 1, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(new Tweener(), target, 2, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return To(new Tweener(), target, 2, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return To(new Sequence(), target, 0, endValue, duration, jumpPower, numJumps);
		}

		public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return To(new Sequence(), target, 1, endValue, duration, jumpPower, numJumps);
		}

		// Rotations add the given angles (LocalAxisAdd, the only mode the scripts use).
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Tweener tw = new Tweener();
			float done = 0f;
			tw.Init(target, duration, () => done = 0f, f =>
			{
				target.Rotate(endValue.x * (f - done), endValue.y * (f - done), endValue.z * (f - done));
				done = f;
			});
			return tw;
		}

		/// <summary>
		/// Vibrato and elasticity are ignored: one damped sine swing is played, where DOTween
		/// vibrates vibrato times with the given elasticity.
		/// </summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return Around(target, 2, punch, duration, 1);
		}

		/// <summary>
		/// Randomness, snapping and fadeOut are ignored; the offset follows a damped sine along a
		/// fixed direction, unlike DOTween's random shake.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			return Around(target, 0, new Vector3(strength, strength, 0f), duration, vibrato);
		}
	}
}
