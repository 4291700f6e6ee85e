/*
 * Base for spell-chain actions that target a single grid entry by id in the owner's grid.
 * Visualize and Execute look up the entry again on every call and pass it to the subclass
 * overloads. A missing entry is logged and returns false without calling the subclass. Such
 * actions keep the action chain open.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl
{
    public abstract class AEntrySelectionAction : ASpellChainAction
    {
        /// <summary>
        /// Stored as an id rather than an entry reference, so it can be serialized and matched
        /// against the grid that exists when the action runs.
        /// </summary>
        public ObscuredInt EntryId;

        protected AEntrySelectionAction(SuperSpellPlayer owner, ObscuredInt executionTurn, ObscuredInt entryId)
            : base(owner, executionTurn)
        {
            this.EntryId = entryId;
        }

        public override ObscuredBool FinishesActionChain
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sealed so that subclasses cannot skip the null-entry check; they only implement the
        /// protected overload.
        /// </summary>
        public sealed override ObscuredBool Visualize()
        {
            var entry = GetEntry();
            if (entry != null)
            {
                return Visualize(GetEntry());
            } else
            {
                GlobalContext.GetService<MatchLogger>().Log("{0}: Try to preview null entry!", this);
                return false;
            }
        }

        public sealed override ObscuredBool Execute()
        {
            var entry = GetEntry();
            if (entry != null)
            {
                return Execute(GetEntry());
            } else
            {
                GlobalContext.GetService<MatchLogger>().Log("{0}: Try to execute null entry!", this);
                return false;
            }
        }

        /// <summary>
        /// Finds the owner's grid, then the entry with EntryId in it; the result may be null, and
        /// both callers check for that.
        /// </summary>
        private IGridEntry GetEntry()
        {
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(Owner);
            var entry = GlobalContext.GetService<GridService>().GetEntryById(grid, EntryId);
            return entry;
        }

        protected abstract ObscuredBool Visualize(IGridEntry entry);
        protected abstract ObscuredBool Execute(IGridEntry entry);
    }
}
