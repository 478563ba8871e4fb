// A stand-in for DOTween (DG.Tweening): the shortcuts that tween a property of a Unity object,
// with that object as the tween's target, on Transform (ShortcutExtensions) and on the UI
// components (ShortcutExtensions46).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T Target<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector3(() => target.position, x => target.position = x, endValue, duration, AxisConstraint.None, snapping), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector3(() => target.localPosition, x => target.localPosition = x, endValue, duration, AxisConstraint.None, snapping), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector3(() => target.localPosition, x => target.localPosition = x, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X, snapping), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector3(() => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, snapping), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector3(() => target.localPosition, x => target.localPosition = x, new Vector3(0f, 0f, endValue), duration, AxisConstraint.Z, snapping), target);
        }

        /// <summary>
        /// This stub stores the mode but ignores it: whatever mode is given, each Euler axis turns
        /// the short way round from the angles read at start. In DOTween, FastBeyond360 can turn
        /// past a full circle, and the axis-add modes add the turn to the current rotation.
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(Tweeners.Rotation(() => target.rotation, x => target.rotation = x, endValue, duration, mode), target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(Tweeners.Rotation(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode), target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Target(Tweeners.Quaternion(() => target.rotation, x => target.rotation = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(Tweeners.Vector3(() => target.localScale, x => target.localScale = x, endValue, duration, AxisConstraint.None, false), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Target(Tweeners.Vector3(() => target.localScale, x => target.localScale = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, false), target);
        }

        // Kills the tweens whose target is this component.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class ShortcutExtensions46
    {
        static T Target<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector2(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, AxisConstraint.None, snapping), target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector2(() => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(endValue, 0f), duration, AxisConstraint.X, snapping), target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector2(() => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(0f, endValue), duration, AxisConstraint.Y, snapping), target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Target(Tweeners.Vector2(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, AxisConstraint.None, snapping), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return Target(Tweeners.Color(() => target.color, x => target.color = x, endValue, duration, false), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return Target(Tweeners.Color(() => target.color, x => target.color = x, new Color(0f, 0f, 0f, endValue), duration, true), target);
        }
    }
}
