// Stands in for DOTween (DG.Tweening): tweens and sequences that advance with the engine's frames
// (driven by PluginUpdater), interpolate linearly (ease is ignored), then call their callbacks in order.
using System;
using System.Collections.Generic;

namespace DG.Tweening.Core
{
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuint, OutBack, OutBounce, OutQuad, OutSine }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal bool isActive = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isBackwards;
        /// <summary>
        /// Time played by a tween that is not in a sequence, delay included.
        /// </summary>
        internal float position;

        internal abstract float LoopDuration { get; }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : LoopDuration * loops; } }

        /// <summary>
        /// Renders the tween at time t (delay excluded, 0..FullDuration), firing what it passes.
        /// </summary>
        internal abstract void Goto(float t);

        /// <summary>
        /// Back to the start values; callbacks will fire again.
        /// </summary>
        internal abstract void Rewind();

        internal void Split(float t, out int loop, out float local)
        {
            float d = LoopDuration;
            if (d <= 0)
            {
                loop = 0;
                local = 0;
                return;
            }
            loop = (int)(t / d);
            local = t - loop * d;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                local = d;
            }
        }

        internal void Advance(float dt)
        {
            if (!isPlaying)
            {
                return;
            }
            if (isBackwards)
            {
                position = Math.Max(position - dt, delay);
                Goto(Math.Min(position - delay, FullDuration));
                isPlaying = position > delay;
                return;
            }
            position += dt;
            if (position < delay)
            {
                return;
            }
            float t = position - delay;
            if (t >= FullDuration)
            {
                Finish();
            }
            else
            {
                Goto(t);
            }
        }

        /// <summary>
        /// Goes to the end, fires what is left and onComplete; killed then unless auto kill is off.
        /// </summary>
        internal void Finish()
        {
            Goto(FullDuration);
            isPlaying = false;
            isComplete = true;
            if (onComplete != null)
            {
                onComplete();
            }
            if (autoKill)
            {
                DOTween.Remove(this);
            }
        }

        internal void PlayForward()
        {
            isBackwards = false;
            isPlaying = isActive && !isComplete;
        }

        internal void PlayBackwards()
        {
            isBackwards = true;
            isComplete = false;
            isPlaying = isActive;
        }
    }

    /// <summary>
    /// Moves one value from the one it finds when it starts to its end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly float _duration;
        private readonly Action _startup;
        private readonly Action<float> _render;
        private bool _started;

        internal Tweener(object target, float duration, Action startup, Action<float> render)
        {
            this.target = target;
            _duration = duration;
            _startup = startup;
            _render = render;
            DOTween.Add(this);
        }

        internal override float LoopDuration { get { return _duration; } }

        internal override void Goto(float t)
        {
            if (DOTween.IsDestroyed(target))
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                _startup();
            }
            int loop;
            float local;
            Split(t, out loop, out local);
            float f = _duration <= 0 ? 1 : local / _duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                f = 1 - f;
            }
            _render(f);
        }

        internal override void Rewind()
        {
            if (_started && !DOTween.IsDestroyed(target))
            {
                _render(0);
            }
        }
    }

    /// <summary>
    /// Plays tweens and callbacks on one timeline.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _duration;
        private float _lastAppendTime;
        private int _loop = -1;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal override float LoopDuration { get { return _duration; } }

        internal void Insert(float time, Tween tween)
        {
            DOTween.Remove(tween);
            tween.isActive = true;
            _items.Add(new Item { time = time, tween = tween });
            _duration = Math.Max(_duration, time + tween.delay + tween.FullDuration);
        }

        internal void DoAppend(Tween tween)
        {
            _lastAppendTime = _duration;
            Insert(_duration, tween);
        }

        internal void DoJoin(Tween tween)
        {
            Insert(_lastAppendTime, tween);
        }

        internal void DoAppendCallback(TweenCallback callback)
        {
            _items.Add(new Item { time = _duration, callback = callback });
        }

        internal void DoAppendInterval(float interval)
        {
            _duration += interval;
        }

        internal override void Goto(float t)
        {
            int loop;
            float local;
            Split(t, out loop, out local);
            if (loop != _loop)
            {
                if (_loop >= 0)
                {
                    // Finishes the loop left behind before the next one starts over.
                    Render(_duration);
                    Rewind();
                }
                _loop = loop;
            }
            Render(local);
        }

        private void Render(float local)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                var item = _items[i];
                if (item.done || local < item.time)
                {
                    continue;
                }
                if (item.callback != null)
                {
                    item.done = true;
                    item.callback();
                    continue;
                }
                var tween = item.tween;
                float t = local - item.time - tween.delay;
                if (t < 0)
                {
                    continue;
                }
                if (t >= tween.FullDuration)
                {
                    item.done = true;
                    tween.Goto(tween.FullDuration);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
                else
                {
                    tween.Goto(t);
                }
            }
        }

        internal override void Rewind()
        {
            // Last to first, so a target tweened twice ends at the start value of its first tween.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].done = false;
                if (_items[i].tween != null)
                {
                    _items[i].tween.Rewind();
                }
            }
            _loop = -1;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static bool _hooked;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Stops every running tween (not in a sequence) made on this target. Returns how many.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (var tween in _tweens.ToArray())
            {
                // Only the target is compared in this stub; DOTween's Kill also matches a tween's
                // id.
                if (Equals(tween.target, targetOrId))
                {
                    Remove(tween);
                    count++;
                }
            }
            return count;
        }

        internal static void Add(Tween tween)
        {
            if (!_hooked)
            {
                _hooked = true;
                PluginUpdater.Tick += Update;
                PluginUpdater.Cleared += KillAll;
            }
            PluginUpdater.Ensure();
            _tweens.Add(tween);
        }

        private static void KillAll()
        {
            foreach (var tween in _tweens.ToArray())
            {
                Remove(tween);
            }
        }

        internal static void Remove(Tween tween)
        {
            tween.isActive = false;
            tween.isPlaying = false;
            _tweens.Remove(tween);
        }

        internal static bool IsDestroyed(object target)
        {
            // A destroyed engine object still exists as a reference but compares equal to null.
            var obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        private static void Update(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.isActive)
                {
                    continue;
                }
                // A tween whose target was destroyed is killed, as DOTween's safe mode does.
                if (IsDestroyed(tween.target))
                {
                    Remove(tween);
                    continue;
                }
                tween.Advance(deltaTime);
            }
        }
    }
}
