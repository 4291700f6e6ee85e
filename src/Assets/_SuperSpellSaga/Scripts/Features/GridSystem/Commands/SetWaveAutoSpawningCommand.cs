/*
 * Sets GridWaveModel.AutoSpawnWaves to the given flag. The flag is a single model-wide value,
 * unlike the per-player wave card counts.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class SetWaveAutoSpawningCommand : ICommand<ObscuredBool>
    {
        #region Fields

        private readonly GridWaveModel model;

        #endregion Fields

        #region Constructors

        public SetWaveAutoSpawningCommand(GridWaveModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(ObscuredBool autoSpawn)
        {
            model.AutoSpawnWaves = autoSpawn;
        }

        #endregion Methods
    }
}
