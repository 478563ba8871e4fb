// A stand-in for DOTween (DG.Tweening): the DOTween class, which makes tweens and sequences and
// kills them by id or target, and the hidden component that plays every live tween each frame of
// the Unity stand-in. The component sits on a DontDestroyOnLoad object made with the first tween,
// and again after EngineLoop.Reset has destroyed it (the tweens of before are dropped then).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static void Add(Tween tween)
        {
            if (driver == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        // Plays every tween that is not nested in a sequence. A tween whose target has been
        // destroyed is killed; an error in a tween is logged and kills it.
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !tween.isPlaying)
                    continue;
                UnityEngine.Object target = tween.target as UnityEngine.Object;
                if (!ReferenceEquals(target, null) && target == null)
                {
                    tween.Kill(false);
                    continue;
                }
                try
                {
                    tween.Update(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    tween.Kill(false);
                }
            }
        }

        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return new TweenerCore<long, long, NoOptions>(getter, setter, endValue, duration, v => v,
                (t, e) => (long)Math.Round(t.startValue + (t.endValue - t.startValue) * (double)e));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Tweeners.Vector2(getter, setter, endValue, duration, AxisConstraint.None, false);
        }

        // A tween of a float of its own, from startValue to endValue, handed to the setter.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float value = startValue;
            return Tweeners.Float(() => value, x => { value = x; setter(x); }, endValue, duration);
        }

        // A tween of the alpha of a colour alone.
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Tweeners.Color(getter, setter, new Color(0f, 0f, 0f, endValue), duration, true);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Kills the tweens (not those nested in sequences) whose id or target is targetOrId.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
                return 0;
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !(Equals(tween.id, targetOrId) || Equals(tween.target, targetOrId)))
                    continue;
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    // The tweeners of each value type, as the shortcuts and DOTween.To make them.
    internal static class Tweeners
    {
        internal static TweenerCore<float, float, NoOptions> Float(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, NoOptions>(getter, setter, endValue, duration, v => v,
                (t, e) => t.startValue + (t.endValue - t.startValue) * e);
        }

        // Only the constrained axis moves; the others keep the value the getter reads now.
        internal static TweenerCore<Vector2, Vector2, VectorOptions> Vector2(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, AxisConstraint axis, bool snapping)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> tweener = new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, v => v,
                (t, e) =>
                {
                    UnityEngine.Vector2 v = t.startValue + (t.endValue - t.startValue) * e;
                    if (t.plugOptions.snapping)
                        v = new UnityEngine.Vector2((float)System.Math.Round(v.x), (float)System.Math.Round(v.y));
                    if (t.plugOptions.axisConstraint == AxisConstraint.None)
                        return v;
                    UnityEngine.Vector2 current = t.getter();
                    if (t.plugOptions.axisConstraint == AxisConstraint.X)
                        current.x = v.x;
                    else
                        current.y = v.y;
                    return current;
                });
            tweener.plugOptions.axisConstraint = axis;
            tweener.plugOptions.snapping = snapping;
            return tweener;
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, AxisConstraint axis, bool snapping)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> tweener = new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v,
                (t, e) =>
                {
                    UnityEngine.Vector3 v = t.startValue + (t.endValue - t.startValue) * e;
                    if (t.plugOptions.snapping)
                        v = new UnityEngine.Vector3((float)System.Math.Round(v.x), (float)System.Math.Round(v.y), (float)System.Math.Round(v.z));
                    if (t.plugOptions.axisConstraint == AxisConstraint.None)
                        return v;
                    UnityEngine.Vector3 current = t.getter();
                    if (t.plugOptions.axisConstraint == AxisConstraint.X)
                        current.x = v.x;
                    else if (t.plugOptions.axisConstraint == AxisConstraint.Y)
                        current.y = v.y;
                    else
                        current.z = v.z;
                    return current;
                });
            tweener.plugOptions.axisConstraint = axis;
            tweener.plugOptions.snapping = snapping;
            return tweener;
        }

        internal static TweenerCore<Color, Color, ColorOptions> Color(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration, bool alphaOnly)
        {
            TweenerCore<Color, Color, ColorOptions> tweener = new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, v => v,
                (t, e) =>
                {
                    if (!t.plugOptions.alphaOnly)
                        return new UnityEngine.Color(t.startValue.r + (t.endValue.r - t.startValue.r) * e, t.startValue.g + (t.endValue.g - t.startValue.g) * e, t.startValue.b + (t.endValue.b - t.startValue.b) * e, t.startValue.a + (t.endValue.a - t.startValue.a) * e);
                    UnityEngine.Color current = t.getter();
                    current.a = t.startValue.a + (t.endValue.a - t.startValue.a) * e;
                    return current;
                });
            tweener.plugOptions.alphaOnly = alphaOnly;
            return tweener;
        }

        // Start and end are kept as Euler angles; Fast turns each axis the short way round.
        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> tweener = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, q => q.eulerAngles,
                (t, e) =>
                {
                    UnityEngine.Vector3 s = t.startValue;
                    UnityEngine.Vector3 change = new UnityEngine.Vector3(ShortTurn(s.x, t.endValue.x), ShortTurn(s.y, t.endValue.y), ShortTurn(s.z, t.endValue.z));
                    return UnityEngine.Quaternion.Euler(s + change * e);
                });
            tweener.plugOptions.rotateMode = mode;
            return tweener;
        }

        // The turn from one angle to another the short way round, in -180 to 180 degrees.
        static float ShortTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
                turn -= 360f;
            else if (turn < -180f)
                turn += 360f;
            return turn;
        }

        internal static TweenerCore<Quaternion, Quaternion, NoOptions> Quaternion(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
        {
            return new TweenerCore<Quaternion, Quaternion, NoOptions>(getter, setter, endValue, duration, q => q,
                (t, e) => UnityEngine.Quaternion.Lerp(t.startValue, t.endValue, e));
        }
    }
}
