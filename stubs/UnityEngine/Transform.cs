/*
 * Stand-in for the Unity engine: position in the hierarchy. The world position is the parent's
 * plus the local one (no rotation or scale); SetParent(p, false) keeps the local coordinates.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        public Quaternion rotation = Quaternion.identity;

        public virtual Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform ? value - parentTransform.position : value; }
        }

        /// <summary>
        /// Read-only in this stub; in Unity, parent can also be assigned, which reparents as
        /// SetParent(value) does and keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent)
                newParent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
