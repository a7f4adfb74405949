// Stand-in for the Unity engine (not rebuilt): Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;
        internal bool _awoken, _on;

        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        public T GetComponent<T>() => _go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true, _started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                if (_go != null) Host.RefreshComponent(this, _go.activeInHierarchy);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            c.Advance();
            if (!c._done) Host._coroutines.Add(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host._coroutines)
                if (ReferenceEquals(c._owner, this)) c._done = true;
        }
    }
}
