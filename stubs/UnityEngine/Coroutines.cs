// Stand-in for the Unity engine (not rebuilt): coroutines and what they wait on; Host.Step resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSecondsRealtime(float time) { _seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        int _frame;
        float _until;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal void Advance()
        {
            while (_stack.Count > 0 && !_done)
            {
                var top = _stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        _stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e, _owner);
                    break;
                }
                if (top.Current is IEnumerator inner)
                {
                    _stack.Push(inner);
                    continue;
                }
                _wait = top.Current;
                _frame = Host._frame + (_wait is WaitForEndOfFrame && !Host._endOfFrame ? 0 : 1);
                _until = _wait is WaitForSeconds s ? Time.time + s._seconds
                    : _wait is WaitForSecondsRealtime r ? Time.realtimeSinceStartup + r._seconds : 0;
                return;
            }
            _done = true;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (_done || Host._frame < _frame) return false;
            if (_wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (_wait)
            {
                case WaitForSeconds _: return Time.time >= _until;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= _until;
                case Coroutine c: return c._done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }
}
