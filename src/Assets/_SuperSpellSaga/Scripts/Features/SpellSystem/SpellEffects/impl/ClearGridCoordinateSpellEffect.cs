/*
 * Destroys grid entries at random coordinates on each target's grid and reports every coordinate
 * it picked. For each target it draws count coordinates from that target player's randomizer and
 * requests destruction of whatever entry sits there through the destroy signal. Each coordinate is
 * recorded whether or not its cell was empty. The recorded list becomes the effect's result when
 * the base Execute finishes.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.SpellEffectResults;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class ClearGridCoordinateSpellEffect : ASpellEffect
    {
        readonly ObscuredInt count;
        readonly EDestructionSources source;
        readonly ManaDefinition manaType;
        /// <summary>
        /// Rebuilt on every Execute and read by CreateResult, so it holds only the most recent
        /// cast's coordinates.
        /// </summary>
        List<GridCoordinateVO> coordinates;

        public ClearGridCoordinateSpellEffect(ObscuredInt count, EDestructionSources source, ManaDefinition manaType)
        {
            this.count = count;
            this.source = source;
            this.manaType = manaType;
        }

        public override void Execute(SpellCastVO castVo)
        {
            coordinates = new List<GridCoordinateVO>();
            foreach (var targetEntry in castVo.Targets)
            {
                IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(targetEntry.Player);
                // The randomizer belongs to the target player, not the caster, so coordinate picks
                // follow that player's random sequence.
                RandomGenerator random = GlobalContext.GetModel<MatchArena.Models.IMatchRandomizeModel>().GetRandomizer(targetEntry.Player);

                var gemsToClear = (int)count;
                // Post-decrement runs the loop exactly count times: with count 3 the checks see 3,
                // 2 and 1, then stop at 0; a count of zero or below clears nothing.
                while (gemsToClear-- > 0)
                {
                    // Coordinates are drawn independently, so the same cell can be picked twice in
                    // one cast, and both picks are recorded.
                    ObscuredInt x = random.Range(0, (ObscuredInt)grid.Width);
                    ObscuredInt y = random.Range(0, (ObscuredInt)grid.Height);
                    GridCoordinateVO currentCoordinate = new GridCoordinateVO(x, y);
                    coordinates.Add(currentCoordinate);

                    IGridEntry entry = grid.GetEntry(currentCoordinate);
                    // Empty cells are skipped for destruction but stay in the coordinate list.
                    if (entry != null)
                    {
                        var requestEvent = new GridEntryDestroyEventVO(source, castVo.Caster, manaType);
                        DestroyGridEntrySignal signal = GlobalContext.GetSignal<DestroyGridEntrySignal>();
                        signal.Dispatch(entry, requestEvent);
                    }
                }
            }
            base.Execute(castVo);
        }

        protected override ISpellEffectResult CreateResult()
        {
            var result = new ClearCoordinateSpellEffectResult();
            result.coordinates.AddRange(coordinates);
            return result;
        }

        public override ISpellEffect Clone()
        {
            return new ClearGridCoordinateSpellEffect(count, source, manaType);
        }
    }
}
