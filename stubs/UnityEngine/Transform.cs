// Stand-in for the Unity engine: Transform and RectTransform. A child's world position is its
// parent's plus its localPosition; parent rotation and scale do not move children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            attachTo(p);
            position = world;
        }

        /// <summary>With worldPositionStays false, keeps the local position, as UI does.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) SetParent(p);
            else attachTo(p);
        }

        /// <summary>Keeps the local position.</summary>
        internal void attachTo(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 pivot = new Vector2(.5f, .5f);
        public Vector2 sizeDelta;

        /// <summary>Plain form: the size along that edge, and the centre inset from it.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            float centre = (edge == Edge.Left || edge == Edge.Bottom ? 1 : -1) * (inset + size / 2);
            if (edge == Edge.Left || edge == Edge.Right)
            {
                sizeDelta.x = size;
                localPosition.x = centre;
            }
            else
            {
                sizeDelta.y = size;
                localPosition.y = centre;
            }
        }
    }
}
