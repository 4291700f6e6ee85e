/*
 * Invokes an action with up to four arguments, but only when the delegate is non-null, so a
 * delegate field with no subscribers can be called without a separate check. The caller still
 * evaluates the arguments even when nothing runs.
 */
using System;

namespace UnityUtilities.Extensions
{
	public static class ActionExtensions
	{
		public static void TryInvoke(this Action action)
		{
			if (action != null)
			{
				action();
			}
		}

		public static void TryInvoke<T>(this Action<T> action, T param)
		{
			if (action != null)
			{
				action(param);
			}
		}

		public static void TryInvoke<T, U>(this Action<T, U> action, T param, U param2)
		{
			if (action != null)
			{
				action(param, param2);
			}
		}

		public static void TryInvoke<T, U, V>(this Action<T, U, V> action, T param, U param2, V param3)
		{
			if (action != null)
			{
				action(param, param2, param3);
			}
		}

		public static void TryInvoke<T, U, V, W>(this Action<T, U, V, W> action, T param, U param2, V param3,
		                                         W param4)
		{
			if (action != null)
			{
				action(param, param2, param3, param4);
			}
		}
	}
}
