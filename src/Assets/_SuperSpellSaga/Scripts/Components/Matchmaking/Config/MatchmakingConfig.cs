/*
 * Registers a new MatchmakingService instance with the binder whenever this serializable config
 * entry is bound.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Services;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Config
{
    [Serializable]
    public class MatchmakingConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            binder.BindService<MatchmakingService>(new MatchmakingService());
        }
    }
}
