/*
 * Unity component that binds a MatchArenaService built around the ArenaProjector assigned in the
 * inspector.
 */
using GameUtilities.Communication.Registries.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena
{
	public class MatchArenaConfig : AConfigComponent
	{
		/// <summary>
		/// Set in the inspector and handed to the service as-is when Bind runs.
		/// </summary>
		[SerializeField]
		private ArenaProjector arenaProjector;

		public MatchArenaConfig() {}

		public override void Bind(IBinder binder)
		{
			binder.BindService(new MatchArenaService(arenaProjector));
		}
	}
}
