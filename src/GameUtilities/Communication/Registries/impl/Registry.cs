using System;
using System.Collections.Generic;
using GameUtilities.Communication.Registries.api;
using UnityEngine;

namespace GameUtilities.Communication.Registries.impl
{
	/// <summary>
	/// Implementation of an object registry using <see cref="Type"/> as keys.
	/// </summary>
	/// <typeparam name="TObjectType">The common type of all objects that shall be mapped.</typeparam>
	public class Registry<TObjectType> : IRegistry<TObjectType>, IDisposable
	{
		/// <summary>
		/// Maps a type to an instance.
		/// </summary>
		private readonly IDictionary<Type, TObjectType> entries;




		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public Registry()
		{
			entries = new Dictionary<Type, TObjectType>();
		}




		/// <summary>
		/// See <see cref="IRegistry{T}.Bind(T, bool)"/>.
		/// </summary>
		public void Bind<T>(T instance, bool overrideBinding = false)
			where T : TObjectType
		{
			// Keyed by the static type T, so an instance bound as a base type is found only under
			// that base.
			Bind(typeof(T), instance, overrideBinding);
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.Bind()"/>.
		/// </summary>
		public void Bind<T>()
			where T : TObjectType, new()
		{
			Bind(Activator.CreateInstance<T>());
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.Bind"/>.
		/// </summary>
		public void Bind(Type mappingType, TObjectType instance, bool overrideBinding = false)
		{
			// Without overrideBinding, an existing binding stays and only a warning is logged.
			if (!entries.ContainsKey(mappingType) || overrideBinding)
			{
				entries[mappingType] = instance;
			}
			else
			{
				Debug.LogWarningFormat("There is already a binding defined for type '{0}'", mappingType.Name);
			}
		}



		/// <summary>
		/// See <see cref="IRegistry{T}.UnBind"/>.
		/// </summary>
		public TObjectType UnBind(Type mappingType)
		{
			TObjectType instance;
			if (entries.TryGetValue(mappingType, out instance))
			{
				entries.Remove(mappingType);
			}

			// Returns default when nothing was bound, and nothing is disposed.
			return instance;
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.UnBind{T}"/>.
		/// </summary>
		public TObjectType UnBind<T>()
			where T : TObjectType
		{
			return UnBind(typeof(T));
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.UnbindAndDispose"/>.
		/// </summary>
		public void UnbindAndDispose(Type mappingType)
		{
			var value = UnBind(mappingType);
			var value_ = value as IDisposable;
			// Only instances implementing IDisposable are disposed; others are just removed.
			if (value_ != null)
			{
				value_.Dispose();
			}
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.UnbindAndDispose{T}"/>.
		/// </summary>
		public void UnbindAndDispose<T>()
			where T : TObjectType
		{
			UnbindAndDispose(typeof(T));
		}



		/// <summary>
		/// See <see cref="IRegistry{T}.Get(Type)"/>.
		/// </summary>
		public TObjectType Get(Type mappingType)
		{
			TObjectType instance;
			if (entries.TryGetValue(mappingType, out instance))
			{
				return instance;
			}

			// A missing binding logs a warning and returns default instead of throwing.
			Debug.LogWarningFormat("There is no binding for the type '{0}'", mappingType.Name);
			return default(TObjectType);
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.Get{T}"/>.
		/// </summary>
		public T Get<T>()
			where T : TObjectType
		{
			var instance = Get(typeof(T));
			// Bind(Type, ...) accepts any instance, so an entry that does not match T makes this
			// cast throw.
			return (T)instance;
		}

		/// <summary>
		/// See <see cref="IRegistry{T}.HasBinding{T}"/>.
		/// </summary>
		public bool HasBinding<T>()
			where T : TObjectType
		{
			return entries.ContainsKey(typeof(T));
		}



		/// <summary>
		/// See <see cref="IRegistry{T}.ClearBindings"/>.
		/// </summary>
		public void ClearBindings()
		{
			foreach (var entry in entries.Values)
			{
				// An instance bound under several types is disposed once per binding.
				var disposable = entry as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			entries.Clear();
		}

		/// <summary>
		/// Disposes the entire registry and all bindings.
		/// </summary>
		/// <remarks>
		/// Calling this just calls <see cref="ClearBindings"/>.
		/// </remarks>
		public void Dispose()
		{
			ClearBindings();
		}



		/// <summary>
		/// See <see cref="IRegistry{T}.GetBindings"/>.
		/// </summary>
		public IEnumerable<KeyValuePair<Type, TObjectType>> GetBindings()
		{
			// Returns the live dictionary, so binding while it is being enumerated throws.
			return this.entries;
		}

		IEnumerable<Type> IRegistry<TObjectType>.GetBindings()
		{
			return this.entries.Keys;
		}

		public T GetBindingByName<T>(string typeName) where T : TObjectType
		{
			foreach (var entry in this.entries)
			{
				// Matches Type.Name without the namespace. When short names are equal, whichever
				// entry the dictionary yields first wins.
				if (entry.Key.Name.Equals(typeName))
				{
					return (T)entry.Value;
				}
			}

			return default(T);
		}
	}
}
