/*
 * Matchmaking game context that supplies its config entries in order: a fresh
 * PhotonSerializerConfig, then the inspector-assigned matchmakingConfig.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Config;
using Assets._SuperSpellSaga.Scripts.GameContexts;
using GameUtilities.Communication.Configs.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Context
{
    public class MatchmakingContextComponent : SuperSpellSagaGameContext
    {
        [SerializeField] private MatchmakingConfig matchmakingConfig;

        /// <summary>
        /// Yields lazily, so each enumeration creates another PhotonSerializerConfig.
        /// </summary>
        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new PhotonSerializerConfig();
            yield return matchmakingConfig;
        }
    }
}
