// Plain stand-in of the Unity engine: UnityEvent (calls kept as target + method name + argument) and the UI components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>An inspector-wired call: a public method of target by name, with an optional constant argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public enum Kind { None, Int, Float, String, Bool }
        public Object target;
        public string methodName;
        public Kind kind;
        public string argument;

        internal object Value => kind switch
        {
            Kind.Int => int.Parse(argument, CultureInfo.InvariantCulture),
            Kind.Float => float.Parse(argument, CultureInfo.InvariantCulture),
            Kind.Bool => bool.Parse(argument),
            Kind.String => argument,
            _ => null
        };
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>
        /// UnityEvent has no such method in Unity, where persistent calls come from the inspector
        /// or the editor-only UnityEventTools; AddListener for runtime listeners is absent from
        /// this stub.
        /// </summary>
        public void AddPersistentCall(Object target, string methodName) => Add(target, methodName, PersistentCall.Kind.None, null);
        public void AddPersistentCall(Object target, string methodName, int argument) => Add(target, methodName, PersistentCall.Kind.Int, argument.ToString(CultureInfo.InvariantCulture));
        public void AddPersistentCall(Object target, string methodName, float argument) => Add(target, methodName, PersistentCall.Kind.Float, argument.ToString("R", CultureInfo.InvariantCulture));
        public void AddPersistentCall(Object target, string methodName, string argument) => Add(target, methodName, PersistentCall.Kind.String, argument);
        public void AddPersistentCall(Object target, string methodName, bool argument) => Add(target, methodName, PersistentCall.Kind.Bool, argument.ToString());
        void Add(Object target, string methodName, PersistentCall.Kind kind, string argument) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName, kind = kind, argument = argument });

        public void Invoke() => Invoke(null);

        /// <summary>Persistent calls (skipping destroyed targets). An argument-less call
        /// may go to a one-parameter method with the event's own value (a Slider's).</summary>
        internal void Invoke(object eventValue)
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (!c.target) continue;
                object arg = c.kind == PersistentCall.Kind.None ? eventValue : c.Value;
                MethodInfo m = null;
                foreach (MethodInfo x in c.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (x.Name != c.methodName) continue;
                    ParameterInfo[] p = x.GetParameters();
                    if (p.Length == 0 && c.kind == PersistentCall.Kind.None && (m == null || x.DeclaringType.IsSubclassOf(m.DeclaringType))) m = x;
                    else if (p.Length == 1 && arg != null && (m == null || m.GetParameters().Length == 0 || p[0].ParameterType == arg.GetType())) m = x;
                }
                if (m == null) { Debug.LogError("Missing method " + c.methodName + " on " + c.target); continue; }
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try { m.Invoke(c.target, BindingFlags.DoNotWrapExceptions, null, args, null); }
                catch (Exception e) { Engine.Report(e, c.target.GetType().Name + "." + c.methodName); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; }
    public class Image : MaskableGraphic { public Sprite sprite; public float fillAmount = 1; }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : Behaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        [SerializeField] float m_Value;
        /// <summary>Invoked with the new value when value changes.</summary>
        public UnityEvent onValueChanged = new UnityEvent();
        public float value
        {
            get => m_Value;
            set
            {
                // Unity also rounds to whole numbers when wholeNumbers is set; this stub has no
                // such option.
                value = Mathf.Clamp(value, minValue, maxValue);
                if (value == m_Value) return;
                m_Value = value;
                // Unity's onValueChanged is a Slider.SliderEvent, a UnityEvent<float>; here a
                // plain UnityEvent gets the value through Invoke(object).
                onValueChanged.Invoke(value);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float horizontalNormalizedPosition;
    }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount = 2;
        public TextAnchor childAlignment;
    }

    public class Outline : Behaviour { }
}
