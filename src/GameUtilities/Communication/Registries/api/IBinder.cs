using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Services.api;

namespace GameUtilities.Communication.Registries.api
{
	/// <summary>
	/// Handed to each config entry of a context while the context is installed.
	/// </summary>
	public interface IBinder
	{
		/// <summary>
		/// The binder that connects signals to commands.
		/// </summary>
		ISignalBinder SignalBinder { get; }

		/// <summary>
		/// Binds <paramref name="model"/> under the type <typeparamref name="T"/>.
		/// </summary>
		void BindModel<T>(T model) where T : IModel;

		/// <summary>
		/// Binds <paramref name="service"/> under the type <typeparamref name="T"/>.
		/// </summary>
		void BindService<T>(T service) where T : IService;
	}
}
