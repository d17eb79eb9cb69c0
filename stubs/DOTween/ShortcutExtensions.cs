// DOTween stand-in: the shortcut tweens on transforms, canvas groups, audio sources and UI graphics.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float F(float a, float b, float t) { return a + (b - a) * t; }
        static Vector3 V(Vector3 a, Vector3 b, float t) { return new Vector3(F(a.x, b.x, t), F(a.y, b.y, t), F(a.z, b.z, t)); }
        static Color C(Color a, Color b, float t) { return new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t)); }

        static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            return new ValueTweener<T>(target, getter, setter, endValue, duration, lerp);
        }

        // A swing that starts and ends at 0: vibrato half-swings shrinking to nothing, the backward ones scaled by elasticity.
        static float Punch(float t, int vibrato, float elasticity)
        {
            if (t >= 1f) return 0f;
            float s = (float)Math.Sin(t * Math.PI * Math.Max(vibrato, 1));
            if (s < 0f) s *= elasticity;
            return s * (1f - t);
        }

        static Tweener PunchVector(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return To(target, getter, setter, punch, duration,
                (s, p, t) => V(s, new Vector3(s.x + p.x, s.y + p.y, s.z + p.z), Punch(t, vibrato, elasticity))).SetEase(Ease.Linear);
        }

        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMoveX and DOLocalMoveY, so values
        /// always move smoothly; in DOTween, true rounds each value to a whole number.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, V);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, F);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, F);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, V);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(x, s.y, s.z);
            }, endValue, duration, F);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return PunchVector(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);
        }

        /// <summary>
        /// snapping is ignored here as well, while DOTween would round the punched position to
        /// whole numbers.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return PunchVector(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, elasticity);
        }

        // punch is in euler degrees, swung around the starting local rotation.
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(target, () => target.localRotation, q => target.localRotation = q, Quaternion.identity, duration,
                (s, e, t) =>
                {
                    float f = Punch(t, vibrato, elasticity);
                    return s * Quaternion.Euler(punch.x * f, punch.y * f, punch.z * f);
                }).SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => target.alpha, a => target.alpha = a, endValue, duration, F);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return To(target, () => target.volume, v => target.volume = v, endValue, duration, F);
        }

        // Also the TextMeshPro texts, which are Graphics.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration, F);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration, C);
        }

        // Kill and Complete act on the running tweens whose target is this component; they return how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.ForTarget(target, t => t.Kill(complete));
        }

        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            return DOTween.ForTarget(target, t => t.Complete(withCallbacks));
        }
    }
}
