using System;
using System.Collections.Generic;

namespace GameUtilities.Communication.Registries.api
{
	/// <summary>
	/// A registry of objects keyed by type.
	/// </summary>
	/// <typeparam name="TObjectType">The common type of all registered objects.</typeparam>
	public interface IRegistry<TObjectType>
	{
		/// <summary>
		/// Returns the object bound under <paramref name="mappingType"/>.
		/// </summary>
		TObjectType Get(Type mappingType);

		/// <summary>
		/// Returns the object bound under <typeparamref name="T"/>.
		/// </summary>
		T Get<T>() where T : TObjectType;

		/// <summary>
		/// Returns the object bound under the type with the short name <paramref name="typeName"/>.
		/// </summary>
		T GetBindingByName<T>(string typeName) where T : TObjectType;

		/// <summary>
		/// Tells whether an object is bound under <typeparamref name="T"/>.
		/// </summary>
		bool HasBinding<T>() where T : TObjectType;

		/// <summary>
		/// Returns the types that have a binding.
		/// </summary>
		IEnumerable<Type> GetBindings();
	}
}
