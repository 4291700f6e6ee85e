/*
 * Serialized list of spell definitions that is turned into a playable deck on demand.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.VOs {

    [Serializable]
    public class SerializedDeck {

        [SerializeField]
        private List<SpellDefinition> Scrolls;

        /// <summary>
        /// Builds a new deck on each call with one card per list entry, in list order. It passes
        /// the fixed value 1 where GetBotDeck passes a power level from BotLogicService.
        /// </summary>
        public ISpellCardDeck ToCardDeck() {
            var cardDeck = new SpellCardDeck();
            foreach (var scroll in Scrolls) {
                cardDeck.Add(new SimpleSpellCard(1, scroll));
            }
            return cardDeck;
		}
    }
}
