// Stand-in for Unity's Transform: a position in the hierarchy (no rotation or scale), parenting
// that keeps the world position, and the children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
                Engine.Refresh(gameObject);
            }
        }

        /// <summary>
        /// A direct child by name, inactive ones included.
        /// </summary>
        public Transform FindChild(string name)
        {
            // Unlike Unity, where FindChild takes a slash-separated path as Find does, this stub
            // only compares the whole string with each direct child's name, so a path finds
            // nothing.
            foreach (Transform child in children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }
    }
}
