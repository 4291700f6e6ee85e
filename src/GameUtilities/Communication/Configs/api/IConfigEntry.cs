using GameUtilities.Communication.Registries.api;

namespace GameUtilities.Communication.Configs.api
{
	/// <summary>
	/// A part of a context's configuration: binds its models, services and commands when the
	/// context is installed.
	/// </summary>
	public interface IConfigEntry
	{
		/// <summary>
		/// Makes the bindings of this entry on <paramref name="binder"/>.
		/// </summary>
		void Bind(IBinder binder);
	}
}
