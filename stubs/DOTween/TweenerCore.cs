// A stand-in for DOTween (DG.Tweening.Core, DG.Tweening.Plugins.Options): the tweener of one value
// type, read through a getter and written through a setter, with the options that shape it (the
// axis it is held to, snapping to whole numbers, alpha only, the rotation mode).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum AxisConstraint
    {
        None,
        X,
        Y,
        Z
    }

    public enum RotateMode
    {
        Fast
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }

    public struct VectorOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
    }

    public struct ColorOptions
    {
        public bool alphaOnly;
    }

    public struct QuaternionOptions
    {
        public RotateMode rotateMode;
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // T1 is the value that the getter and setter carry, T2 the form in which start and end are kept
    // (the same but for rotations, kept as Euler angles).
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;

        readonly Func<T1, T2> toStart;
        readonly Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> toStart, Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.toStart = toStart;
            this.evaluate = evaluate;
            tweenDuration = duration;
        }

        internal override void Startup()
        {
            startValue = toStart(getter());
        }

        internal override void Apply(float easedPosition)
        {
            setter(evaluate(this, easedPosition));
        }
    }
}
