// Stand-in for DOTween (DG.Tweening): the tween types. A tween advances with the frames of the player loop
// (DOTweenComponent.Update), applies its eased value through its setter and completes.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
    }

    public abstract class Tween
    {
        public TweenCallback onUpdate;
        public TweenCallback onComplete;

        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool active = true;
        internal Sequence sequenceParent;
        internal object target;

        /// <summary>
        /// True when the target is a UnityEngine.Object that has been destroyed: like DOTween's safe mode, such a
        /// tween is killed instead of writing to a dead object.
        /// </summary>
        internal bool TargetDestroyed()
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>
        /// Moves the tween to the given time (clamped to its duration) and applies the value.
        /// </summary>
        internal abstract void Goto(float time);

        /// <summary>
        /// Called by the manager once per frame for an independent tween; returns false once it is finished.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (!active)
            {
                return false;
            }
            if (!isPlaying)
            {
                return true;
            }
            if (TargetDestroyed())
            {
                active = false;
                return false;
            }
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                elapsed = duration;
            }
            Goto(elapsed);
            onUpdate?.Invoke();
            if (elapsed >= duration)
            {
                isComplete = true;
                active = false;
                onComplete?.Invoke();
                return false;
            }
            return true;
        }

        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                elapsed = duration;
                Goto(duration);
                isComplete = true;
                active = false;
                onComplete?.Invoke();
            }
            active = false;
        }

        internal static float Evaluate(Ease ease, float time, float duration)
        {
            float t = duration <= 0 ? 1f : Math.Clamp(time / duration, 0f, 1f);
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                {
                    const float s = 1.70158f;
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                }
                default:
                    return -t * (t - 2f);
            }
        }
    }

    /// <summary>
    /// A tween of one value from the value its getter gives when the tween starts to an end value.
    /// </summary>
    public abstract class Tweener : Tween
    {
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private bool started;
        private T startValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Goto(float time)
        {
            if (!started)
            {
                // The start value is read when the tween first runs, as DOTween does.
                started = true;
                startValue = getter();
            }
            setter(lerp(startValue, endValue, Evaluate(ease, time, duration)));
        }
    }

    /// <summary>
    /// A group of tweens placed on one timeline; it completes when the last of them ends.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly System.Collections.Generic.List<(float position, Tween tween)> children =
            new System.Collections.Generic.List<(float, Tween)>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float atPosition, Tween t)
        {
            DOTween.RemoveFromManager(t);
            t.sequenceParent = this;
            children.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
        }

        internal override void Goto(float time)
        {
            foreach (var (position, tween) in children)
            {
                if (!tween.active || time < position)
                {
                    continue;
                }
                if (tween.TargetDestroyed())
                {
                    tween.active = false;
                    continue;
                }
                tween.elapsed = Math.Min(time - position, tween.duration);
                tween.Goto(tween.elapsed);
                tween.onUpdate?.Invoke();
                if (tween.elapsed >= tween.duration)
                {
                    tween.isComplete = true;
                    tween.active = false;
                    tween.onComplete?.Invoke();
                }
            }
        }
    }
}
