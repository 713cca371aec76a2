// Stand-in for Unity's Animator, its controller asset, StateMachineBehaviour and AnimatorStateInfo:
// a small one-layer state machine that the host sets up like a controller asset (states with a length,
// transitions on triggers and bools, animation events that call methods by name, state behaviours).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The controller asset, shared by every Animator that plays it (Instantiate copies share it).
    /// The first state is the default one. Event and Behaviour apply to the state declared last.
    /// </summary>
    public class AnimatorController
    {
        public const string Any = "Any";

        internal class StateDef
        {
            public string name;
            public float length;
            public bool loop;
            public string next;
            public readonly List<(float time, string method, object argument)> events = new List<(float, string, object)>();
            public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        internal class TransitionDef
        {
            public string from, to, trigger, boolName;
            public bool boolValue;
        }

        internal readonly List<StateDef> states = new List<StateDef>();
        internal readonly List<TransitionDef> transitions = new List<TransitionDef>();

        /// <summary>A state lasting length seconds: it loops, or on its end goes to next (or stays at its end).</summary>
        public AnimatorController State(string name, float length, bool loop = false, string next = null)
        {
            states.Add(new StateDef { name = name, length = length, loop = loop, next = next });
            return this;
        }

        /// <summary>An animation event: at normalizedTime of the state, method(argument) is sent to every
        /// MonoBehaviour of the animator's object that has it.</summary>
        public AnimatorController Event(float normalizedTime, string method, object argument = null)
        {
            var events = states.Last().events;
            events.Add((normalizedTime, method, argument));
            events.Sort((a, b) => a.time.CompareTo(b.time));
            return this;
        }

        /// <summary>A StateMachineBehaviour of the state; each Animator gets its own copy, as in Unity.</summary>
        public AnimatorController Behaviour(StateMachineBehaviour behaviour)
        {
            states.Last().behaviours.Add(behaviour);
            return this;
        }

        /// <summary>From a state (or Any) to another when the trigger is set and/or the bool has boolValue.
        /// Any-state transitions are checked first; a taken transition consumes its trigger.</summary>
        public AnimatorController Transition(string from, string to, string trigger = null, string boolName = null, bool boolValue = true)
        {
            transitions.Add(new TransitionDef { from = from, to = to, trigger = trigger, boolName = boolName, boolValue = boolValue });
            return this;
        }

        internal StateDef Find(string name) { return states.FirstOrDefault(s => s.name == name); }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        /// <summary>A fresh instance with the serialized (public or [SerializeField]) fields of this one.</summary>
        internal StateMachineBehaviour CopyForAnimator()
        {
            var copy = (StateMachineBehaviour)Activator.CreateInstance(GetType());
            for (var t = GetType(); t != typeof(StateMachineBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) f.SetValue(copy, f.GetValue(this));
            copy.name = name;
            return copy;
        }
    }

    /// <summary>
    /// Plays its controller one Update at a time. Parameters and the current state belong to this
    /// Animator and, as in Unity, are reset when it is disabled or its object goes inactive.
    /// </summary>
    public class Animator : MonoBehaviour
    {
        public AnimatorController controller;

        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] Dictionary<AnimatorController.StateDef, StateMachineBehaviour[]> own = new Dictionary<AnimatorController.StateDef, StateMachineBehaviour[]>();
        [NonSerialized] AnimatorController.StateDef state;
        [NonSerialized] bool entered, needsReset;
        [NonSerialized] float time;
        [NonSerialized] int nextEvent, epoch;

        public void SetTrigger(string name) { Ready(); triggers.Add(name); }
        public void ResetTrigger(string name) { Ready(); triggers.Remove(name); }
        public void SetBool(string name, bool value) { Ready(); bools[name] = value; }
        public bool GetBool(string name) { Ready(); return bools.TryGetValue(name, out var v) && v; }

        /// <summary>Jumps to the state at once: exit behaviours of the old state, enter of the new one.</summary>
        public void Play(string stateName, int layer = -1)
        {
            Ready();
            var s = controller == null ? null : controller.Find(stateName);
            if (s != null) Switch(s);
        }

        AnimatorStateInfo Info()
        {
            if (state == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo { name = state.name };
        }

        void Ready()
        {
            if (!needsReset) return;
            needsReset = false;
            bools.Clear();
            triggers.Clear();
            state = null;
            epoch++;
        }

        void OnDisable() { needsReset = true; epoch++; }

        StateMachineBehaviour[] Own(AnimatorController.StateDef s)
        {
            if (!own.TryGetValue(s, out var list)) own[s] = list = s.behaviours.Select(b => b.CopyForAnimator()).ToArray();
            return list;
        }

        /// <summary>Leaves the current state for s; false when a callback moved the animator elsewhere.</summary>
        bool Switch(AnimatorController.StateDef s)
        {
            int e = ++epoch;
            var from = state;
            bool wasEntered = entered;
            var info = Info();
            state = s; entered = false; time = 0; nextEvent = 0;
            if (from != null && wasEntered)
                foreach (var b in Own(from)) { b.OnStateExit(this, info, 0); if (epoch != e) return false; }
            return Enter();
        }

        bool Enter()
        {
            int e = epoch;
            entered = true;
            foreach (var b in Own(state)) { b.OnStateEnter(this, Info(), 0); if (epoch != e) return false; }
            return true;
        }

        bool Holds(AnimatorController.TransitionDef t)
        {
            return (t.trigger == null || triggers.Contains(t.trigger)) && (t.boolName == null || GetBool(t.boolName) == t.boolValue);
        }

        void Update()
        {
            if (controller == null) return;
            Ready();
            if (state == null)
            {
                state = controller.states.FirstOrDefault();
                if (state == null) return;
                entered = false; time = 0; nextEvent = 0;
            }
            if (!entered && !Enter()) return;
            var t = controller.transitions.FirstOrDefault(x => x.from == AnimatorController.Any && (x.to != state.name || x.trigger != null) && Holds(x))
                 ?? controller.transitions.FirstOrDefault(x => x.from == state.name && Holds(x));
            if (t != null)
            {
                if (t.trigger != null) triggers.Remove(t.trigger);
                var to = controller.Find(t.to);
                if (to != null && !Switch(to)) return;
            }
            Advance(Time.deltaTime);
        }

        /// <summary>Moves the clip time on, firing the events passed (again on every loop).</summary>
        void Advance(float dt)
        {
            int e = epoch;
            var s = state;
            time += dt;
            while (true)
            {
                bool wraps = s.loop && s.length > 0 && time >= s.length;
                float upTo = wraps ? s.length : time;
                while (nextEvent < s.events.Count && s.events[nextEvent].time * s.length <= upTo)
                {
                    var ev = s.events[nextEvent++];
                    foreach (var b in GetComponents<MonoBehaviour>())
                        if (b != this) Messages.Send(b, ev.method, ev.argument, false);
                    if (epoch != e) return;
                }
                if (!wraps) break;
                time -= s.length; nextEvent = 0;
            }
            if (!s.loop && s.next != null && time >= s.length)
            {
                var to = controller.Find(s.next);
                if (to != null) Switch(to);
            }
        }
    }
}
