/*
 * Answers profile-wide character questions: it totals spell upgrades across the player's
 * characters and looks up a character's area index in the game database.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters
{
    public class CharacterService : IService
    {
        public int GetTotalSpellUpgradeCount()
        {
            // Sums each character's spell tree upgrade count; a profile with no characters gives
            // 0.
            var spellUpgradeCount = 0;

            var characters = GlobalContext.GetModel<IGameState>().Profile.Characters;
            foreach (var character in characters)
            {
                spellUpgradeCount += character.SpellTree.GetSpellUpgradeCount();
            }

            return spellUpgradeCount;
        }

        public int GetAvailableAreaIndex(CharacterDefinition character)
        {
            // Resolved from the database by the character's id alone.
            var areaIndex = (int)GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetCharacterAreaIndex(character.Id);
            return areaIndex;
        }
    }
}
