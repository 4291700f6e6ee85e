using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models
{
    /// <summary>
    /// The grids of a match, one a player, and the projector that shows them.
    /// </summary>
    public interface IGridModel : IModel
    {
        IEnumerable<IGameGrid> Grids { get; }

        MatchGridProjector GridProjector { get; set; }

        /// <summary>
        /// The grid of <paramref name="player"/>, or null if the player has none.
        /// </summary>
        IGameGrid GetGrid(SuperSpellPlayer player);
    }
}
