// Stand-in for Unity's Transform and RectTransform (the engine is not here). Positions add up along
// the parents; parents' rotation and scale are ignored.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition, so the world position shifts with the new
            // parent. Unity's parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        // A direct child.
        public Transform Find(string name) => children.Find(c => c.name == name);

        internal void takePlaceOf(Transform old)
        {
            parent = old.parent;
            old.parent = null;
            foreach (var child in old.children.ToArray()) child.parent = this;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        // Bottom-left, top-left, top-right, bottom-right.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var bottomLeft = position - new Vector3(pivot.x * sizeDelta.x, pivot.y * sizeDelta.y, 0f);
            fourCornersArray[0] = bottomLeft;
            fourCornersArray[1] = bottomLeft + new Vector3(0f, sizeDelta.y, 0f);
            fourCornersArray[2] = bottomLeft + new Vector3(sizeDelta.x, sizeDelta.y, 0f);
            fourCornersArray[3] = bottomLeft + new Vector3(sizeDelta.x, 0f, 0f);
        }
    }
}
