/*
 * Plain-class arena provider that returns, unchanged, the path passed to its constructor.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
	public class PathArenaProvider : IArenaProvider
	{
		private readonly string arenaDefinitionpath;
		public PathArenaProvider(string arenaDefinitionpath)
		{
			this.arenaDefinitionpath = arenaDefinitionpath;
		}

		public string GetArenaAssetPath()
		{
			return arenaDefinitionpath;
		}
	}
}
