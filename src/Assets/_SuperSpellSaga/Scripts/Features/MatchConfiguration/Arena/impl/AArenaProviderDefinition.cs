/*
 * Abstract ScriptableObject base that lets arena providers exist as assets; each subclass decides
 * which arena asset path to return.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
	public abstract class AArenaProviderDefinition: ScriptableObject, IArenaProvider
	{
		public abstract string GetArenaAssetPath();
	}
}
