/*
 * Destroys a single grid entry and removes it from its owner's grid, but only if that exact entry
 * still occupies its recorded coordinate. Otherwise the command only logs. The grid is looked up
 * in GridModel.Grids through the entry's own grid owner.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class DestroyGridEntryCommand : ICommand<IGridEntry, GridEntryDestroyEventVO>
    {
        #region Fields

        private readonly GridModel model;

        #endregion Fields

        #region Constructors

        public DestroyGridEntryCommand(GridModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(IGridEntry entry, GridEntryDestroyEventVO eventVo)
        {
            GameGrid grid = model.Grids[entry.Grid.Owner];

            GridEntry entryAtCoordinate = grid.GetEntry(entry.Coordinates);

            // Casting both sides to object forces a reference comparison that bypasses any
            // overloaded ==. A different entry now sitting at the same coordinate, for example
            // after a move, is left untouched.
            if ((object)entryAtCoordinate == (object)entry)
            {
                GlobalContext.GetService<MatchLogger>().Log("Destroy grid entry at {0} by '{1}'",entryAtCoordinate.Coordinates,eventVo.Source);
                entryAtCoordinate.Destroy(eventVo);
                // Removal uses the entry's Coordinates read after Destroy has run.
                grid.RemoveEntry(entryAtCoordinate.Coordinates);
            }
            else
            {
                GlobalContext.GetService<MatchLogger>().Log("[DestroyGridEntryCommand] Tried to destroy entry at {0} but there is another entry!",entry.Coordinates);
            }
        }

        #endregion Methods
    }
}
