/*
 * Plays a pop-up entrance and runs complete when it ends. The body grows from 0.6 to full scale
 * with an overshoot, while an optional mask fades from clear to half-transparent black.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class PopUpHelper
    {
        //出现动画
        public static void AddPopUp(Transform body, Image mask = null, System.Action complete = null)
        {
            var _mySequence = DOTween.Sequence();

            body.localScale = new Vector2(0.6f, 0.6f);
            // Both tweens are inserted at time 0 so they run in parallel. The sequence lasts 0.3
            // s, the longer of the two.
            _mySequence.Insert(0, body.DOScale(1f, 0.3f).SetEase(Ease.OutBack));

            if (mask != null)
            {
                //UIMask默认颜色
                mask.color = new Color(0f, 0f, 0f, 0f);
                _mySequence.Insert(0, mask.DOColor(new Color(0f, 0f, 0f, 0.5f), 0.2f));
            }

            _mySequence.OnComplete(() =>
            {
                complete?.Invoke();
            });
            _mySequence.Play();

        }

        //消失动画
        public static void RemovePopUp(Transform body, Image mask = null, System.Action complete = null)
        {
            complete?.Invoke();
        }
    }
}
