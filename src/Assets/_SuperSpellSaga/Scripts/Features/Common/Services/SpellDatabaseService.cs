/*
 * Wraps a SpellDatabase to translate between spell ids, spell definitions and card decks, and
 * keeps a per-spell "new" flag in ObscuredPrefs. Id lists go in and out through lazy iterators.
 * GetSpells turns ids back into definitions, and GetBotDeck builds on it to make a deck whose
 * cards all get a power level from BotLogicService. GetSpellCategory scans the category list the
 * database derives. SetNewSpell and IsNewSpell share one prefs key per spell, which is the text
 * form of SpellSlotDefinitionId.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Services {
    public class SpellDatabaseService : IService {
        private readonly SpellDatabase spellDatabase;

		public SpellDatabaseService(SpellDatabase spellDatabase) {
			this.spellDatabase = spellDatabase;
		}

        public SpellDefinition GetSpell(ObscuredInt id) {
			return spellDatabase.GetSpell(id);
		}

		/// <summary>
		/// Lazy: the deck is enumerated only when the result is, so changes made to the deck before
		/// then show up in the ids.
		/// </summary>
		public IEnumerable<ObscuredInt> GetIds(ISpellCardDeck deck) {
			foreach (ISpellCard card in deck) {
				yield return card.SpellDefinition.Id;
			}
		}

		public IEnumerable<ObscuredInt> GetIds(IEnumerable<SpellDefinition> spells) {
			foreach (SpellDefinition card in spells) {
				yield return card.Id;
			}
		}

		/// <summary>
		/// Ids with no matching definition are skipped, so the result can be shorter than the
		/// input. Each id is converted to long for the database lookup.
		/// </summary>
		public IEnumerable<SpellDefinition> GetSpells(IEnumerable<ObscuredInt> spellIds) {
			foreach (long cardId in spellIds) {
				SpellDefinition spell = spellDatabase.GetSpell(cardId);
				if (spell != null) {
					yield return spell;
				}
			}
		}

		/// <summary>
		/// The BotLogicService is fetched and asked for a power level once per card, with the same
		/// Elo and flag each time.
		/// </summary>
		public ISpellCardDeck GetBotDeck(IEnumerable<ObscuredInt> spellIds, ObscuredInt botElot) {
			SpellCardDeck spellCardDeck = new SpellCardDeck();
			foreach (var definition in GetSpells(spellIds)) {
				spellCardDeck.Add(new SimpleSpellCard(GlobalContext.GetService<BotLogicService>().CreatePowerLevelByElo(botElot, true), definition));
			}
			return spellCardDeck;
		}

		/// <summary>
		/// Returns the first category whose Level equals level, or null when none does.
		/// </summary>
		public SpellCategoryDefinition GetSpellCategory(ObscuredInt level) {
			foreach (SpellCategoryDefinition categoryDefinition in spellDatabase.GetCategoryDefinitions()) {
				if (categoryDefinition.Level == level) {
					return categoryDefinition;
				}
			}
			return null;
		}


		/// <summary>
		/// Passing true stores the flag. Passing false removes the key instead of storing false,
		/// and IsNewSpell reads a missing key as false. Save runs in both cases.
		/// </summary>
		public void SetNewSpell(SpellVO spell, bool isNew) {
			string spellId = spell.SpellSlotDefinitionId.ToString();
			if (isNew) {
				ObscuredPrefs.SetBool(spellId, true);
			} else if (ObscuredPrefs.HasKey(spellId)) {
				ObscuredPrefs.DeleteKey(spellId);
			}
			ObscuredPrefs.Save();
		}

		public bool IsNewSpell(SpellVO spell) {
			return ObscuredPrefs.GetBool(spell.SpellSlotDefinitionId.ToString(), false);
		}
    }
}
