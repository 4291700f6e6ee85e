/*
 * Turns a player profile into a match-ready SuperSpellPlayer, carrying the given seed and
 * local-player flag into it.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities
{
    public class PlayerMatchParticipant : IMatchParticipant
    {
        public IPlayerProfile PlayerProfile { get; private set; }
        private readonly bool isLocalPlayer;
        private readonly ObscuredInt seed;

        public PlayerMatchParticipant(ObscuredInt seed, bool isLocalPlayer, IPlayerProfile profile)
        {
            this.seed = seed;
            this.isLocalPlayer = isLocalPlayer;
            PlayerProfile = profile;
        }

        /// <summary>
        /// Each call builds a new player: the character definition is looked up in the global game
        /// database by the profile's definition id, and the starting hitpoints come from that
        /// definition at the profile's character level.
        /// </summary>
        public virtual SuperSpellPlayer Create()
        {
            var _characterDefiniton = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase
                .GetCharacter(PlayerProfile.CharacterDefinitionId);
            var _hitpoints = _characterDefiniton.GetHealthPoints(PlayerProfile.CharacterLevel);
            return new SuperSpellPlayer(PlayerProfile, _characterDefiniton, _hitpoints, isLocalPlayer) { Seed = seed };
        }
    }
}
