// A stand-in for DOTween (DG.Tweening): the ease curves that the code uses, as functions of the
// normalized time (0 to 1) giving the eased position (0 to 1, beyond it for Back and Elastic).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// This stub's Ease lists only some of DOTween's curves and numbers them from Linear = 0, while
    /// DOTween's enum starts with Unset = 0, so an ease cast to or from an integer names a
    /// different curve in each.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        OutQuart,
        OutQuint,
        InExpo,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack
    }

    internal static class EaseCurves
    {
        const float Overshoot = 1.70158f;
        const float HalfPi = (float)(Math.PI / 2);

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Pow(1f - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * Pow(1f - t, 3);
                case Ease.OutQuart: return 1f - Pow(1f - t, 4);
                case Ease.OutQuint: return 1f - Pow(1f - t, 5);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.InOutElastic:
                    {
                        double c = 2 * Math.PI / 4.5;
                        return t < 0.5f
                            ? (float)(-(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c)) / 2)
                            : (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c) / 2 + 1);
                    }
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return 1f + u * u * ((Overshoot + 1f) * u + Overshoot);
                    }
                default: return t;
            }
        }

        static float Pow(float value, int power)
        {
            float result = 1f;
            for (int i = 0; i < power; i++)
                result *= value;
            return result;
        }
    }
}
