// Stand-in for the Unity engine (not rebuilt): UnityEvent and its persistent (Inspector) listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, RuntimeOnly = 2 }

    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            public Object Target;
            public string Method;
            public object Argument;
            public UnityEventCallState State = UnityEventCallState.RuntimeOnly;
        }

        [SerializeField] List<PersistentCall> _persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> _calls = new List<Delegate>();

        public int GetPersistentEventCount() { return _persistentCalls.Count; }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            if (index < 0 || index >= _persistentCalls.Count) throw new ArgumentOutOfRangeException("index");
            _persistentCalls[index].State = state;
        }

        // stand-in-only: what the Inspector does.
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            _persistentCalls.Add(new PersistentCall { Target = target, Method = method, Argument = argument });
        }

        public void RemoveAllListeners() { _calls.Clear(); }

        protected void AddCall(Delegate d) { _calls.Add(d); }
        protected void RemoveCall(Delegate d) { _calls.RemoveAll(c => c.Equals(d)); }

        // Persistent listeners first (a silenced or destroyed target is skipped); then the runtime
        // ones, as they stand when Invoke starts.
        protected Delegate[] InvokePersistent(object[] args)
        {
            var calls = _calls.ToArray();
            foreach (var p in _persistentCalls.ToArray())
            {
                if (p.State == UnityEventCallState.Off || p.Target == null || string.IsNullOrEmpty(p.Method)) continue;
                try { CallPersistent(p, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            return calls;
        }

        static void CallPersistent(PersistentCall p, object[] args)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            var type = p.Target.GetType();
            var prop = type.GetProperty(p.Method, f);
            var methods = type.GetMethods(f).Where(m => m.Name == p.Method).ToList();
            if (prop != null && prop.CanWrite) methods.Add(prop.GetSetMethod(true));
            var one = methods.FirstOrDefault(m => m.GetParameters().Length == 1);
            if (p.Argument != null && one != null)
            {
                one.Invoke(p.Target, new[] { Convert(p.Argument, one.GetParameters()[0].ParameterType) });
                return;
            }
            if (args.Length == 1)
            {
                var match = methods.FirstOrDefault(m => m.GetParameters().Length == 1 &&
                    (args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])));
                if (match != null) { match.Invoke(p.Target, args); return; }
            }
            var none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (none == null) throw new MissingMethodException(type.Name, p.Method);
            none.Invoke(p.Target, null);
        }

        static object Convert(object v, Type t)
        {
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return v is string ? Enum.Parse(t, (string)v) : Enum.ToObject(t, v);
            return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { foreach (UnityAction c in InvokePersistent(new object[0])) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in InvokePersistent(new object[] { arg0 })) c(arg0); }
    }
}
