/*
 * Registers game data with a binder when Bind is called: the serialized database asset is wrapped
 * in one model and split into three services, covering spells, spell trees and arena bots.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using GameUtilities.Communication.Registries.api;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.Common
{
    /// <summary>
    /// Loads in the contents for the databases and binds them as model and services.
    /// </summary>
    [CreateAssetMenu(fileName = "DatabaseConfig", menuName = "SuperSpellSaga/Configuration/Database Config", order = 1)]
    public class DatabaseConfigDefinition : AConfigDefinition
    {
        /// <summary>
        /// Set in the inspector; Bind reads it without a null check, so it must be assigned before
        /// Bind runs.
        /// </summary>
        [SerializeField] private GameDatabase database;
		
		public override void Bind(IBinder binder)
		{
			binder.BindModel(new GameDatabaseModel(database));
			
			binder.BindService(new SpellDatabaseService
				(database.SpellDatabase));
			binder.BindService(new SpellTreeDatabaseService
				(database.SpellTreeDatabase));
			// Only the arena bot list from the bot database reaches this service.
			binder.BindService(new BotDefintionService
				(database.BotDatabase.ArenaBots));
		}
    }
}
