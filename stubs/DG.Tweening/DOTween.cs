// Stand-in for DG.Tweening (DOTween): tweens advanced by the engine's frames (Engine.Tick), linear whatever the ease.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists in this stub, while DOTween defines many eases.
    /// </summary>
    public enum Ease { Linear }

    public enum LogBehaviour { Verbose }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal bool ignoreTimeScale, completed, killed;
        internal TweenCallback onUpdate, onComplete;

        internal float FullDuration { get { return delay + duration * loops; } }

        internal abstract void Apply(float f, bool end);

        // Goes to time p after the tween's start (delay included), or to its end; true once it is done.
        internal bool Goto(float p, bool end = false)
        {
            if (killed || completed)
                return true;
            if (target is UnityEngine.Object o && o == null)
                return killed = true;
            float q = p - delay;
            if (!end && q < 0)
                return false;
            end = end || (loops >= 0 && q >= duration * loops);
            float f = 1;
            if (!end && duration > 0)
                f = q / duration - (int)(q / duration);
            Apply(f, end);
            onUpdate?.Invoke();
            if (end)
            {
                completed = true;
                onComplete?.Invoke();
            }
            return end;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> start;
        Action<float> set;

        internal Tweener(object target, float duration, Func<Action<float>> start)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
        }

        // The start value is taken when the tween first plays, as DOTween does.
        internal override void Apply(float f, bool end)
        {
            if (set == null)
                set = start();
            set(f);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastAt;

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastAt, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastAt = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override void Apply(float f, bool end)
        {
            foreach (KeyValuePair<float, Tween> item in items)
                item.Value.Goto(f * duration - item.Key, end);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        class Init_ : IDOTweenInit
        {
            /// <summary>
            /// Both capacities are ignored in this stub, whereas DOTween uses them to preallocate
            /// tweeners and sequences.
            /// </summary>
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }
        }

        /// <summary>
        /// All three arguments are ignored here; DOTween's Init uses them to set recycling, safe
        /// mode and log behaviour.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return new Init_();
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static int KillAll(bool complete = false) { return Kill(t => true, complete); }

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked)
            {
                Engine.Tick += Update;
                hooked = true;
            }
            active.Add(t);
            return t;
        }

        internal static int Kill(Func<Tween, bool> match, bool complete)
        {
            List<Tween> list = active.Where(match).ToList();
            foreach (Tween t in list)
            {
                active.Remove(t);
                if (complete)
                    t.Goto(0, true);
                t.killed = true;
            }
            return list.Count;
        }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed)
                    continue;
                t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                bool done = true;   // a tween whose callback throws is dropped; the engine reports the error
                try { done = t.Goto(t.elapsed); }
                finally
                {
                    if (done)
                    {
                        t.killed = true;
                        active.Remove(t);
                    }
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = DOTween.Add(new Tweener(null, delay, () => f => { }));
            t.ignoreTimeScale = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { DOTween.Kill(x => x == t, complete); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        /// <summary>
        /// The ease is ignored, so every tween here runs linearly, unlike DOTween, which applies
        /// it.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Component target, float duration, Func<Action<float>> start)
        {
            return DOTween.Add(new Tweener(target, duration, start));
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return f >= 1 ? b : a + (b - a) * f; }

        // Straight from a to b plus numJumps arcs of height jumpPower.
        static Func<Action<float>> Jump(Func<Vector3> get, Action<Vector3> set, Vector3 end, float jumpPower, int numJumps)
        {
            return () =>
            {
                Vector3 a = get();
                return f =>
                {
                    float g = f * numJumps - Mathf.Floor(f * numJumps);
                    set(Lerp(a, end, f) + Vector3.up * (jumpPower * 4 * g * (1 - g)));
                };
            };
        }

        /// <summary>
        /// The snapping argument is ignored here, as in DOLocalMoveY, DOJump, DOLocalJump and
        /// DOAnchorPos; DOTween rounds values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => { Vector3 a = target.position; return f => target.position = Lerp(a, endValue, f); });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () =>
            {
                float a = target.localPosition.y;
                return f =>
                {
                    Vector3 p = target.localPosition;
                    p.y = f >= 1 ? endValue : a + (endValue - a) * f;
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => { Vector3 a = target.localScale; return f => target.localScale = Lerp(a, endValue, f); });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return To(target, duration, Jump(() => target.position, v => target.position = v, endValue, jumpPower, numJumps));
        }

        // The form C_Crystal calls: one jump.
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, float duration, bool snapping = false)
        {
            return To(target, duration, Jump(() => target.localPosition, v => target.localPosition = v, endValue, jumpPower, 1));
        }

        // Swings by punch vibrato times, fading out, and ends back at the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // Elasticity is ignored in this stub, unlike DOTween, which uses it to shape the
            // swing.
            return To(target, duration, () =>
            {
                Vector3 a = target.localScale;
                return f => target.localScale = a + punch * (Mathf.Sin(2 * Mathf.PI * vibrato * f) * (1 - f));
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () =>
            {
                Vector2 a = target.anchoredPosition;
                return f => target.anchoredPosition = f >= 1 ? endValue : a + (endValue - a) * f;
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(t => t.target == (object)target, complete);
        }
    }
}
