// Stand-in for Unity's Transform: the object hierarchy and a plain position, rotation and scale
// (world values follow the parent's position and scale; rotation is kept as given). Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (parentT == value) return;
                bool was = go.activeInHierarchy;
                parentT?.children.Remove(this);
                // Local values are kept, so the world position moves with the new parent; Unity's
                // parent setter keeps the world position instead.
                parentT = value;
                parentT?.children.Add(this);
                bool now = go.activeInHierarchy;
                if (!was && now) Scene.Activate(go);
                else if (was && !now) Scene.Deactivate(go);
            }
        }

        public Transform root { get { return parentT == null ? this : parentT.root; } }
        /// <summary>
        /// Only direct children match, by whole name; Unity's Transform.Find also follows
        /// slash-separated paths such as "a/b".
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set { localPosition = parentT == null ? value : Vector3.Scale(value - parentT.position, Inverse(parentT.lossyScale)); }
        }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 v) { localPosition += rotation * v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
        }
    }
}
