/*
 * Keeps one playable character's progress on top of its static definition: level, XP, rating,
 * runes, keys and spell tree. It also writes that progress to a binary stream and reads it back.
 * AddXp adds experience and moves the character up at most one level per call. Several read-only
 * properties query GlobalContext each time they are read, so the game-state and database models
 * must be registered before they are used. The nested serializer reads each field back in the
 * order it was written. The Id is not written, so a read-back character has an empty Id.
 */
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using TMPro;
using UnityEngine;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Models
{
    public class Character
    {
        /// <summary>
        /// Record layout: definition id, level, xp, elo, runes and keys as 32-bit ints, then the
        /// spell tree. Serialize and Deserialize must keep this order in step.
        /// </summary>
        public class Serializer : ISerializer<Character>
        {
            private readonly SpellTreeVO.Serializer spellTreeSerializer;
            private readonly CharacterDatabase characterDatabase;

            public Serializer()
            {
                spellTreeSerializer = new SpellTreeVO.Serializer();
                // The database is resolved once, here, so the database model must already be
                // registered in GlobalContext before a serializer is created.
                characterDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase;
            }

            public void Serialize(BinaryWriter writer, Character value)
            {
                writer.Write((int) value.CharacterDefinition.Id);
                writer.Write((int) value.Level);
                writer.Write((int) value.Xp);
                writer.Write((int) value.Elo);
                writer.Write(value.Runes.Value);
                writer.Write((int) value.Keys);
                spellTreeSerializer.Serialize(writer, value.SpellTree);
            }

            public Character Deserialize(BinaryReader reader)
            {
                ObscuredInt characterId = reader.ReadInt32();
                CharacterDefinition definition = characterDatabase.GetCharacter(characterId);
                // The record of an unknown id is still consumed. Five ints and the spell tree are
                // read and discarded so the reader stays aligned for the next record, and null is
                // returned, which callers must handle.
                if (definition == null)
                {
                    LOGGER.LogWarning("Character was deleted!");
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    spellTreeSerializer.Deserialize(reader);
                    return null;
                }
                
                ObscuredInt level = reader.ReadInt32();
                ObscuredInt xp = reader.ReadInt32();
                ObscuredInt elo = reader.ReadInt32();
                ObscuredInt runes = reader.ReadInt32();
                ObscuredInt keys = reader.ReadInt32();
                Character result = null;

                SpellTreeVO spellTree = spellTreeSerializer.Deserialize(reader);
                // If the tree is missing, or belongs to a different tree definition than the
                // character now uses, the character is rebuilt from its definition. It gets level
                // 1 and a new tree, so the saved level, xp, elo, runes and keys are dropped.
                if (spellTree == null || spellTree.SpellTreeDefinition.Id != definition.SpellTree.Id)
                {
                    LOGGER.LogError("Spell Tree was deleted or changed!");
                    result = new Character(string.Empty, definition);
                }
                else
                {
                    result = new Character(string.Empty, definition, spellTree);
                    result.Level = level;
                    result.Xp = xp;
                    result.Elo = elo;
                    result.Runes.Value = runes;
                    result.Keys = keys;
                }

                // Both branches reach this line, so the tree always points back to the character
                // that now owns it.
                result.SpellTree.Owner = result;
                return result;
            }
        }
        
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(Character));

       
        
        /// <summary>
        /// Not part of the binary record; deserialized characters get an empty string.
        /// </summary>
        public ObscuredString Id { get; set; }

        /// <summary>
        /// Starts at level 1 with a new spell tree built from the definition's tree. Callers that
        /// need a locked entry set Level to 0 afterwards.
        /// </summary>
        public Character(string id, CharacterDefinition characterDefinition)
        {
            Id = id;
            CharacterDefinition = characterDefinition;
            Level = 1;
            Runes = new Observable<int>();
            SpellTree = new SpellTreeVO(characterDefinition.SpellTree);
        }
        
        /// <summary>
        /// Same defaults, but adopts the given tree as is; its Owner is not set here.
        /// </summary>
        public Character(string id, CharacterDefinition characterDefinition, SpellTreeVO spellTree)
        {
            Id = id;
            CharacterDefinition = characterDefinition;
            Level = 1;
            Runes = new Observable<int>();
            SpellTree = spellTree;
        }

        public CharacterDefinition CharacterDefinition { get; private set; }
        public SpellTreeVO SpellTree { get; set; }
        public ObscuredInt Level { get; set; }
        public ObscuredInt Xp { get; set; }
        /// <summary>
        /// Read and written through its Value; both constructors create a fresh instance.
        /// </summary>
        public Observable<int> Runes { get; set; }
        public ObscuredInt Keys { get; set; }
        public ObscuredInt Elo { get; set; }

        /// <summary>
        /// Looked up in the profile on every read, not stored on the character.
        /// </summary>
        public MapReward RunningQuest
        {
            get { return GlobalContext.GetModel<IGameState>().Profile.GetRunningQuest(this); }
        }

        public ObscuredInt HealthPoints
        {
            get { return CharacterDefinition.GetHealthPoints(Level); }
        }

        public bool IsMaxLevel
        {
            // Any level at or above the definition's cap counts as max level.
            get { return Level >= CharacterDefinition.LevelDefinition.MaximalCharacterLevel; }
        }

        public bool HasEnougXpForUpgrade
        {
            get { return Xp >= GetRequiredXpForLevelUp(); }
        }

        public bool IsActive
        {
            get { return GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter == this; }
        }

        public ObscuredInt GetRequiredXpForLevelUp()
        {
            return CharacterDefinition.LevelDefinition.GetRequiredXp(Level);
        }

        /// <summary>
        /// Maps the current Elo to a match category and returns that category's MapProgressReward.
        /// </summary>
        public int GetExpectedStagePoints()
        {
            return GlobalContext.GetModel<GameDatabaseModel>().Datbase.MatchCategoryDatabase.GetMatchCategory(Elo)
                .MapProgressReward;
        }

        /// <summary>
        /// XP is added even at max level, so it keeps accumulating there. Below max, at most one
        /// level is gained per call. Example: with 100 required and Xp going from 90 to 250, Xp
        /// becomes 150 and Level rises once, even if 150 already covers the next level;
        /// HasEnougXpForUpgrade then reports it. Each level-up sets Keys to 5, replacing the old
        /// count.
        /// </summary>
        public void AddXp(int xp)
        {
            Xp += xp;
            if (IsMaxLevel)
            {
                return;
            }

            int xpToLevelUp = GetRequiredXpForLevelUp();
            
            if (Xp >= xpToLevelUp)
            {
                Xp -= xpToLevelUp;
                Level++;
                Keys = 5;
            }
        }
    

        /// <summary>
        /// Zero or below counts as locked, the value GenerateUnlockedCharacters gives to every hero
        /// except the start hero.
        /// </summary>
        public bool IsLocked()
        {
            return Level <= 0;
        }
    }
}
