/*
 * Arena provider asset that, on each request, picks one arena asset path from a serialized list
 * through the global RandomGenerator service.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
	using System.Collections.Generic;
	using Features.Core.Services;
	using UnityEngine;
	using UnityEngine.Serialization;

	using GlobalContext = GameUtilities.Communication.Registries.impl.GlobalContext;

	[CreateAssetMenu(fileName = "RandomArenaProvider", menuName = "SuperSpellSaga/Arenas/Random Arena Provider", order = 1)]
	public class RandomArenaProvider : AArenaProviderDefinition
	{
		/// <summary>
		/// FormerlySerializedAs lets Unity load lists saved under the name arenaPrefabs.
		/// </summary>
		[SerializeField]
		[FormerlySerializedAs("arenaPrefabs")]
		private List<string> assetPaths;

		public override string GetArenaAssetPath()
		{
			return GlobalContext.GetService<RandomGenerator>().GetRandom(this.assetPaths);
		}
	}
}
