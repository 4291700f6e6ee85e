/*
 * Creates and caches one signal object per type on first request, so later requests for the same
 * type return the same instance. The generic getter, the name lookup, HasBinding and GetBindings
 * all read that one dictionary.
 */
using System;
using System.Collections.Generic;
using GameUtilities.Communication.Registries.api;
using UnityUtilities.Communication.Signals.api;

namespace Assets.GameToolBox.GameUtilities.Communication.Registries.impl
{
	public class SignalRegistry : IRegistry<IBaseSignal>
	{
		private readonly IDictionary<Type, IBaseSignal> entries;

		public SignalRegistry()
		{
			entries = new Dictionary<Type, IBaseSignal>();
		}

		public IBaseSignal Get(Type mappingType)
		{
			IBaseSignal signal;
			if (entries.TryGetValue(mappingType, out signal))
			{
				return signal;
			}

			// Needs a public parameterless constructor and a type that implements IBaseSignal;
			// otherwise this throws and nothing is stored.
			var bindingInstance = (IBaseSignal)Activator.CreateInstance(mappingType);
			entries.Add(mappingType, bindingInstance);
			return bindingInstance;
		}

		public T Get<T>() where T : IBaseSignal
		{
			var signal = Get(typeof(T));
			return (T)signal;
		}

		/// <summary>
		/// Matches only types already created through Get, by short name without namespace; returns
		/// default when none matches.
		/// </summary>
		public T GetBindingByName<T>(string typeName) where T : IBaseSignal
		{
			foreach (var pair in entries)
			{
				if (pair.Key.Name.Equals(typeName))
				{
					return (T)pair.Value;
				}
			}

			return default(T);
		}

		public bool HasBinding<T>() where T : IBaseSignal
		{
			return entries.ContainsKey(typeof(T));
		}

		public IEnumerable<Type> GetBindings()
		{
			return entries.Keys;
		}
	}
}
