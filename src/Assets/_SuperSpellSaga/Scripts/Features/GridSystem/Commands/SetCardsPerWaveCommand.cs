/*
 * Overrides how many cards one player's wave contains by writing the amount into
 * GridWaveModel.WaveCardCounts under that player's PlayerId. This replaces the value
 * SetupGridCommand set, while other players' counts and DefaultWaveCardCount stay unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class SetCardsPerWaveCommand : ICommand<SuperSpellPlayer, ObscuredInt>
    {
        #region Fields

        private readonly GridWaveModel model;

        #endregion Fields

        #region Constructors

        public SetCardsPerWaveCommand(GridWaveModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(SuperSpellPlayer player, ObscuredInt amount)
        {
            model.WaveCardCounts[player.PlayerId] = amount;
        }

        #endregion Methods
    }
}
