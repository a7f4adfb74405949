// Stand-in for the Unity engine (not rebuilt): Object, the base of everything the engine keeps.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int _lastId;
        int _id;
        string _name;
        internal bool _destroyed, _destroyQueued;

        public Object() { _id = ++_lastId; }

        public string name
        {
            get => this is Component c && c._go != null ? c._go.name : _name;
            set { if (this is Component c && c._go != null) c._go.name = value; else _name = value; }
        }

        public int GetInstanceID() => _id != 0 ? _id : (_id = ++_lastId);
        public override int GetHashCode() => GetInstanceID();
        public override bool Equals(object other) => (other == null || other is Object) && Same(this, other as Object);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        static bool Same(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !obj._destroyQueued)
            {
                obj._destroyQueued = true;
                Host._toDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?._go;
            // A child object is skipped silently in this stub, while Unity also leaves it alone
            // but logs a warning.
            if (go != null && go.transform._parent == null) go._scene = Host.DontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Serializer.Instantiate(original);
    }
}
