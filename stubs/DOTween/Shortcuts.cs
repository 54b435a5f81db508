// Stand-in for DOTween's shortcut extensions on Unity objects (no engine here): each sets its end value at once.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Registers a tween that keeps only its target; the end value and duration given to each
        /// shortcut are dropped, whereas DOTween's tweener moves toward the end value over the
        /// duration.
        /// </summary>
        private static TweenerCore<T1, T2, TOptions> Make<T1, T2, TOptions>(object target, T2 endValue)
            where TOptions : struct, IPlugOptions
        {
            return DOTween.Register(new TweenerCore<T1, T2, TOptions> { target = target });
        }

        private static Color WithAlpha(Color c, float alpha)
        {
            c.a = alpha;
            return c;
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            target.alpha = endValue;
            return Make<float, float, FloatOptions>(target, endValue);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            target.color = WithAlpha(target.color, endValue);
            return Make<Color, Color, ColorOptions>(target, target.color);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            target.color = WithAlpha(target.color, endValue);
            return Make<Color, Color, ColorOptions>(target, target.color);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
        {
            target.color = WithAlpha(target.color, endValue);
            return Make<Color, Color, ColorOptions>(target, target.color);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, string property, float duration)
        {
            target.SetColor(property, WithAlpha(target.GetColor(property), endValue));
            return Make<Color, Color, ColorOptions>(target, target.GetColor(property));
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            target.volume = endValue;
            return Make<float, float, FloatOptions>(target, endValue);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            target.color = endValue;
            return Make<Color, Color, ColorOptions>(target, endValue);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            target.color = endValue;
            return Make<Color, Color, ColorOptions>(target, endValue);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
        {
            target.color = endValue;
            return Make<Color, Color, ColorOptions>(target, endValue);
        }

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration)
        {
            target.SetFloat(property, endValue);
            return Make<float, float, FloatOptions>(target, endValue);
        }

        /// <summary>
        /// The snapping flag is ignored here and in the other shortcuts that take it, whereas
        /// DOTween rounds the tweened values to integers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            target.position = endValue;
            return Make<Vector3, Vector3, VectorOptions>(target, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            target.localPosition = endValue;
            return Make<Vector3, Vector3, VectorOptions>(target, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            p.x = endValue;
            return target.DOLocalMove(p, duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            p.y = endValue;
            return target.DOLocalMove(p, duration, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            p.z = endValue;
            return target.DOLocalMove(p, duration, snapping);
        }

        /// <summary>
        /// The rotate mode is ignored, and the Euler angles are written as given.
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            target.localEulerAngles = endValue;
            return Make<Quaternion, Vector3, QuaternionOptions>(target, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return Make<Vector3, Vector3, VectorOptions>(target, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>A punch ends where it started: the scale is left as it is.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Make<Vector3, Vector3, VectorOptions>(target, target.localScale);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            Vector2 p = target.anchoredPosition;
            p.y = endValue;
            target.anchoredPosition = p;
            return Make<Vector2, Vector2, VectorOptions>(target, p);
        }
    }
}
