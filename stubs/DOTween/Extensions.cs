// Stand-in for DOTween (DG.Tweening): the extension methods the code calls (TweenSettingsExtensions,
// TweenExtensions, ShortcutExtensions and the UI module's DOColor/DOFade).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }

        /// <summary>
        /// Kill(true) moves the tween to its end value and runs onComplete, as DOTween does, but
        /// here it also stops a tween nested in a sequence, which DOTween refuses to control on its
        /// own.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
            DOTween.RemoveFromManager(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var tween = new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v,
                new Vector3(endValue, endValue, endValue), duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t));
            tween.target = target;
            return DOTween.Add(tween);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            var tween = new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
            tween.target = target;
            return DOTween.Add(tween);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var tween = new ValueTweener<float>(() => target.alpha, a => target.alpha = a, endValue, duration,
                (a, b, t) => a + (b - a) * t);
            tween.target = target;
            return DOTween.Add(tween);
        }
    }
}
