/*
 * Holds the Unity-serialized list of character definitions, with lookup by id and a builder for a
 * new profile's roster. The roster has the start hero at level 1 and every other non-NPC, non-dev
 * definition at level 0, that is, locked.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Models
{
    [Serializable]
    public class CharacterDatabase
    {
        [SerializeField] private List<CharacterDefinition> characters;

       
        public void SetCharacterDefinitions(List<CharacterDefinition> definitions)
        {
            characters = definitions;
        }

        /// <summary>
        /// Linear search that returns null when no definition has the id; Character.Serializer
        /// relies on that null to detect removed characters.
        /// </summary>
        public CharacterDefinition GetCharacter(ObscuredInt id)
        {
            return characters.Find(character => (int) character.Id == id);
        }

        public IEnumerable<CharacterDefinition> GetCharacters()
        {
            return characters;
        }

        /// <summary>
        /// The start hero comes first, with Id "StartHero". The loop skips its id so it is not
        /// added twice; the others get an empty Id.
        /// </summary>
        public IEnumerable<Character> GenerateUnlockedCharacters()
        {
            System.Collections.Generic.List<Character> result = new System.Collections.Generic.List<Character>();
            CharacterDefinition startHero = GlobalContext.GetModel<GameDatabaseModel>().Datbase.UserSetup.StartHero;
            result.Add(new Character("StartHero", startHero));
            foreach (CharacterDefinition definition in characters)
            {
                if (definition.Id == startHero.Id || definition.IsNpc || definition.IsDevCharacter)
                {
                    continue;
                }

                result.Add(new Character(string.Empty, definition) {Level = 0});
            }

            return result;
        }
    }
}
