// Stand-in for the Unity engine (not rebuilt): GameObject, a node of the scene holding components.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _template;
        internal SceneData _scene;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            _template = template;
            if (!template)
            {
                _scene = Host.SceneForNew();
                Host._objects.Add(this);
            }
            _transform = new Transform { _go = this };
            _components.Add(_transform);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public Scene scene => new Scene(_transform.root._go._scene);
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_template && !_destroyed && ActiveChain;
        internal bool ActiveChain => _activeSelf && (_transform._parent == null || _transform._parent._go.ActiveChain);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.Types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _components.Add(c);
            Serializer.FillDefaults(c);
            Host.RefreshComponent(c, activeInHierarchy);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.ActiveChain) return;
            foreach (var c in go._components)
                if (!c._destroyed && c is T t) list.Add(t);
            foreach (var child in go._transform._children) Collect(child._go, includeInactive, list);
        }
    }
}
