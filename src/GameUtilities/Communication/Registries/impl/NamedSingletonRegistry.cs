/*
 * Keeps one instance per name for each T, in a static dictionary shared by the whole program for
 * that T.
 */
using System.Collections.Generic;

namespace GameUtilities.Communication.Registries.impl
{
	public static class NamedSingletonRegistry<T> 
	{
		private static readonly Dictionary<string, T> entries;

		static NamedSingletonRegistry()
		{
			NamedSingletonRegistry<T>.entries = new Dictionary<string, T>();
		}


		public static void Bind(string name, T instance)
		{
			// Binding a name again replaces the previous instance without warning.
			NamedSingletonRegistry<T>.entries[name] = instance;
		}

		public static void Unbind(string name)
		{
			NamedSingletonRegistry<T>.entries.Remove(name);
		}

		public static T Get(string name)
		{
			// A missing name returns default(T), which is null for reference types.
			return Get(name, default(T));
		}

		public static T Get(string name, T defaultValue)
		{
			T result;

			if (!NamedSingletonRegistry<T>.entries.TryGetValue(name, out result))
			{
				result = defaultValue;
			}

			return result;
		}

		public static void Dispose()
		{
			// Clears the entries without disposing them.
			NamedSingletonRegistry<T>.entries.Clear();
		}
	}
}
