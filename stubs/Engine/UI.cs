// Stand-in for Unity's UI components (UnityEngine.UI: Image, Text, Button, Slider, layout; CanvasGroup)
// and UnityEngine.Events (UnityEvent with scene-wired "persistent" calls and code-added listeners).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A call wired in the scene: a method by name on a target object, with an optional fixed argument
    /// (int, float, string, bool or an engine object, as Unity's inspector allows).
    /// </summary>
    public abstract class UnityEventBase : ICloneWithMap
    {
        class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
        }

        [NonSerialized] readonly List<PersistentCall> persistent = new List<PersistentCall>();

        /// <summary>Scene wiring: on Invoke, calls target.methodName(argument) unless target is destroyed.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistent.Add(new PersistentCall { target = target, method = methodName, argument = argument });
        }

        /// <summary>Persistent calls follow the copy (targets inside the copied tree are remapped);
        /// listeners added by code stay behind, as in Unity.</summary>
        object ICloneWithMap.CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent)
                copy.persistent.Add(new PersistentCall { target = (Object)Engine.CopyValue(p.target, map), method = p.method, argument = Engine.CopyValue(p.argument, map) });
            return copy;
        }

        /// <summary>Runs the persistent calls; a one-parameter method without a fixed argument gets the
        /// event's own argument when it fits.</summary>
        protected void InvokePersistent(object dynamicArg, Type dynamicType)
        {
            foreach (var p in persistent.ToList())
            {
                if (p.target == null) continue;
                var arg = p.argument;
                if (arg == null && dynamicType != null && Messages.Accepts(p.target.GetType(), p.method, dynamicType)) arg = dynamicArg;
                Messages.Send(p.target, p.method, arg, true);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (var l in listeners.ToList()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, typeof(T0));
        }
    }

    /// <summary>Calls a method by name with 0 or 1 argument (scene wiring, animation events, SendMessage).</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type t, string name)
        {
            if (!cache.TryGetValue((t, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var type = t; type != null && type != typeof(object); type = type.BaseType)
                    list.AddRange(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
                cache[(t, name)] = found = list.ToArray();
            }
            return found;
        }

        static bool Fits(Type param, Type arg)
        {
            return param.IsAssignableFrom(arg) || (param.IsEnum && (arg == typeof(int) || arg.IsEnum))
                || (param.IsPrimitive && (arg.IsPrimitive || arg.IsEnum));
        }

        internal static bool Accepts(Type target, string name, Type arg)
        {
            return Methods(target, name).Any(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, arg));
        }

        /// <summary>True when target has the method. Errors inside the method are rethrown as they are
        /// (rethrow) or logged.</summary>
        internal static bool Send(object target, string name, object arg, bool rethrow)
        {
            var all = Methods(target.GetType(), name);
            var m = arg == null ? all.FirstOrDefault(x => x.GetParameters().Length == 0) : all.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, arg.GetType()));
            m = m ?? all.FirstOrDefault(x => x.GetParameters().Length == 0) ?? all.FirstOrDefault();
            if (m == null) return false;
            var ps = m.GetParameters();
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) }); }
            catch (TargetInvocationException e)
            {
                if (rethrow) ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static object Convert(object arg, Type t)
        {
            if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(arg)) return arg;
            if (t.IsEnum) return Enum.ToObject(t, System.Convert.ToInt64(arg));
            if (arg is Enum) return System.Convert.ChangeType(System.Convert.ToInt64(arg), t);
            return System.Convert.ChangeType(arg, t);
        }
    }
}

namespace UnityEngine
{
    /// <summary>Fades and locks a UI subtree; Button.Click honours interactable.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        /// <summary>The graphic the selectable tints; the object's own one when none is set.</summary>
        public Graphic targetGraphic;

        public Image image
        {
            get { if (targetGraphic == null) targetGraphic = GetComponent<Graphic>(); return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>Whether a player could use it now: active, enabled, interactable and not in a
        /// CanvasGroup that blocks input.</summary>
        public bool IsInteractable()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A player's press: invokes onClick only when the button can be used. True if it clicked.</summary>
        public bool Click()
        {
            if (!IsInteractable()) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public abstract class LayoutGroup : UIBehaviour { }
    public class VerticalLayoutGroup : LayoutGroup { }
}
