using GameUtilities.Communication.Registries.api;

namespace UnityUtilities.Communication.Registries
{
	/// <summary>
	/// Provides a global registry instance.
	/// </summary>
	/// <typeparam name="TObjectType">The base object type to be registered.</typeparam>
	/// <remarks>
	/// The registry to use has to be set using <see cref="Initialize"/>
	/// e.g. in a custom autorun initialization class.
	/// </remarks>
	public class GlobalRegistry<TObjectType> where TObjectType : class
	{
		/// <summary>
		/// There is one static registry per TObjectType, shared by all callers of that closed type.
		/// </summary>
		private static IRegistry<TObjectType> registry;



		public static void Initialize(IRegistry<TObjectType> objectRegistry)
		{
			registry = objectRegistry;
		}

		/// <summary>
		/// Returns the instance of an object of the specified type.
		/// </summary>
		/// <typeparam name="T">The object type to get.</typeparam>
		/// <returns>An instance of the requested object type</returns>
		public static T Get<T>() where T : class, TObjectType
		{
			// Throws NullReferenceException before Initialize or after Dispose.
			return registry.Get<T>();
		}



		/// <summary>
		/// Disposes the current registry. Use this only if you really,
		/// really want to dispose the registry!
		/// </summary>
		public static void Dispose()
		{
			// This only drops the reference; bindings inside the registry are not disposed.
			registry = null;
		}
	}
}
