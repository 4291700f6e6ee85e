/*
 * For each target, picks one mana definition at random with that target player's match randomizer,
 * then spawns count mana entries of it. The i-th spawn uses spawnCoordinates[i] when the list
 * exists and is long enough; otherwise it passes a null coordinate. The cast's caster and
 * EffectProxy are set on a spawn component made fresh for each Execute.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class SpawnManaCardSpellEffect : ASpellEffect
    {
        private readonly ObscuredInt count;
        private readonly ManaDefinition[] manaDefinitions;
        private readonly ESpawnSources spawnSource;
        private readonly List<GridCoordinateVO> spawnCoordinates;

        public SpawnManaCardSpellEffect(ManaDefinition[] manaDefinitions, ObscuredInt count, ESpawnSources spawnSource, List<GridCoordinateVO> spawnCoordinates = null)
        {
            this.manaDefinitions = manaDefinitions;
            this.count = count;
            this.spawnSource = spawnSource;
            this.spawnCoordinates = spawnCoordinates;
        }

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            var spawnComponent = new SpawnGridEntryComponent();
            spawnComponent.Caster = castVo.Caster;
            spawnComponent.Spawner = castVo.EffectProxy;
            foreach (var target in castVo.Targets)
            {
                // One pick per target, not per card, so all count cards for a target share a
                // definition; each player has their own randomizer from IMatchRandomizeModel.
                var manaDefinition = manaDefinitions[GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(target.Player).Range(0, manaDefinitions.Length)];
                for(int i = 0; i < count; ++i)
                {
                    GridCoordinateVO spawnCoordinate = null;
                    // With count 4 and 2 coordinates, spawns 0 and 1 use those coordinates and
                    // spawns 2 and 3 get null; a null list gives null for every spawn.
                    if (spawnCoordinates != null && i < spawnCoordinates.Count)
                    {
                        spawnCoordinate = spawnCoordinates[i];
                    }
                    // Every spawned card gets its own attachment object, even though all cards for
                    // a target share the same definition.
                    var manaEntryAttachment = new ManaEntryAttachment(manaDefinition);
                    spawnComponent.Execute(castVo.EffectProxy, target.Player, spawnSource, manaEntryAttachment, spawnCoordinate);
                }
            }
            base.Execute(castVo);
        }

        #endregion

        #region ISpellEffect implementation

        public override ISpellEffect Clone()
        {
            // The spawn coordinates are passed on, so clones spawn at the same coordinates.
            return new SpawnManaCardSpellEffect(manaDefinitions, count, spawnSource, spawnCoordinates);
        }

        #endregion
    }
}
