/*
 * Creates grid state for every player from IPlayerModel using the GridCreator in the setup VO.
 * Each player gets a grid in GridModel.Grids, plus a wave provider and a wave card count keyed by
 * PlayerId in GridWaveModel. The same WaveCardCount is also kept as DefaultWaveCardCount,
 * alongside the per-player values that SetCardsPerWaveCommand can later override.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class SetupGridCommand : ICommand<GridSetupVO>
    {
        #region Fields

        private readonly GridModel model;
        private readonly GridWaveModel waveModel;

        #endregion Fields

        #region Constructors

        public SetupGridCommand(GridModel model,GridWaveModel waveModel)
        {
            this.model = model;
            this.waveModel = waveModel;
        }

        #endregion Constructors

        #region Methods

        public void Execute(GridSetupVO vo)
        {
            foreach (SuperSpellPlayer player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                model.Grids.Add(player,vo.GridCreator.CreateGrid(player));
                waveModel.WaveProviders[player.PlayerId] = vo.GridCreator.CreateWaveProvider(player);
                waveModel.WaveCardCounts[player.PlayerId] = vo.WaveCardCount;
            }
            waveModel.DefaultWaveCardCount = vo.WaveCardCount;
        }

        #endregion Methods
    }
}
