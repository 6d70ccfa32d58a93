// Plain stand-in for the Unity engine's events (namespace UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        /// <summary>A copy for Instantiate: listeners on the original's components move to the copy's.</summary>
        internal UnityEventBase Copy(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            // Unity does not carry listeners added through AddListener over to a copy made by
            // Instantiate; this stub does, retargeted.
            copy.listeners = listeners.Select(d => d.Target != null && map.TryGetValue(d.Target, out var target)
                ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
    }
}
