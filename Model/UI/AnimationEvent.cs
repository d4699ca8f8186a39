using UnityEngine;
using UnityEngine.Events;

namespace Model
{
    /// <summary>
    /// Sits on an animated object; the clip's end event calls AnimationFinished, which raises
    /// onFinished.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class AnimationEvent : MonoBehaviour
    {
        public UnityEvent onFinished = new UnityEvent();

        public void AnimationFinished()
        {
            onFinished.Invoke();
        }
    }
}
