// Stand-in for the Unity engine's Transform: the place of a GameObject in the hierarchy, with local
// position, rotation and scale; world values are composed from the parent chain.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();

        private Transform parentTransform;
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        /// <summary>Takes over the place of the transform it replaces (a RectTransform added to an object).</summary>
        internal void TakeOver(Transform old)
        {
            localPositionValue = old.localPositionValue;
            localRotationValue = old.localRotationValue;
            localScaleValue = old.localScaleValue;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.Children[parentTransform.Children.IndexOf(old)] = this;
            }
            Children.AddRange(old.Children);
            foreach (var child in Children)
            {
                child.parentTransform = this;
            }
            old.Children.Clear();
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        /// <summary>
        /// Internal here, while Unity's Transform.root is public.
        /// </summary>
        internal Transform root
        {
            get
            {
                var current = this;
                while (current.parentTransform != null)
                {
                    current = current.parentTransform;
                }
                return current;
            }
        }

        public int childCount => Children.Count;

        public Vector3 localPosition
        {
            get => localPositionValue;
            set => localPositionValue = value;
        }

        /// <summary>
        /// Internal here, while Unity's Transform.localRotation is public with a getter and a
        /// setter.
        /// </summary>
        internal Quaternion localRotation
        {
            get => localRotationValue;
            set => localRotationValue = value;
        }

        public Vector3 localScale
        {
            get => localScaleValue;
            set => localScaleValue = value;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue);
            set => localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue;
            set => localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Internal here, while Unity's Transform.lossyScale is public and read-only.
        /// </summary>
        internal Vector3 lossyScale => parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue);

        /// <summary>
        /// Only a getter in this stub; Unity's Transform.up also has a setter that turns the
        /// transform so that its up axis points along the given vector.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;

        /// <summary>From this transform's local space to world space.</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            var inParent = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        /// <summary>From world space to this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
            return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
        }

        /// <summary>Turns the transform by <paramref name="angle"/> degrees about the world axis through <paramref name="point"/>: position and rotation both change.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 unit = axis.normalized;
            float half = angle * (float)(System.Math.PI / 180.0) * 0.5f;
            float sin = (float)System.Math.Sin(half);
            var turn = new Quaternion(unit.x * sin, unit.y * sin, unit.z * sin, (float)System.Math.Cos(half));
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>Moves the transform under another; with worldPositionStays its world place is kept.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform)
            {
                return;
            }
            for (var check = newParent; check != null; check = check.parentTransform)
            {
                if (check == this)
                {
                    Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
                    return;
                }
            }
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            var wasActive = gameObject.activeInHierarchy;
            var oldParent = parentTransform;
            var oldScene = gameObject.SceneData;

            oldParent?.Children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(this);
                if (newParent.gameObject.IsAsset)
                {
                    gameObject.IsAsset = true;
                }
            }
            else
            {
                gameObject.MoveToScene(oldScene);
            }

            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                var parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            Messages.SendToObject(gameObject, "OnTransformParentChanged");
            if (oldParent != null)
            {
                Messages.SendToObject(oldParent.gameObject, "OnTransformChildrenChanged");
            }
            if (newParent != null)
            {
                Messages.SendToObject(newParent.gameObject, "OnTransformChildrenChanged");
            }

            var isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                Lifecycle.HierarchyActiveChanged(gameObject, isActive);
            }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? gameObject.SceneRootIndex() : parentTransform.Children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A transform with no parent keeps its place in this stub, while Unity's
            // SetSiblingIndex also reorders root objects within their scene.
            if (parentTransform == null)
            {
                return;
            }
            var siblings = parentTransform.Children;
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            siblings.Insert(index > siblings.Count ? siblings.Count : index, this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public bool IsChildOf(Transform other)
        {
            for (var current = this; current != null; current = current.parentTransform)
            {
                if (current == other)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(Children).GetEnumerator();
        }
    }
}
