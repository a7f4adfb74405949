// Stand-in for the Unity engine (not rebuilt): Transform, the parent/child tree and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => _parent;
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
        /// <summary>
        /// This iterates a copy of the child list, so a foreach still visits every child it started
        /// with even if children are detached during the loop; Unity's enumerator walks the live
        /// list by index and skips children moved out mid-loop.
        /// </summary>
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        public Vector3 position
        {
            get
            {
                var p = localPosition;
                for (var t = _parent; t != null; t = t._parent) p = t.localRotation * Mul(t.localScale, p) + t.localPosition;
                return p;
            }
            set => localPosition = _parent == null ? value : _parent.ToLocal(value);
        }

        // A world point in this transform's local space: each level's scale, rotation and position undone in turn.
        Vector3 ToLocal(Vector3 world) =>
            Div(Inverse(localRotation) * ((_parent == null ? world : _parent.ToLocal(world)) - localPosition), localScale);

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale => _parent == null ? localScale : Mul(_parent.lossyScale, localScale);

        public Vector3 eulerAngles
        {
            set => rotation = Quaternion.Euler(value);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (var t = parent; t != null; t = t._parent)
                if (t == this) return;
            var pos = position;
            var rot = rotation;
            var scale = lossyScale;
            var scene = root._go._scene;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (parent == null) _go._scene = scene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = parent == null ? scale : Div(scale, parent.lossyScale);
            }
            Host.RefreshTree(_go);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
        static float D(float a, float b) => b == 0 ? 0 : a / b;
        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    }
}
