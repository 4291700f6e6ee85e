// Stand-in for the Unity engine's UnityEvent<T0>: a list of listeners taking one argument, called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized]
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        private List<UnityAction<T0>> Listeners => listeners ?? (listeners = new List<UnityAction<T0>>());

        public void AddListener(UnityAction<T0> call)
        {
            Listeners.Add(call);
        }

        /// <summary>Removes every registration of that listener.</summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            Listeners.RemoveAll(listener => listener == call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        /// <summary>Calls the listeners registered when the call starts.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (var listener in Listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
