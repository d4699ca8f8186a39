/*
 * Pools floating damage and heal numbers by integer style type. Sources are registered by
 * FightEffectComponent.InitNumber, and each number frees itself when its AnimationEvent finishes.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class NumPool : UObjectPool<int, UnityEngine.GameObject>
    {
        private static NumPool instance;
        public static new NumPool Instance { get => instance == null ? (instance = new NumPool()) : instance; }
        public static void DisposeIt()
        {
            instance?.Dispose();
        }

        /// <summary>
        /// Passes the type chosen in NewNumber on to OnNew, which copies it so the object is freed
        /// under the type it was taken from.
        /// </summary>
        private int key;
        public GameObject NewNumber(long v, bool isCri, bool isSelf)
        {
            // Non-negative values use type 0. For negative values: self with crit 4, self 3, crit
            // 2, otherwise 1.
            if (v >= 0)
            {
                key = 0;
            }
            else
            {
                if (isSelf)
                {
                    if (isCri)
                    {
                        key = 4;
                    }
                    else
                    {
                        key = 3;
                    }
                }
                else
                {
                    if (isCri)
                    {
                        key = 2;
                    }
                    else
                    {
                        key = 1;
                    }
                }
            }
            var num = New(key);
            var text = num.Get<GameObject>("Text");
            // 120 shows as "+120" and -45 as "-45".
            text.GetComponent<Text>().text = v >= 0 ? $"+{v}" : $"-{-v}";
            return num;
        }

        public override void OnNew(GameObject obj)
        {
            var k = key;
            // Every number prefab must have a Model.AnimationEvent, since GetComponent is used
            // without a check.
            UObjActionHelper.Add(obj.GetComponent<Model.AnimationEvent>().onFinished, () => Instance.Free(k, obj));
            obj.SetActive(true);
        }

        public override void OnFree(GameObject obj)
        {
            obj.GetComponent<Model.AnimationEvent>().onFinished.RemoveAllListeners();
            obj.SetActive(false);
        }
    }
}
