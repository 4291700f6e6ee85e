/*
 * Destroys every entry on the given player's grid using the caller's destroy event, then empties
 * the grid through Clear(null). The player must already have a grid in GridModel.Grids.
 * Destruction runs before Clear, while the entries are still reachable through GetEntries.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class ClearGridCommand : ICommand<SuperSpellPlayer, GridEntryDestroyEventVO>
    {
        #region Fields

        private readonly GridModel model;

        #endregion Fields

        #region Constructors

        public ClearGridCommand(GridModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(SuperSpellPlayer player, GridEntryDestroyEventVO eventVo)
        {
            GameGrid grid = model.Grids[player];

            foreach (GridEntry entry in grid.GetEntries())
            {
                entry.Destroy(eventVo);
            }

            grid.Clear(null);
        }

        #endregion Methods
    }
}
