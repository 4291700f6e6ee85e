/*
 * Holds wave settings for a match: whether waves spawn automatically (on by default), the current
 * wave index, a default card count, and per-player card counts and wave providers.
 * GetWaveCardCount reads only the per-player dictionary. For a player with no entry it returns a
 * default ObscuredInt rather than DefaultWaveCardCount.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models
{
    public class GridWaveModel : IGridWaveModel, IModel
    {
        public GridWaveModel()
        {
            this.AutoSpawnWaves = true;
            // Both dictionaries start empty, so each player's values must be added by code using
            // this model.
            this.WaveCardCounts = new Dictionary<PlayerId, ObscuredInt>();
            this.WaveProviders = new Dictionary<PlayerId, ICardWaveProvider>();
        }

        public ObscuredBool AutoSpawnWaves { get; set; }

        public ObscuredInt WaveIndex { get; set; }

        public ObscuredInt DefaultWaveCardCount { get; set; }

        public Dictionary<PlayerId, ObscuredInt> WaveCardCounts { get; set; }

        public Dictionary<PlayerId, ICardWaveProvider> WaveProviders { get; set; }

        public ObscuredInt GetWaveCardCount(PlayerId player)
        {
            ObscuredInt result;
            this.WaveCardCounts.TryGetValue(player, out result);
            return result;
        }
    }
}
