// Stands in for DOTween's extension methods (DG.Tweening): the shortcuts that make tweens on engine
// objects, the settings chained on a tween, and the controls of a running tween.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.position,
                f => target.position = Vector3.Lerp(start, endValue, f));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition,
                f => target.localPosition = Vector3.Lerp(start, endValue, f));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.localPosition.x, f =>
            {
                Vector3 p = target.localPosition;
                p.x = start + (endValue - start) * f;
                target.localPosition = p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale,
                f => target.localScale = Vector3.Lerp(start, endValue, f));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Turns the local Euler angles straight to the end value, every turn included.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localEulerAngles,
                f => target.localEulerAngles = start + (endValue - start) * f);
        }

        /// <summary>
        /// Pushes the local position out by punch and back (vibrato and elasticity are ignored).
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition,
                f => target.localPosition = start + punch * (1 - System.Math.Abs(2 * f - 1)));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.color.a, f =>
            {
                Color c = target.color;
                c.a = start + (endValue - start) * f;
                target.color = c;
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.color.a, f =>
            {
                Color c = target.color;
                c.a = start + (endValue - start) * f;
                target.color = c;
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is not applied: values move linearly.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// -1 loops for ever; 0 plays once.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.DoAppend(t);
            return s;
        }

        /// <summary>
        /// Plays t together with the tween appended last.
        /// </summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.DoJoin(t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.DoAppendCallback(callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.DoAppendInterval(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Plays a tween that is still alive again from its start.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.isActive)
            {
                return;
            }
            t.Rewind();
            t.position = includeDelay ? 0 : t.delay;
            t.isComplete = false;
            t.isBackwards = false;
            t.isPlaying = true;
        }

        public static void Kill(this Tween t)
        {
            DOTween.Remove(t);
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.isActive && t.isPlaying;
        }

        /// <summary>
        /// Jumps to the end at once, firing the callbacks not yet fired and onComplete.
        /// </summary>
        public static void Complete(this Tween t)
        {
            if (!t.isActive || t.isComplete || t.loops < 0)
            {
                return;
            }
            t.Finish();
        }
    }

    /// <summary>
    /// The component that plays a tween set up in the editor. Nothing sets one up here, so it plays
    /// the tween in its tween field if code gives it one.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Tween tween;

        public void DORestart()
        {
            if (tween != null)
            {
                tween.Restart();
            }
        }

        public void DOPlayForward()
        {
            if (tween != null)
            {
                tween.PlayForward();
            }
        }

        public void DOPlayBackwards()
        {
            if (tween != null)
            {
                tween.PlayBackwards();
            }
        }
    }
}
