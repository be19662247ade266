// Stand-in for DOTween (DG.Tweening): the shortcut tweens the code calls, advanced each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		internal Component mTarget;
		internal float mDuration, mDelay, mElapsed;
		internal Func<Action<float>> mBegin; // reads the start value, returns the setter for progress 0..1
		internal Action<float> mApply;
		internal TweenCallback mOnComplete;
		internal bool mKilled;

		internal Tweener() { }

		public Tweener SetDelay(float delay)
		{
			mDelay = Math.Max(0f, delay);
			return this;
		}

		public Tweener OnComplete(TweenCallback action)
		{
			mOnComplete = action;
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// Progress is applied linearly in every shortcut here; DOTween eases with OutQuad unless
		/// another ease is set.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return TweenRunner.Add(target, duration, () =>
			{
				Vector3 from = target.position;
				return t => target.position = Vector3.Lerp(from, endValue, t);
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return TweenRunner.Add(target, duration, () =>
			{
				float from = target.localPosition.y;
				return t => { Vector3 p = target.localPosition; p.y = Mathf.Lerp(from, endValue, t); target.localPosition = p; };
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return TweenRunner.Add(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = Vector3.Lerp(from, endValue, t);
			});
		}

		public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
		{
			// Starts from the color read when the tween begins, so two color tweens on one graphic
			// overwrite each other; DOTween's blendable tweens add their changes together.
			return TweenRunner.Add(target, duration, () =>
			{
				Color from = target.color;
				return t => target.color = new Color(Mathf.Lerp(from.r, endValue.r, t), Mathf.Lerp(from.g, endValue.g, t),
					Mathf.Lerp(from.b, endValue.b, t), Mathf.Lerp(from.a, endValue.a, t));
			});
		}

		// Stops the target's tweens where they are, without their OnComplete.
		public static void DOKill(this Component target)
		{
			TweenRunner.Kill(target);
		}
	}

	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner sRunner;
		private static readonly List<Tweener> sTweens = new List<Tweener>();

		internal static Tweener Add(Component target, float duration, Func<Action<float>> begin)
		{
			if (sRunner == null)
			{
				GameObject go = new GameObject("DOTween");
				DontDestroyOnLoad(go);
				sRunner = go.AddComponent<TweenRunner>();
			}
			Tweener tween = new Tweener { mTarget = target, mDuration = duration, mBegin = begin };
			sTweens.Add(tween);
			return tween;
		}

		internal static void Kill(Component target)
		{
			foreach (Tweener tween in sTweens)
			{
				if (tween.mTarget == target)
					tween.mKilled = true;
			}
		}

		void Update()
		{
			foreach (Tweener tween in sTweens.ToArray())
			{
				if (tween.mKilled || tween.mTarget == null)
				{
					sTweens.Remove(tween);
					continue;
				}
				tween.mElapsed += Time.deltaTime;
				if (tween.mElapsed < tween.mDelay)
					continue;
				if (tween.mApply == null)
					tween.mApply = tween.mBegin();
				float progress = tween.mDuration > 0 ? Mathf.Clamp01((tween.mElapsed - tween.mDelay) / tween.mDuration) : 1f;
				tween.mApply(progress);
				if (progress >= 1f)
				{
					sTweens.Remove(tween);
					if (tween.mOnComplete != null)
						tween.mOnComplete();
				}
			}
		}
	}
}
