// Stand-in for the Unity engine (not rebuilt): Animator (named states, no clips), its state info and state machine behaviours.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash) { shortNameHash = hash; }
        public int shortNameHash { get; }
    }

    public class Animator : Behaviour
    {
        [SerializeField] List<StateMachineBehaviour> _behaviours = new List<StateMachineBehaviour>();
        [NonSerialized] string _current, _next;
        [NonSerialized] float _fadeLeft;

        // Unity's hash of a state name (CRC-32 of its UTF-8 bytes).
        public static int StringToHash(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            var crc = 0xFFFFFFFFu;
            foreach (var b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        public void AddBehaviour(StateMachineBehaviour behaviour) => _behaviours.Add(behaviour); // stand-in-only

        // The state already playing goes on: no transition, as in Unity.
        public void Play(string stateName)
        {
            // Here any name is taken as a state, whereas Unity logs a warning and changes nothing
            // when its controller lacks that state.
            if (!_on || _next == null && stateName == _current) return;
            if (_next != null) EndTransition();
            Exit(_current);
            _current = stateName;
            Enter(stateName);
        }

        // What a controller's transition does: next state entered now, current one left when the fade ends.
        public void CrossFade(string stateName, float transitionDuration) // stand-in-only
        {
            if (!_on) return;
            if (_next != null) EndTransition();
            if (transitionDuration <= 0 || _current == null)
            {
                Play(stateName);
                return;
            }
            _next = stateName;
            // Here the duration is counted down in seconds of Time.deltaTime, whereas Unity's
            // CrossFade takes it as a fraction of the current state's length.
            _fadeLeft = transitionDuration;
            Enter(stateName);
        }

        public bool IsInTransition(int layerIndex) => _next != null;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(StringToHash(_current));
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(StringToHash(_next));

        internal void Tick()
        {
            if (_current != null) Each(_current, (b, info) => { b.OnStateUpdate(this, info, 0); b.OnStateUpdate(this, info, 0, default); });
            if (_next != null) Each(_next, (b, info) => { b.OnStateUpdate(this, info, 0); b.OnStateUpdate(this, info, 0, default); });
            if (_next != null && (_fadeLeft -= Time.deltaTime) <= 0) EndTransition();
        }

        void EndTransition()
        {
            var old = _current;
            _current = _next;
            _next = null;
            Exit(old);
        }

        void Enter(string state) => Each(state, (b, info) => { b.OnStateEnter(this, info, 0); b.OnStateEnter(this, info, 0, default); });
        void Exit(string state) => Each(state, (b, info) => { b.OnStateExit(this, info, 0); b.OnStateExit(this, info, 0, default); });

        void Each(string state, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            if (state == null) return;
            var info = new AnimatorStateInfo(StringToHash(state));
            foreach (var b in _behaviours.ToArray())
            {
                if (!b) continue;
                try { call(b, info); }
                catch (Exception e) { Debug.LogException(e, this); }
            }
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller) { }
    }
}

namespace UnityEngine.Experimental.Director
{
    public struct AnimatorControllerPlayable { }
}
