using GameUtilities.Communication.Models.api;

namespace GameUtilities.Communication.Models.impl
{
	/// <summary>
	/// The abstract base class for all models, that are not relying on Unity.
	/// </summary>
	public abstract class AModel : IModel
	{
		protected AModel()
		{
		}



		/// <summary>
		/// Empty by default. Override it to release what the model holds.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
