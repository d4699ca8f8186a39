/*
 * Static extension methods for hotfix code. They cover JavaScript-style string helpers and
 * naming-style converters, one-axis setters for Transform position, scale and rotation, and
 * RectTransform anchor and offset math. They also cover Animator state checks, wrappers over Unity
 * instantiate and destroy, fixed-precision vector text, a GPU copy of a Texture2D and HTML color
 * parsing. None of them keeps state of its own.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;


namespace Hotfix
{
    /// <summary>
    /// UObject相关的一些处理函数
    /// </summary>
    public static class UObjectHelper
    {
        /// <summary>
        /// 类似于js的charAt
        /// </summary>
        public static string CharAt(this string s, int index)
        {
            // An out-of-range index, negative or past the end, returns an empty string instead of
            // throwing. "abc".CharAt(1) is "b" and "abc".CharAt(3) is "".
            if (index >= s.Length || index < 0)
            {
                return "";
            }
            return s.Substring(index, 1);
        }

        /// <summary>
        /// 得到字符串s指定位置字符的ASCII码
        /// </summary>
        public static char CharCodeAt(this string s, int index)
        {
            // Convert.ToChar needs a one-character string, so an out-of-range index, for which
            // CharAt returns "", throws FormatException. The result is the char itself, not a
            // numeric code.
            return Convert.ToChar(CharAt(s, index));
        }

        /// <summary>
        /// 判断字符串是否为空
        /// </summary>
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// 给字符串后面追加一个换行符
        /// </summary>
        public static void AppendLineAddEnter(this StringBuilder sb, string str = "")
        {
            // The line break is always "\r\n", whatever the platform. With the default argument
            // only the break is appended.
            sb.Append(str + "\r\n");
        }

        /// <summary>
        /// 转下划线命名法
        /// </summary>
        public static string ChangeToUnderscoreName(this string s)
        {
            StringBuilder result = new StringBuilder();
            // Null or empty input is returned unchanged.
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            result.Append(s.Substring(0, 1).ToUpper());
            for (int i = 1; i < s.Length; i++)
            {
                string cur = s.Substring(i, 1);
                // An underscore goes before every character that ToUpper leaves unchanged and that
                // is not a digit; this covers capitals and also symbols. Example: "userID2" gives
                // "USER_I_D2", and "a_b" gives "A__B".
                if (cur.Equals(cur.ToUpper()) && !char.IsDigit(cur.CharCodeAt(0)))
                {
                    result.Append("_");
                }
                result.Append(cur.ToUpper());
            }
            return result.ToString();
        }

        /// <summary>
        /// 转驼峰命名法
        /// </summary>
        public static string ChangeToCamelName(this string s)
        {
            StringBuilder result = new StringBuilder();
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            // Without underscores only the first character is lowered, so "PlayerName" becomes
            // "playerName".
            if (!s.Contains("_"))
            {
                return s.Substring(0, 1).ToLower() + s.Substring(1);
            }
            string[] sArr = s.Split(new char[] { '_' });
            // Empty pieces from leading, trailing or doubled underscores are skipped. The first
            // kept piece is lowered whole and each later piece is capitalized. Example:
            // "MY__FIELD_NAME" gives "myFieldName".
            foreach (string temp in sArr)
            {
                if (IsNullOrEmpty(temp))
                {
                    continue;
                }
                if (result.Length == 0)
                {
                    result.Append(temp.ToLower());
                }
                else
                {
                    result.Append(temp.Substring(0, 1).ToUpper());
                    result.Append(temp.Substring(1).ToLower());
                }
            }
            return result.ToString();
        }



        /// <summary>
        /// 世界坐标转canvas坐标
        /// </summary>
        public static Vector2 WorldToCanvas(this Canvas canvas, Vector3 world_position, Camera camera = null)
        {
            if (camera == null)
            {
                // With no camera given, Camera.main is used.
                camera = Camera.main;
            }
            var viewport_position = camera.WorldToViewportPoint(world_position);
            var canvas_rect = canvas.GetComponent<RectTransform>();
            Vector2 canvas_size = canvas_rect.sizeDelta;
            // The viewport point is 0..1 from the bottom-left. The result is that point scaled to
            // canvas size, less the canvas centre. Example: a 1920x1080 canvas and viewport
            // (0.25, 0.75) give (480-960, 810-540) = (-480, 270).
            return new Vector2((viewport_position.x * canvas_size.x - (canvas_size.x * 0.5f)),
                (viewport_position.y * canvas_size.y - (canvas_size.y * 0.5f)));
        }

        /// <summary>
        ///  设置物体X位置
        /// </summary>
        public static void SetX(this Transform t, float x)
        {
            // position returns a copy of a struct, so one axis is changed by building a new
            // Vector3 and assigning the whole value back. The other single-axis setters below work
            // the same way.
            var pos = t.position;
            pos = new Vector3(x, pos.y, pos.z);
            t.position = pos;
        }

        /// <summary>
        /// 设置物体y位置
        /// </summary>
        public static void SetY(this Transform t, float y)
        {
            var pos = t.position;
            pos = new Vector3(pos.x, y, pos.z);
            t.position = pos;
        }

        /// <summary>
        /// 设置物体z位置
        /// </summary>
        public static void SetZ(this Transform t, float z)
        {
            var pos = t.position;
            pos = new Vector3(pos.x, pos.y, z);
            t.position = pos;
        }

        public static void SetLocalX(this Transform t, float x)
        {
            var localPosition = t.localPosition;
            localPosition = new Vector3(x, localPosition.y, localPosition.z);
            t.localPosition = localPosition;
        }

        public static void SetLocalY(this Transform t, float y)
        {
            var localPosition = t.localPosition;
            localPosition = new Vector3(localPosition.x, y, localPosition.z);
            t.localPosition = localPosition;
        }



        public static void SetLocalZ(this Transform t, float z)
        {
            var localPosition = t.localPosition;
            localPosition = new Vector3(localPosition.x, localPosition.y, z);
            t.localPosition = localPosition;
        }

        public static void SetLocalPosition(this Transform t, Vector3 v)
        {
            t.localPosition = v;
        }

        public static void SetLocalPosition(this Transform t, Vector2 v)
        {
            // The Vector2 converts to a Vector3 with z = 0, so this overload also resets the local
            // z.
            t.localPosition = v;
        }

        public static void SetLocalPositionX(this Transform t, float x)
        {
            t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
        }

        public static void SetLocalPositionY(this Transform t, float y)
        {
            t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
        }

        public static void SetPosition(this Transform t, Vector3 v)
        {
            t.position = v;
        }

        public static void SetPosition(this Transform t, Vector2 v)
        {
            // As with the local overload, the world z becomes 0.
            t.position = v;
        }

        public static void SetPositionX(this Transform t, float x)
        {
            t.position = new Vector3(x, t.position.y, t.position.z);
        }

        public static void SetPositionY(this Transform t, float y)
        {
            t.position = new Vector3(t.position.x, y, t.position.z);
        }

        public static void SetLocalScale(this Transform t, float scale)
        {
            // Scales x and y uniformly and keeps the current z scale.
            t.localScale = new Vector3(scale, scale, t.localScale.z);
        }

        public static void SetLocalScale(this Transform t, Vector3 v)
        {
            t.localScale = v;
        }

        public static void SetLocalScaleX(this Transform t, float v)
        {
            var localScale = t.localScale;
            localScale = new Vector3(v, localScale.y, localScale.z);
            t.localScale = localScale;
        }

        public static void SetLocalScaleY(this Transform t, float v)
        {
            var localScale = t.localScale;
            localScale = new Vector3(localScale.x, v, localScale.z);
            t.localScale = localScale;
        }

        public static void SetLocalScaleZ(this Transform t, float v)
        {
            var localScale = t.localScale;
            localScale = new Vector3(localScale.x, localScale.y, v);
            t.localScale = localScale;
        }

        public static void SetAngleZ(this Transform t, float angle)
        {
            var eulerAngles = t.eulerAngles;
            // Only z is replaced; x and y are written back as they were read from eulerAngles.
            eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, angle);
            t.eulerAngles = eulerAngles;
        }

        public static void SetLocalAngleZ(this Transform t, float angle)
        {
            var localEulerAngles = t.localEulerAngles;
            localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, angle);
            t.localEulerAngles = localEulerAngles;
        }

        public static void SetAlpha(this SpriteRenderer spr, float v)
        {
            var color = spr.color;
            color = new Color(color.r, color.g, color.b, v);
            spr.color = color;
        }

        public static void SetAlpha(this Image img, float v)
        {
            var color = img.color;
            color = new Color(color.r, color.g, color.b, v);
            img.color = color;
        }

        public static GameObject AddChild(this GameObject parent, GameObject child, Vector3 pos = default(Vector3), Vector3 scale = default(Vector3))
        {
            // SetParent keeps the world position at first, but local position and scale are then
            // overwritten. Rotation keeps its world value.
            child.transform.SetParent(parent.transform);
            child.transform.localPosition = pos;
            // A zero scale argument equals the default and becomes Vector3.one, so this overload
            // cannot give a child zero scale.
            child.transform.localScale = scale == default(Vector3) ? Vector3.one : scale;
            return child;
        }

        public static GameObject AddChild(this GameObject parent, GameObject child, bool worldPositionStays)
        {
            child.transform.SetParent(parent.transform, worldPositionStays);
            return child;
        }

        public static bool ContainsChild(this GameObject parent, GameObject child)
        {
            // IsChildOf is true for any descendant, not only direct children, and also when child
            // is parent itself.
            return child.transform.IsChildOf(parent.transform);
        }

        public static RectTransform RectTransform(this GameObject go)
        {
            // Returns null for a GameObject whose transform is a plain Transform.
            return go.transform as RectTransform;
        }

        public static Vector2 LocalPositionToAnchoredPosition(this RectTransform rect)
        {
            // The parent must have a RectTransform, because its rect supplies the anchor
            // reference.
            RectTransform parent = rect.parent.GetComponent<RectTransform>();
            Vector3 value = rect.localPosition;
            Vector2 localPosition = new Vector2(value.x, value.y);

            // Rebuilds offsetMin and offsetMax from the current rect and localPosition, then
            // applies the pivot. Example: parent rect (-100,-50)-(100,50); child anchored at (0,0)
            // with rect (-10,-10)-(10,10), centre pivot and localPosition (0,0). Both parent
            // anchor points are (-100,-50), offsetMin is (90,40), offsetMax is (110,60), sizeDelta
            // is (20,20), and the result is (100,50).
            Vector2 parentAnchorMin = parent.rect.min + Vector2.Scale(rect.anchorMin, parent.rect.size);
            Vector2 nodeMin = rect.rect.min + localPosition;
            Vector2 offsetMin = nodeMin - parentAnchorMin;

            Vector2 parentAnchorMax = parent.rect.max - Vector2.Scale(Vector2.one - rect.anchorMax, parent.rect.size);
            Vector2 nodeMax = rect.rect.max + localPosition;
            Vector2 offsetMax = nodeMax - parentAnchorMax;

            Vector2 sizeDelta = offsetMax - offsetMin;
            Vector2 anchoredPosition = offsetMin + Vector2.Scale(sizeDelta, rect.pivot);
            return anchoredPosition;
        }


        /// <summary>
        /// 算出RectTransform在屏幕的矩形范围
        /// 不支持旋转的UI
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static Rect RectTransformToScreenSpace(this RectTransform self)
        {
            Vector2 size = Vector2.Scale(self.rect.size, self.lossyScale);

            // A zero world size falls back to the local scale.
            if (size == Vector2.zero)
            {
                size = Vector2.Scale(self.rect.size, self.localScale);
            }
            // The rectangle is centred on the world position. Example: rect 100x40, lossyScale
            // (2,2) and position (500,300) give x 400, y 260, width 200 and height 80.
            return new Rect((Vector2)self.position - (size * 0.5f), size);
        }

        public static RectTransform Left(this RectTransform rt, float x)
        {
            rt.offsetMin = new Vector2(x, rt.offsetMin.y);
            return rt;
        }

        public static RectTransform Right(this RectTransform rt, float x)
        {
            // offsetMax is measured from the upper-right anchors, so an inset of x from the right
            // edge is stored as -x; Top does the same for y. Left, Right, Bottom and Top all
            // return rt so calls can be chained.
            rt.offsetMax = new Vector2(-x, rt.offsetMax.y);
            return rt;
        }

        public static RectTransform Bottom(this RectTransform rt, float y)
        {
            rt.offsetMin = new Vector2(rt.offsetMin.x, y);
            return rt;
        }

        public static RectTransform Top(this RectTransform rt, float y)
        {
            rt.offsetMax = new Vector2(rt.offsetMax.x, -y);
            return rt;
        }

        /// <summary>
        /// 得到父对象
        /// </summary>
        public static GameObject Parent(this GameObject obj)
        {
            GameObject parent = null;
            if (obj.transform.parent != null)
            {
                // A root object gives null.
                parent = obj.transform.parent.gameObject;
            }
            return parent;
        }


        /// <summary>
        /// Animator: 动画是否已经播放完成
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsPlayFinished(this Animator animator, string name)
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            // Checks layer 0 only. The integer part of normalizedTime counts loops, so a looping
            // state reads as finished once its first loop passes, for example at 1.5. During a
            // transition the result is false.
            return state.IsName(name) && state.normalizedTime > 1.0 && !animator.IsInTransition(0);
        }

        public static bool IsPlayFinished(this Animator animator, int hash)
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            // shortNameHash is the hash of the state name without the layer prefix, as produced by
            // Animator.StringToHash.
            return state.shortNameHash == hash && state.normalizedTime > 1.0 && !animator.IsInTransition(0);
        }

        public static bool IsPlaying(this Animator animator, string name)
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            // There is no transition check here. A state at exactly 1.0 counts as neither playing
            // nor finished.
            return state.IsName(name) && state.normalizedTime < 1.0;
        }

        public static bool IsPlaying(this Animator animator, int hash)
        {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            return state.shortNameHash == hash && state.normalizedTime < 1.0;
        }



        /// <summary>
        /// Unity基础类: 实例化对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static UnityEngine.Object Instantiate(this UnityEngine.Object obj)
        {
            return UnityEngine.Object.Instantiate(obj);
        }

        /// <summary>
        /// Unity基础类: 实例化对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static GameObject InstantiateToGameObject(this UnityEngine.Object obj)
        {
            // The cast throws InvalidCastException when obj is not a GameObject, for example a
            // component, whose clone is also a component.
            return (GameObject)UnityEngine.Object.Instantiate(obj);
        }

        /// <summary>
        ///  Unity基础类: 实例化对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static GameObject InstantiateToGameObject(this UnityEngine.Object obj, Vector3 pos, Quaternion quaternion)
        {
            return (GameObject)UnityEngine.Object.Instantiate(obj,pos,quaternion);
        }

        /// <summary>
        /// Unity基础类: 摧毁对象或组件
        /// </summary>
        /// <param name="obj"></param>
        public static void Destroy(this UnityEngine.Object obj)
        {
            // Unity defers Destroy until the end of the current frame; the DestroyImmediate
            // overloads remove the object at once.
            UnityEngine.Object.Destroy(obj);
        }

        public static void DestroyImmediate(this UnityEngine.Object obj, bool allowDestroyingAssets)
        {
            UnityEngine.Object.DestroyImmediate(obj, allowDestroyingAssets);
        }

        public static void DestroyImmediate(this UnityEngine.Object obj)
        {
            UnityEngine.Object.DestroyImmediate(obj);
        }

        public static string ToDetailString(this Vector3 target)
        {
            // Prints six fixed decimals, e.g. (1.000000, 0.500000, 0.000000). string.Format uses
            // the current culture for the decimal separator.
            return string.Format("({0:F6}, {1:F6}, {2:F6})", target.x, target.y, target.z);
        }
        public static string ToDetailString(this Vector2 target)
        {
            return string.Format("({0:F6}, {1:F6})", target.x, target.y);
        }
        public static string ToDetailString(this Quaternion target)
        {
            return string.Format("({0:F6}, {1:F6}, {2:F6}, {3:F6})", target.x, target.y, target.z, target.w);
        }

        public static Texture2D Duplicate(this Texture2D source, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Linear)
        {
            RenderTexture rt = RenderTexture.GetTemporary(source.width, source.height, 0, format, readWrite);
            // The source is copied on the GPU into a temporary render texture and read back from
            // there, so its own pixel data is not read on the CPU.
            Graphics.Blit(source, rt);
            RenderTexture previous = RenderTexture.active;
            // ReadPixels reads from RenderTexture.active, so rt is made active only for the read.
            // The previous target is restored before the temporary texture is released.
            RenderTexture.active = rt;
            Texture2D output = new Texture2D(source.width, source.height);
            output.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
            output.Apply();
            RenderTexture.active = previous;
            RenderTexture.ReleaseTemporary(rt);
            return output;
        }

        static public Color GetColor(string hexColorStr)
        {
            Color color = Color.black;
            // Parses HTML-style color strings such as "#FF8800", "#FF880080" or a color name.
            UnityEngine.ColorUtility.TryParseHtmlString(hexColorStr, out color);
            return color;
        }
    }
}
