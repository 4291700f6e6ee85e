/*
 * Holds the game database as a model so code can reach it through GlobalContext.GetModel, as the
 * bot service does for area lookups.
 */
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Services
{
    public class GameDatabaseModel : IModel
    {
        private GameDatabase database;
        public GameDatabase Datbase { get { return database; } }

        public GameDatabaseModel(GameDatabase database)
        {
            this.database = database;
        }
    }
}
