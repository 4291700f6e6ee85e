/*
 * Holds the match-wide input flags, the active spell chain rule set, and one PlayerInputState per
 * player, each created the first time it is requested.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
    public class MatchPlayerInputModel : IMatchPlayerInputModel
    {
        public ObscuredBool InputAllowed { get; set; }
        public ObscuredBool IsInputRunning { get; set; }

        public ISpellChainRuleSet SpellChainRuleSet { get; set; }

        public readonly Dictionary<SuperSpellPlayer, PlayerInputState> InputStates; 

        public MatchPlayerInputModel()
        {
            // Input is allowed from construction. SpellChainRuleSet stays null until something
            // assigns it.
            InputAllowed = true;

            InputStates = new Dictionary<SuperSpellPlayer, PlayerInputState>(SuperSpellPlayerComparer.Instance);
        }

        /// <summary>
        /// Looks the player up through SuperSpellPlayerComparer. If none is found, it creates,
        /// stores and returns a new state, so every later call for an equal player returns that
        /// same instance.
        /// </summary>
        public IPlayerInputState GetPlayerInputState(SuperSpellPlayer player)
        {
            PlayerInputState playerInputState;
            if (InputStates.TryGetValue(player, out playerInputState) == false)
            {
                playerInputState = new PlayerInputState(player);
                InputStates.Add(player, playerInputState);
            }

            return playerInputState;
        }
    }
}
