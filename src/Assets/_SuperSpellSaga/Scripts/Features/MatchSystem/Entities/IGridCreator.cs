/*
 * Declares a per-player factory that builds the player's GameGrid and the wave provider that
 * supplies that player's cards.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities
{
    public interface IGridCreator
    {
        GameGrid CreateGrid(SuperSpellPlayer owner);
        ICardWaveProvider CreateWaveProvider(SuperSpellPlayer player);
    }
}
