/*
 * Passes every wave request to a fallback provider and yields its entries unchanged, in the same
 * order.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers {
    using System.Collections.Generic;

    using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
    using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

    using CodeStage.AntiCheat.ObscuredTypes;

    using GameUtilities.Communication.Registries.impl;

    using UnityEngine;

    public class PlayerLevelWaveProvider : ICardWaveProvider {
        private readonly ICardWaveProvider fallbackProvider;

        /// <summary>
        /// Only the fallback is kept; the deck and seed parameters are not stored.
        /// </summary>
        public PlayerLevelWaveProvider(ICardWaveProvider fallbackProvider, ISpellCardDeck deck, ObscuredInt seed) {
            this.fallbackProvider = fallbackProvider;
        }

        public IEnumerable<GridEntrySpawnVO> GetWaveCards(GridWaveVO waveVo) {
            // As an iterator, this calls the fallback only when the result is enumerated, and
            // again on each enumeration.
            foreach (var gridEntrySpawnVo in this.fallbackProvider.GetWaveCards(waveVo)) {
                yield return gridEntrySpawnVo;
            }
        }
    }
}
