using System.Collections.Generic;

namespace GameUtilities.Communication.Configs.api
{
	/// <summary>
	/// A context that collects config entries until it is installed.
	/// </summary>
	public interface IGameContext
	{
		/// <summary>
		/// Adds a collection of entries to the context.
		/// </summary>
		void Configure(IEnumerable<IConfigEntry> newConfigs);

		/// <summary>
		/// Adds an entry to the context.
		/// </summary>
		void Configure(IConfigEntry newConfig);
	}
}
