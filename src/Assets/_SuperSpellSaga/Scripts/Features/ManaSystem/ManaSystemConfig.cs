/*
 * Registers the mana feature: it binds one MatchManaService instance as a service. It then
 * attaches two mana-earning commands to global signals, one fired when a spell is created and one
 * when a blocked grid is cleared.
 */
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Services;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.XpSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.ManaSystem
{
	public class ManaSystemConfig : IConfigEntry
	{
		public ManaSystemConfig() {}
		
		public void Bind(IBinder binder)
		{
			binder.BindService(new MatchManaService());
			
			// EarnSpellCastManaCommand looks up MatchManaService through GlobalContext on every
			// dispatch rather than holding a reference to the instance bound above.
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SpellCreatedSignal>(), new EarnSpellCastManaCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<BlockedGridClearedSignal>(), new EarnBlockedGridClearManaCommand());
		}
	}
}
