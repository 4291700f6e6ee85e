/*
 * Asset-based arena provider that returns the arena asset path of the current map area. It reads
 * MapProgressService on each call, so the answer reflects progress at the moment it is asked
 * rather than when the asset was created.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
	[CreateAssetMenu(fileName = "AreaArenaProvider", menuName = "SuperSpellSaga/Arenas/Area Arena Provider", order = 1)]
	public class AreaArenaProvider : AArenaProviderDefinition
	{
		public AreaArenaProvider() {}

		public override string GetArenaAssetPath()
		{
			var progressService = GlobalContext.GetService<MapProgressService>();
			var area = progressService.GetCurrentArea();
			return area.ArenaAssetPath;
		}
	}
}
