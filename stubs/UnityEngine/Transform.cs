// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Transform: a child's position is its parent's position plus its localPosition (no rotation or
// scale applied to positions); rotations compose.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : parentT.rotation.Inverse() * value;
        }
        public Vector3 right => rotation * Vector3.right;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            Host.Sync(go);
        }
    }
}
