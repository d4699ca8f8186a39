// Stand-in for UnityEngine.Transform and RectTransform: the real parent/children hierarchy, positions without rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the hierarchy as a parent link plus an ordered child list, and registers parentless
    /// transforms as scene roots. World values come from walking up the parents: scale multiplies,
    /// Euler angles add and positions use scale only. Reparenting rebuilds local values from the
    /// saved world ones, then asks the lifecycle code to refresh the moved subtree.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos;
        private Vector3 localScl = Vector3.one;
        private Vector3 localEuler;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a copy of the child list, so reparenting children inside a foreach still
            // visits each one; Unity walks the live list, where such a loop skips children.
            return new List<Transform>(children).GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = value; }
        }

        public Vector3 eulerAngles
        {
            // Parent and local angles are added component by component, which matches Unity only
            // for rotation about a single axis; Unity composes the rotations as quaternions.
            get { return parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler; }
            set { localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        // Rotation is kept as angles only; points are mapped by position and scale.
        public Vector3 TransformPoint(Vector3 position)
        {
            return this.position + Vector3.Scale(lossyScale, position);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 s = lossyScale;
            Vector3 d = position - this.position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform)
            {
                return;
            }
            Vector3 worldPos = position;
            Vector3 worldScale = lossyScale;
            Vector3 worldEuler = eulerAngles;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Scene.RemoveRoot(gameObject);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Scene.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = worldPos;
                eulerAngles = worldEuler;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y,
                    ps.z == 0 ? 0 : worldScale.z / ps.z);
            }
            Lifecycle.RefreshTree(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentTransform == null ? null : parentTransform.children;
            if (list == null)
            {
                Scene.SetRootIndex(gameObject, index);
                return;
            }
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == parent)
                {
                    return true;
                }
            }
            return false;
        }

        // Finds a child by name or path ("a/b"). Under a placeholder prefab, a missing name is looked up
        // among all descendants and, when still missing, created as a child.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform c in current.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null && current.gameObject.isPlaceholder)
                {
                    next = current.FindDescendant(part) ?? current.MakePlaceholderChild(part);
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        private Transform FindDescendant(string n)
        {
            foreach (GameObject go in Scene.Subtree(gameObject))
            {
                if (go != gameObject && go.name == n)
                {
                    return go.transform;
                }
            }
            return null;
        }

        private Transform MakePlaceholderChild(string n)
        {
            GameObject child = new GameObject(n, true, true);
            Transform t = child.transform;
            t.parentTransform = this;
            children.Add(t);
            return t;
        }

        // AddComponent<RectTransform> on a plain object swaps its Transform for a RectTransform.
        internal void ReplaceWith(Transform replacement)
        {
            replacement.owner = owner;
            replacement.parentTransform = parentTransform;
            replacement.localPos = localPos;
            replacement.localScl = localScl;
            replacement.localEuler = localEuler;
            replacement.children.AddRange(children);
            foreach (Transform c in children)
            {
                c.parentTransform = replacement;
            }
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
            }
            owner.components[0] = replacement;
        }

        internal virtual void CopyFrom(Transform source)
        {
            localPos = source.localPos;
            localScl = source.localScl;
            localEuler = source.localEuler;
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 sizeDeltaValue = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Returns localPosition directly, which in Unity holds only when the anchor reference
            // point coincides with the parent's pivot.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 anchorMin
        {
            get { return anchorMinValue; }
            set { anchorMinValue = value; }
        }

        public Vector2 anchorMax
        {
            get { return anchorMaxValue; }
            set { anchorMaxValue = value; }
        }

        public Vector2 pivot
        {
            get { return pivotValue; }
            set { pivotValue = value; }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        public Rect rect
        {
            get
            {
                // Size is sizeDelta alone and the anchors are never read, whereas Unity adds the
                // anchor span times the parent's size, so stretched elements differ.
                return new Rect(-pivotValue.x * sizeDeltaValue.x, -pivotValue.y * sizeDeltaValue.y, sizeDeltaValue.x,
                    sizeDeltaValue.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDeltaValue, pivotValue); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDeltaValue -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivotValue);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDeltaValue += offset;
                anchoredPosition += Vector2.Scale(offset, pivotValue);
            }
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            if (source is RectTransform r)
            {
                anchorMinValue = r.anchorMinValue;
                anchorMaxValue = r.anchorMaxValue;
                pivotValue = r.pivotValue;
                sizeDeltaValue = r.sizeDeltaValue;
            }
        }
    }
}
