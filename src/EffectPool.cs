/*
 * Pools effect GameObjects by string key. A fetched object is switched on, and when it has a
 * Model.AnimationEvent it frees itself back to the pool once its animation finishes. Freeing
 * clears that listener, undoes any mirror flip and hides the object.
 */
using Model;
using UnityEngine;

namespace Hotfix
{
    public class EffectPool : UObjectPool<string, UnityEngine.GameObject>
    {
        private static EffectPool instance;
        public static new EffectPool Instance { get => instance == null ? (instance = new EffectPool()) : instance; }
        
        public static void DisposeIt()
        {
            instance?.Dispose();
        }

        public override void OnNew(GameObject obj)
        {
            obj.SetActive(true);
            if (obj.TryGetComponent<Model.AnimationEvent>(out var ae))
            {
                // The pool key comes from the instance name with "(Clone)" removed, so an object
                // named "atk0(Clone)" is freed under "atk0".
                UObjActionHelper.Add(ae.onFinished, () => Instance.Free(obj.name.Replace("(Clone)", "").Trim(), obj));
            }
        }

        public override void OnFree(GameObject obj)
        {
            if (obj.TryGetComponent<Model.AnimationEvent>(out var ae))
            {
                ae.onFinished.RemoveAllListeners();
            }
            var trans = obj.transform;
            // Right-side effects get a negative x scale, so reused objects start unmirrored.
            trans.SetLocalScaleX(Mathf.Abs(trans.localScale.x));
            obj.SetActive(false);
        }
    }
}
