// Stand-in for DOTween (DG.Tweening), which needs Unity: sequences of intervals and rotations, with
// only the members the scripts in src/ call. Played tweens advance on the engine's frames, through an
// updater behaviour on the object "[DOTween]"; with no ease set, time runs linearly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum RotateMode
	{
		LocalAxisAdd
	}

	public class Tween
	{
		internal float duration;
		internal float elapsed;
		AnimationCurve ease;
		bool started;
		readonly Action onStart;
		readonly Action<float> onUpdate;

		internal Tween(float duration, Action onStart, Action<float> onUpdate)
		{
			this.duration = duration;
			this.onStart = onStart;
			this.onUpdate = onUpdate;
		}

		/// <summary>
		/// The curve maps the fraction of this tween's own timeline that has passed.
		/// </summary>
		public Tween SetEase(AnimationCurve curve)
		{
			ease = curve;
			return this;
		}

		public Tween Play()
		{
			DOTweenComponent.Run(this);
			return this;
		}

		internal void Goto(float time)
		{
			if (!started && onStart != null)
			{
				onStart();
			}
			started = true;
			float fraction = duration > 0 ? Mathf.Clamp01(time / duration) : 1f;
			Apply(ease != null ? ease.Evaluate(fraction) : fraction);
		}

		internal virtual void Apply(float fraction)
		{
			onUpdate(fraction);
		}
	}

	public class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

		internal Sequence() : base(0, null, null)
		{
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		public Sequence Append(Tween tween)
		{
			items.Add(new KeyValuePair<float, Tween>(duration, tween));
			duration += tween.duration;
			return this;
		}

		internal override void Apply(float fraction)
		{
			float time = fraction * duration;
			foreach (KeyValuePair<float, Tween> item in items)
			{
				if (time >= item.Key)
				{
					item.Value.Goto(time - item.Key);
				}
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence()
		{
			return new Sequence();
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// LocalAxisAdd adds endValue to the local angles the tween starts from.
		/// </summary>
		public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Vector3 from = Vector3.zero;
			return new Tween(duration, () => from = target.localEulerAngles, f => target.localEulerAngles = from + endValue * f);
		}
	}

	class DOTweenComponent : MonoBehaviour
	{
		static readonly List<Tween> playing = new List<Tween>();
		static DOTweenComponent instance;

		internal static void Run(Tween tween)
		{
			if (instance == null)
			{
				instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			playing.Add(tween);
		}

		void Update()
		{
			foreach (Tween tween in playing.ToArray())
			{
				tween.elapsed += Time.deltaTime;
				tween.Goto(tween.elapsed);
				if (tween.elapsed >= tween.duration)
				{
					playing.Remove(tween);
				}
			}
		}
	}
}
