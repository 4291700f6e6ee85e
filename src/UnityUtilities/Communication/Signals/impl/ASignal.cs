/*
 * Holds the listener lists that every signal arity shares. Persistent listeners stay until
 * removed, and once-listeners are dropped at the next dispatch. Subclasses build a snapshot with
 * GetDispatchList, which copies both lists and clears the once-list. Listeners added or removed
 * while a dispatch runs therefore do not change the dispatch in progress.
 */
using System;
using System.Collections.Generic;
using UnityUtilities.Communication.Signals.api;

namespace UnityUtilities.Communication.Signals.impl
{
	public abstract class ASignal<TDelegateType> : IBaseSignal
	{
		protected readonly List<TDelegateType> listeners;
		protected readonly List<TDelegateType> onceListeners;

		protected ASignal()
		{
			listeners = new List<TDelegateType>();
			onceListeners = new List<TDelegateType>();
		}

		/// <summary>
		/// Counts only persistent listeners; GetListenerCount adds the once-listeners too.
		/// </summary>
		public int ListenerCount
		{
			get { return listeners.Count; }
		}

		public void AddListener(TDelegateType listener)
		{
			if (!listeners.Contains(listener))
			{
				listeners.Add(listener);
			}
		}

		public void AddListenerOnce(TDelegateType listener)
		{
			if (!onceListeners.Contains(listener))
			{
				onceListeners.Add(listener);
			}
		}

		/// <summary>
		/// Removes the delegate from both lists, so it is gone whichever way it was registered.
		/// </summary>
		public void RemoveListener(TDelegateType listener)
		{
			listeners.Remove(listener);
			onceListeners.Remove(listener);
		}

		public void ClearListeners()
		{
			listeners.Clear();
			onceListeners.Clear();
		}

		protected int GetListenerCount()
		{
			return listeners.Count + onceListeners.Count;
		}

		/// <summary>
		/// Persistent listeners come first in the snapshot, so they run before once-listeners.
		/// </summary>
		protected void GetDispatchList(List<TDelegateType> dispatchList)
		{
			dispatchList.AddRange(listeners);
			dispatchList.AddRange(onceListeners);

			onceListeners.Clear();
		}
	}
}
