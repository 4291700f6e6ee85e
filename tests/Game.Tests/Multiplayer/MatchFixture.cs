/*
 * Builds a small PvP match to be installed as a context. Bind registers a player model holding the
 * local and remote players, the match state and action models, a grid model with a zero-size grid
 * for each player, a match logger, and a game database whose spell database holds only the spells
 * passed in. The players and the state are created with the fixture, so tests keep Me, Them and
 * State and change the same objects the installed context reads.
 */
using Assets._SuperSpellSaga.Scripts;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using UnityEngine;

namespace Game.Tests.Multiplayer
{
    /// <summary>
    /// The part of a running PvP match that the multiplayer code reads: two human players (the local
    /// one and the opponent) with empty grids, the match state and actions, and a spell database
    /// holding the given spells.
    /// </summary>
    internal class MatchFixture : IConfigEntry
    {
        /// <summary>
        /// Me is the local player and Them the remote one; the tests address both directly by these
        /// fields.
        /// </summary>
        public readonly SuperSpellPlayer Me = NewPlayer("me", true);
        public readonly SuperSpellPlayer Them = NewPlayer("them", false);
        public readonly MatchStateModel State = new MatchStateModel();
        private readonly SpellDefinition[] spells;

        public MatchFixture(params SpellDefinition[] spells)
        {
            // The array is kept as given and copied into a list only when Bind runs.
            this.spells = spells;
        }

        public void Bind(IBinder binder)
        {
            var players = new PlayerModel();
            players.PlayerList.Add(Me);
            players.PlayerList.Add(Them);
            binder.BindModel<IPlayerModel>(players);
            binder.BindModel<IMatchStateModel>(State);
            binder.BindModel<IMatchActionModel>(new MatchActionModel());
            var grids = new GridModel();
            // Each grid is keyed by its player object, so grid lookups must use these same player
            // instances.
            grids.Grids[Me] = new GameGrid(Me, 0, 0);
            grids.Grids[Them] = new GameGrid(Them, 0, 0);
            binder.BindModel<IGridModel>(grids);
            binder.BindService(new MatchLogger());

            // GameDatabase is a ScriptableObject, so it is made with CreateInstance and then given
            // a new spell database filled from the fixture's spells.
            var database = ScriptableObject.CreateInstance<GameDatabase>();
            database.SpellDatabase = new Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models.SpellDatabase();
            database.SpellDatabase.Set(new System.Collections.Generic.List<SpellDefinition>(spells));
            binder.BindModel(new GameDatabaseModel(database));
            // The service wraps the same SpellDatabase object that the database model holds, so
            // both see the same spells.
            binder.BindService(new SpellDatabaseService(database.SpellDatabase));
        }

        private static SuperSpellPlayer NewPlayer(string id, bool isLocal)
        {
            // The player id and the player name are both set to the given string.
            var profile = new PlayerProfileVO(new PlayerId(id)) { PlayerName = id };
            return new SuperSpellPlayer(profile, null, 100, isLocal);
        }
    }
}
