/*
 * Config entry whose Bind registers nothing with the binder.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tooltips.Config
{
	public class TooltipsConfig : IConfigEntry
	{
		public TooltipsConfig()
		{
		}

		public void Bind(IBinder binder)
		{
		}
	}
}
