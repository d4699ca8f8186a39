/*
 * Keeps registered UI objects inside the device safe area. The update system calls Update every
 * frame; Update compares Screen.safeArea with the last value seen and, on a change, rewrites the
 * anchors of every registered RectTransform. AddTarget applies the current area at once. Instance
 * is set on Awake and cleared on Dispose.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix
{
    public class SafeAreaManagerAwakeSystem : AwakeSystem<SafeAreaManager>
    {
        public override void Awake(SafeAreaManager self)
        {
            self.Awake();
        }
    }

    public class SafeAreaManagerUpdateSystem : UpdateSystem<SafeAreaManager>
    {
        public override void Update(SafeAreaManager self)
        {
            self.Update();
        }
    }

    public class SafeAreaManager : Entity
    {
        public static SafeAreaManager Instance;

        //安全区域异形屏处理
        public bool IgnoreSafeY = false; //用于处理异形屏类型时划出屏幕黑边位置可显示和触发的UI

        private List<GameObject> gameObjects = new List<GameObject>();
        /// <summary>
        /// Starts as an all-zero Rect, so the first Update on a screen with a non-empty safe area
        /// counts as a change and applies the anchors.
        /// </summary>
        private Rect safeArea;



        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }

            Instance = null;

            base.Dispose();
        }

        public void Awake()
        {
            Instance = this;
        }

        public void Update()
        {
            if (safeArea != GetSafeArea())
            {
                safeArea = GetSafeArea();
                SetSafeArea();
            }
        }

        public void AddTarget(GameObject go)
        {
            // Duplicates are not filtered, so an object added twice is kept twice in the list.
            gameObjects.Add(go);
            SetSafeArea();
        }

        public void RemoveTarget(GameObject go)
        {
            // The anchors are reset to stretch over the full parent, (0,0) to (1,1). Offsets are
            // left as they are.
            gameObjects.Remove(go);

            var rectTransform = go.RectTransform();
            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;

            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;
        }


        private void SetSafeArea()
        {
            //需要处理的UI为Area，调整其anchorMin和anchorMax，使其处于Screen.safeArea范围内
            foreach (GameObject go in gameObjects)
            {
                var rectTransform = go.RectTransform();
                if (rectTransform)
                {
                    Rect r = Screen.safeArea;

                    // 忽略异形屏高度
                    if (IgnoreSafeY)
                    {
                        // Changing IgnoreSafeY on its own does not reapply anchors. It takes
                        // effect on the next AddTarget or the next safe-area change.
                        r.y = 0;
                        r.height = Screen.height;
                    }

                    Vector2 anchorMin = r.position;
                    Vector2 anchorMax = r.position + r.size;

                    // Pixels become anchor fractions of the screen. Example: a 1080x2340 screen
                    // with safe area (0, 102, 1080, 2166) gives anchorMin (0, 0.0436) and
                    // anchorMax (1, 0.9692). With IgnoreSafeY the result is (0,0) to (1,1).
                    anchorMin.x /= Screen.width;
                    anchorMin.y /= Screen.height;
                    anchorMax.x /= Screen.width;
                    anchorMax.y /= Screen.height;

                    rectTransform.anchorMin = anchorMin;
                    rectTransform.anchorMax = anchorMax;
                }
            }
        }

        private Rect GetSafeArea()
        {
            return Screen.safeArea;
        }

    }
}
