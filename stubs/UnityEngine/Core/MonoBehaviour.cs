// Stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts. Its messages (Awake,
// Start, Update, ...) are found by name through reflection; it runs coroutines on the host's frames.
using System.Collections;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Lifecycle state: Awake was called, OnEnable was called last (not OnDisable), Start was called.</summary>
        internal bool Awoken;
        internal bool EnableSent;
        internal bool Started;

        /// <summary>Starts a coroutine: it runs at once up to its first yield, then on the host's frames. As in the
        /// engine, a routine that ends before its first yield gives no handle (null), so yielding it waits a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new System.NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Coroutines.Start(coroutine);
            return coroutine.Done ? null : coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.Owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in Coroutines.Running.Where(c => c.Owner == this && c.Root == routine).ToList())
            {
                coroutine.Stop();
            }
        }

        /// <summary>Calls the method of that name (no arguments) on this script after the given seconds of the host's frames.</summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        private IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Messages.Call(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }
    }
}
