// Stand-in for DOTween (DG.Tweening): the DOTween entry point and its tween manager. Like the real library it
// makes a GameObject "[DOTween]" (DontDestroyOnLoad) on first use, whose MonoBehaviour advances every running
// tween by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Add(new ValueTweener<long>(getter, setter, endValue, duration,
                (a, b, t) => (long)Math.Round(a + (b - a) * (double)t)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (component == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void RemoveFromManager(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static void Update(float deltaTime)
        {
            // Tweens created by callbacks during this pass start on the next frame.
            var running = tweens.ToArray();
            foreach (var tween in running)
            {
                bool alive;
                try
                {
                    alive = tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    // Safe mode: a tween whose setter or callback fails is dropped, the others go on.
                    Debug.LogWarning($"DOTween: a tween was killed after an error: {e}");
                    tween.active = false;
                    alive = false;
                }
                if (!alive)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    /// <summary>
    /// The manager's MonoBehaviour on the "[DOTween]" object.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
