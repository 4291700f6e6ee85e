// Stand-in for the Unity engine's UnityEvent: a list of listeners with no arguments, called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> listeners = new List<UnityAction>();

        private List<UnityAction> Listeners => listeners ?? (listeners = new List<UnityAction>());

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        /// <summary>Removes every registration of that listener.</summary>
        public void RemoveListener(UnityAction call)
        {
            Listeners.RemoveAll(listener => listener == call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        /// <summary>Calls the listeners registered when the call starts.</summary>
        public void Invoke()
        {
            foreach (var listener in Listeners.ToArray())
            {
                listener();
            }
        }
    }
}
