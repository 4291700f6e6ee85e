/*
 * Destroys the grid entries a selector picks on a target player's grid and reports what was
 * removed. Execute has the selector fill a pooled list from the target's grid around Coordinate.
 * It dispatches a destroy signal for each entry, all sharing one event that names the source,
 * caster and mana type. It returns a DestroyedGridEntryVo for each entry, recording the entry's
 * attachment, coordinates and owner.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffectComponents
{
    public class DestroyGridEntriesComponent
    {
        private readonly IGridEntrySelector selector;
        private readonly ManaDefinition manaType;
        private readonly EDestructionSources source;

        public DestroyGridEntriesComponent(IGridEntrySelector selector, ManaDefinition manaType, EDestructionSources source)
        {
            this.selector = selector;
            this.manaType = manaType;
            this.source = source;

            // Coordinate starts as a fresh GridCoordinateVO, so the selector is never handed null;
            // callers may replace it before each Execute.
            this.Coordinate = new GridCoordinateVO();
        }

        public SuperSpellPlayer Caster { get; set; }

        public GridCoordinateVO Coordinate { get; set; }

        public IList<DestroyedGridEntryVo> Execute(SuperSpellPlayer target)
        {
            // Borrowed from ListPool and returned after the loop, so it must not be kept beyond
            // this call.
            List<IGridEntry> hitBlocks = ListPool<IGridEntry>.Get();
            selector.SelectEntries(GlobalContext.GetModel<IGridModel>().GetGrid(target), Coordinate, hitBlocks);

            // One event object is shared by every destroy dispatch in this call.
            GridEntryDestroyEventVO gridEntryDestroyEventVo = new GridEntryDestroyEventVO(
                source, Caster, manaType);

            IList<DestroyedGridEntryVo> destroyedBlocks = new List<DestroyedGridEntryVo>();

            foreach (IGridEntry gridEntry in hitBlocks)
            {
                // The record is built before the destroy signal, so it captures the attachment and
                // coordinates as they were before any handler ran.
                DestroyedGridEntryVo destroyedGridEntryVo = new DestroyedGridEntryVo(
                    gridEntry.Attachment, gridEntry.Coordinates, target);

                GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(
                    gridEntry, gridEntryDestroyEventVo);

                destroyedBlocks.Add(destroyedGridEntryVo);
            }

            ListPool<IGridEntry>.Pool(hitBlocks);

            // A new, unpooled list owned by the caller; it is empty when the selector picks
            // nothing.
            return destroyedBlocks;
        }
    }
}

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents
{
    /// <summary>
    /// Record of a destroyed entry; Owner is the player whose grid held it.
    /// </summary>
    public class DestroyedGridEntryVo
    {
        public readonly IGridEntryAttachment Attachment;
        public readonly GridCoordinateVO Coordinate;
        public readonly SuperSpellPlayer Owner;

        public DestroyedGridEntryVo(IGridEntryAttachment attachment, GridCoordinateVO coordinate, SuperSpellPlayer owner)
        {
            Attachment = attachment;
            Coordinate = coordinate;
            Owner = owner;
        }
    }
}
