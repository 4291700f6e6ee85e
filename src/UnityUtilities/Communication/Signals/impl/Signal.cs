/*
 * Concrete signals for zero to three arguments, all built on ASignal's lists. Dispatch takes a
 * pooled list sized to the listener count and fills it with a snapshot that also consumes the
 * once-listeners. It invokes each listener in order with the same arguments, then returns the list
 * to the pool. The explicit interface methods forward to the base methods, so callers holding only
 * the interface reach the same lists.
 */
using System;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityUtilities.Communication.Signals.api;

namespace UnityUtilities.Communication.Signals.impl
{
	public class Signal : ASignal<Action>, ISignal, IDispatchableSignal
	{
		public void Dispatch()
		{
			var listenerCount = GetListenerCount();
			// With no listeners, dispatch does nothing and never touches the pool.
			if (listenerCount > 0)
			{
				var dispatchList = ListPool<Action>.Get(listenerCount);
				// Once-listeners are cleared here, before any listener runs, so a once-listener
				// that re-adds itself during the call is kept for the next dispatch.
				GetDispatchList(dispatchList);

				// The loop runs over the snapshot, not the live lists: a listener that adds or
				// removes listeners does not alter this loop, and a listener removed mid-dispatch
				// still runs this time.
				foreach (var listener in dispatchList)
				{
					listener();
				}

				// A listener that throws ends the dispatch: later listeners do not run and this
				// return to the pool is not reached.
				ListPool<Action>.Pool(dispatchList);
			}
		}

		void ISignal.AddListener(Action listener)
		{
			AddListener(listener);
		}

		void ISignal.AddListenerOnce(Action listener)
		{
			AddListenerOnce(listener);
		}

		void ISignal.RemoveListener(Action listener)
		{
			RemoveListener(listener);
		}
	}

	public class Signal<T> : ASignal<Action<T>>, ISignal<T>, IDispatchableSignal<T>
	{
		public void Dispatch(T param)
		{
			var listenerCount = GetListenerCount();
			if (listenerCount > 0)
			{
				// Same flow as the parameterless Dispatch, passing the one argument to every
				// listener.
				var dispatchList = ListPool<Action<T>>.Get(listenerCount);
				GetDispatchList(dispatchList);

				foreach (var listener in dispatchList)
				{
					listener(param);
				}

				ListPool<Action<T>>.Pool(dispatchList);
			}
		}

		void ISignal<T>.AddListener(Action<T> listener)
		{
			AddListener(listener);
		}

		void ISignal<T>.AddListenerOnce(Action<T> listener)
		{
			AddListenerOnce(listener);
		}

		void ISignal<T>.RemoveListener(Action<T> listener)
		{
			RemoveListener(listener);
		}
	}

	public class Signal<T, U> : ASignal<Action<T, U>>, ISignal<T, U>, IDispatchableSignal<T, U>
	{
		public void Dispatch(T param, U param2)
		{
			var listenerCount = GetListenerCount();
			if (listenerCount > 0)
			{
				var dispatchList = ListPool<Action<T, U>>.Get(listenerCount);
				GetDispatchList(dispatchList);

				foreach (var listener in dispatchList)
				{
					listener(param, param2);
				}

				ListPool<Action<T, U>>.Pool(dispatchList);
			}
		}

		void ISignal<T, U>.AddListener(Action<T, U> listener)
		{
			AddListener(listener);
		}

		void ISignal<T, U>.AddListenerOnce(Action<T, U> listener)
		{
			AddListenerOnce(listener);
		}

		void ISignal<T, U>.RemoveListener(Action<T, U> listener)
		{
			RemoveListener(listener);
		}
	}

	public class Signal<T1, T2, T3> : ASignal<Action<T1, T2, T3>>, ISignal<T1, T2, T3>, IDispatchableSignal<T1, T2, T3>
	{
		public void Dispatch(T1 param, T2 param2, T3 param3)
		{
			var listenerCount = GetListenerCount();
			if (listenerCount > 0)
			{
				// Same flow with three arguments, each passed unchanged to every listener.
				var dispatchList = ListPool<Action<T1, T2, T3>>.Get(listenerCount);
				GetDispatchList(dispatchList);

				foreach (var listener in dispatchList)
				{
					listener(param, param2, param3);
				}

				ListPool<Action<T1, T2, T3>>.Pool(dispatchList);
			}
		}

		void ISignal<T1, T2, T3>.AddListener(Action<T1, T2, T3> listener)
		{
			AddListener(listener);
		}

		void ISignal<T1, T2, T3>.AddListenerOnce(Action<T1, T2, T3> listener)
		{
			AddListenerOnce(listener);
		}

		void ISignal<T1, T2, T3>.RemoveListener(Action<T1, T2, T3> listener)
		{
			RemoveListener(listener);
		}
	}
}
