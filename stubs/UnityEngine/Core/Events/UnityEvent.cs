// Stand-in for the Unity engine's UnityEvent: the persistent calls of its serialized data
// (m_PersistentCalls, see PersistentCall) and a list of listeners with no arguments added in code;
// Invoke runs the persistent calls, then the listeners in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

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

        /// <summary>Calls the persistent calls, then the listeners registered when the call starts.</summary>
        public void Invoke()
        {
            foreach (var call in m_PersistentCalls.ToArray())
            {
                call.Invoke();
            }
            foreach (var listener in Listeners.ToArray())
            {
                listener();
            }
        }
    }
}
