// Stand-in for UnityEngine.Events: the listeners a scene or a script adds, called by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Holds only listeners added at run time; Unity's UnityEvent also calls persistent listeners
    /// set in the Inspector, which this stub lacks.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }

        // Instantiate: the copy's own event, whose listeners on objects of the original call their copies
        internal UnityEvent CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)System.Activator.CreateInstance(GetType());
            foreach (UnityAction l in listeners)
                copy.AddListener(l.Target is Object o && map.TryGetValue(o, out Object mapped) ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), mapped, l.Method) : l);
            return copy;
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}
