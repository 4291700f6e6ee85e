/*
 * For each target, spawns count grid entries holding spells copied from that target's own card
 * deck, limited to the configured categories. Each copy is a new card at the cast's spell level,
 * chosen with the target player's randomizer and handed to a SpawnGridEntryComponent from the
 * given source. Completion is reported after all targets are processed.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpawnSpellCopySpellEffect : ASpellEffect
    {
        private readonly SpellCategoryDefinition[] categories;
        /// <summary>
        /// Spawns happen per target, not per cast: two targets with count 3 give six entries, and a
        /// count of zero or less gives none.
        /// </summary>
        private readonly ObscuredInt count;
        private readonly SpawnGridEntryComponent spawnComponent = new SpawnGridEntryComponent();

        private readonly ESpawnSources source;

        public SpawnSpellCopySpellEffect(SpellCategoryDefinition[] categories, ObscuredInt count, ESpawnSources source)
        {
            this.categories = categories;
            this.count = count;
            this.source = source;
        }

        public override void Execute(SpellCastVO castVo)
        {
            foreach (var target in castVo.Targets)
            {
                // The randomizer is taken per target player, so each player's draws come from that
                // player's own randomizer.
                IMatchRandomizeModel randomizeModel = GlobalContext.GetModel<IMatchRandomizeModel>();
                List<SpellDefinition> possibleSpells = new List<SpellDefinition>();
                foreach (ISpellCard card in target.Player.CardDeck)
                {
                    // A spell that sits on several cards is added once per card, so it appears
                    // that many times in the list.
                    if (IsSupportedCategory(card.SpellDefinition.Category)) possibleSpells.Add(card.SpellDefinition);
                }

                for (int i = 0; i < count; ++i)
                {
                    // possibleSpells does not shrink between draws, so one spell can be picked
                    // again.
                    SpellDefinition spell = randomizeModel.GetRandomizer(target.Player).GetRandom(possibleSpells);
                    ISpellCard cardVo = new SimpleSpellCard(castVo.SpellLevel, spell);
                    spawnComponent.Execute(castVo.EffectProxy, target.Player, source, new SpellEntryAttachment(cardVo), null);
                }
            }

            FinishExecution();
        }

        private bool IsSupportedCategory(SpellCategoryDefinition spellDefinitionCategory)
        {
            foreach (var categoryDefinition in categories)
            {
                // Categories match by Level only, so a different category object with an equal
                // Level is accepted.
                if (categoryDefinition.Level == spellDefinitionCategory.Level) return true;
            }

            return false;
        }

        public override ISpellEffect Clone()
        {
            return new SpawnSpellCopySpellEffect(categories, count, source);
        }
    }
}
