// Stand-in for the tween library's Tweener: moves one value of a target from the value it has when the
// tween starts (after its delay, if any) to an end value over a duration, with an ease, advanced by the
// host's frames through TweenRunner. It calls OnUpdate after each step and OnComplete once it reaches the
// end, then is killed (auto-kill). A tween whose target was destroyed is killed without callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Action readStartValue;
        private readonly Action<float> applyShare;
        private Ease ease = Ease.Unset;
        private TweenCallback onUpdate;
        private TweenCallback onComplete;
        private float delay;
        private float elapsed;
        private bool started;
        private bool completed;
        private bool killed;

        private Tweener(UnityEngine.Object target, float duration, Action readStartValue, Action<float> applyShare)
        {
            this.target = target;
            this.duration = duration;
            this.readStartValue = readStartValue;
            this.applyShare = applyShare;
        }

        /// <summary>
        /// Makes a playing tween of the value that getter reads and setter writes; interpolate gives the
        /// value at a share (0..1) of the way from the start value to the end value.
        /// </summary>
        internal static Tweener Run<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> interpolate)
        {
            var startValue = default(T);
            var tweener = new Tweener(
                target,
                duration,
                () => startValue = getter(),
                share => setter(interpolate(startValue, endValue, share)));
            TweenRunner.Add(tweener);
            return tweener;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Waits that many seconds of frames before the tween starts.</summary>
        internal Tweener SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        /// <summary>True until the tween is killed (by Kill, on completion, or when its target is destroyed).</summary>
        public bool IsActive()
        {
            return !killed;
        }

        /// <summary>True once the tween has reached its end value.</summary>
        public bool IsComplete()
        {
            return completed;
        }

        /// <summary>Stops the tween where it is; with complete, it first jumps to the end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete && !completed)
            {
                Finish();
                return;
            }
            killed = true;
        }

        /// <summary>Moves the tween on by deltaTime seconds.</summary>
        internal void Advance(float deltaTime)
        {
            if (killed)
            {
                return;
            }
            if (!ReferenceEquals(target, null) && target == null)
            {
                killed = true;
                return;
            }
            if (delay > 0f)
            {
                delay -= deltaTime;
                if (delay > 0f)
                {
                    return;
                }
                deltaTime = -delay;
                delay = 0f;
            }
            StartIfNeeded();
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                applyShare(EaseCurves.Evaluate(ease, elapsed / duration));
                onUpdate?.Invoke();
                return;
            }
            elapsed = duration;
            applyShare(1f);
            onUpdate?.Invoke();
            Finish();
        }

        private void StartIfNeeded()
        {
            if (!started)
            {
                started = true;
                readStartValue();
            }
        }

        private void Finish()
        {
            StartIfNeeded();
            applyShare(1f);
            completed = true;
            killed = true;
            onComplete?.Invoke();
        }
    }
}
