/*
 * Binds the part of a PvP match that applies in every connection mode: ProcessPvPMatchResultSignal
 * runs ProcessPvPMatchResultCommand with the match result. Both MultiplayerMatchContext and
 * PvPMatchContextComponent use it.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Config
{
    public class PvPMatchCoreConfig : IConfigEntry 
    {
        public PvPMatchCoreConfig()
        {
        }

        public void Bind(IBinder binder)
        {
            var signals = GlobalContext.Signals;
            binder.SignalBinder.BindCommand<MatchResultVO>(signals.Get<ProcessPvPMatchResultSignal>(), new ProcessPvPMatchResultCommand());
        }
    }
}
