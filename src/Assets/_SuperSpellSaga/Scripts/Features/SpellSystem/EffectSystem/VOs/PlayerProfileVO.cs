/*
 * Holds a human player's persistent profile: identity, currencies, characters, map slots, friends
 * and progress counters, plus queries over them. Hero id, definition id, level, Elo and deck are
 * all read through ActiveCharacter, which stays null until one is set. The currency setters and
 * the Observable fields notify listeners on change. The nested Serializer writes only identity,
 * progress and characters in a fixed binary order, and it rebuilds the active character from its
 * definition id after the characters are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Extensions;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [Serializable]
    public class PlayerProfileVO : IPlayerProfile
    {
        /// <summary>
        /// Every collection and Observable starts empty or at zero, so callers can subscribe right
        /// away; ActiveCharacter stays null, so the character-derived properties below throw
        /// NullReferenceException until a character is set.
        /// </summary>
        public PlayerProfileVO(PlayerId playerId)
        {
            PlayerId = playerId;
            MapSlots = new List<MapSlot>();
            ActiveCharacter = null;
            Characters = new List<Character>();
            Friends = new ObservableList<Friend>();
            WinCountRewardTimePassed = new Observable<int>();
            WinCountRewardVictoryCount = new Observable<int>();
            NextIdleRewardTimeLeft = new Observable<int>();
            NextHeroKeysTimeLeft = new Observable<int>();
            AreaDefinitionId = new Observable<int>();
            StageDefinitionId = new Observable<int>();
            BoughtNonConsumableProducts = new List<int>();
            TutorialProgress = new Observable<int>();
        }

        public PlayerId PlayerId { get; private set; }
        public ObscuredString PlayerName { get; set; }
        public ObscuredString PlayerTag { get; set; }
        public string FriendToken { get; set; }
        public UserAccount Account { get; set; }
        public Friend PublicProfile { get; set; }

        public EPlayerTypes PlayerType => EPlayerTypes.Human;

        public event Action<int, int> OnHardCurrencyChanged;
        public event Action<int, int> OnSoftCurrencyChanged;


        private ObscuredInt softCurrency = 0;

        public ObscuredInt SoftCurrency
        {
            get { return softCurrency;}
            set
            {
                // The old value is read before assignment so handlers receive (old, new): setting
                // 100 soft currency to 150 passes (100, 150) to OnSoftCurrencyChanged, and every
                // set does this, even an unchanged one.
                int oldValue = softCurrency;
                int newValue = value;
                softCurrency = value;
                OnSoftCurrencyChanged.TryInvoke(oldValue, newValue);
            }
        }

        private ObscuredInt hardCurrency = 0;

        public ObscuredInt HardCurrency
        {
            get { return hardCurrency; }
            set
            {
                // Same (old, new) order as SoftCurrency, passed to OnHardCurrencyChanged.
                int oldValue = hardCurrency;
                int newValue = value;
                hardCurrency = value;
                OnHardCurrencyChanged.TryInvoke(oldValue, newValue);
            }
        }

        public Observable<int> TutorialProgress { get; set; }

        public Observable<int> AreaDefinitionId { get; set; }
        public Observable<int> StageDefinitionId { get; set; }

        /// <summary>
        /// A plain int rather than an Observable, so changing it notifies nobody;
        /// IsReadyForAreaBossFight compares it with the current stage's required points.
        /// </summary>
        public int StagePoints { get; set; }

        public Observable<int> WinCountRewardVictoryCount { get; set; }
        public Observable<int> WinCountRewardTimePassed { get; set; }
        public Observable<int> NextIdleRewardTimeLeft { get; set; }
        public Observable<int> NextHeroKeysTimeLeft { get; set; }
        public List<MapSlot> MapSlots { get; set; }

        /// <summary>
        /// Reads through ActiveCharacter, as do the three properties below and Deck, so none of
        /// them can be read before an active character is set.
        /// </summary>
        public ObscuredString HeroId
        {
            get
            {
                return ActiveCharacter.Id;
            }
        }
        public ObscuredInt CharacterDefinitionId
        {
            get
            {
                return ActiveCharacter.CharacterDefinition.Id;
            }
        }

        public ObscuredInt CharacterLevel
        {
            get
            {
                return ActiveCharacter.Level;
            }
        }

        public ObscuredInt Elo
        {
            get
            {
                return ActiveCharacter.Elo;
            }
        }

        public ObscuredInt AreaId => AreaDefinitionId.Value;

        public Character ActiveCharacter { get; set; }

        public List<Character> Characters { get; set; }
        public ISpellCardDeck Deck
        {
            get
            {
                return ActiveCharacter.SpellTree.GetCardDeck();
            }
        }

        public ObservableList<Friend> Friends { get; set; }
        public List<int> BoughtNonConsumableProducts { get; set; }

        public void SetActiveCharacter(Character character)
        {
            ActiveCharacter = character;
        }

        /// <summary>
        /// List.Find returns null when no owned character has that definition id, which leaves
        /// ActiveCharacter null; if several match, the first one wins.
        /// </summary>
        public void SetActiveCharacter(int definitionId)
        {
            SetActiveCharacter(Characters.Find(character => character.CharacterDefinition.Id == definitionId));
        }

        /// <summary>
        /// Matches on the character's own Id, not its definition id; returns null when none
        /// matches.
        /// </summary>
        public Character GetHero(string id)
        {
            return Characters.Find(
                hero =>
                    hero.Id.Equals(id));
        }

        public Character GetHero(int definitionId)
        {
            return Characters.Find(
                hero =>
                    hero.CharacterDefinition.Id == definitionId);
        }

        public bool HasHero(int definitionId)
        {
            return GetHero(definitionId) != null;
        }

        /// <summary>
        /// Returns the first character whose definition id equals id, or null; the deserializer
        /// uses it to restore the active character.
        /// </summary>
        public Character GetUnlockedCharacter(ObscuredLong id)
        {
            foreach (Character character in Characters)
            {
                if (character.CharacterDefinition.Id == id)
                {
                    return character;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first map slot whose active reward is a quest in the Running state with this
        /// hero assigned, and returns that reward; returns null when no slot qualifies.
        /// </summary>
        public MapReward GetRunningQuest(Character hero)
        {
            MapSlot mapSlot = MapSlots.Find(slot =>
                slot.HasActiveMapReward() &&
                slot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST && slot.ActiveMapReward.GetState() == MapReward.ERewardStates.Running &&
                slot.ActiveMapReward.AssignedHeroes.Contains(hero));
            return mapSlot != null ? mapSlot.ActiveMapReward : null;
        }

        /// <summary>
        /// Applies the same quest and Running checks as GetRunningQuest, for any hero.
        /// </summary>
        public bool HasRunningQuest()
        {
            return MapSlots.Find(slot =>
                slot.ActiveMapReward != null && slot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST && slot.ActiveMapReward.GetState() == MapReward.ERewardStates.Running) != null;
        }

        /// <summary>
        /// True when any slot holds a quest reward, in any state.
        /// </summary>
        public bool HasQuest()
        {
            return MapSlots.Find(slot =>
                slot.ActiveMapReward != null && slot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.QUEST) != null;
        }

        /// <summary>
        /// Ready only on the last stage of the current area, and only once StagePoints reach that
        /// stage's required Points: with Points 300, StagePoints 299 gives false and 300 gives
        /// true.
        /// </summary>
        public bool IsReadyForAreaBossFight()
        {
            GameDatabase WorldBoss = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            AreaDefinition areaDefinition = WorldBoss.GetAreaDefinition(AreaDefinitionId.Value);
            if (!areaDefinition.IsLastStage(StageDefinitionId.Value))
            {
                return false;
            }
            StageDefinition stageDefinition = areaDefinition.Stages.Find(tempDefinition => tempDefinition.Id == StageDefinitionId.Value);
            return stageDefinition.Points <= StagePoints;
        }

        /// <summary>
        /// Uses a fixed field order that Deserialize must read back the same way: player id, tag,
        /// name, active character definition id, area id, stage id, stage points, character count,
        /// then each character. Currencies, friends, map slots, timers, tutorial progress and the
        /// other Observables are not written, so after a round trip they hold constructor defaults.
        /// </summary>
        public class Serializer : ISerializer<PlayerProfileVO>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer;
            private readonly ISerializer<Character> characterSerializer;

            public Serializer()
            {
                playerIdSerializer = new PlayerId.Serializer();
                characterSerializer = new Character.Serializer();
            }
            public void Serialize(BinaryWriter writer, PlayerProfileVO value)
            {
                playerIdSerializer.Serialize(writer, value.PlayerId);
                writer.Write(value.PlayerTag);
                writer.Write(value.PlayerName);
                // ActiveCharacter must be set at this point, because its definition id is written
                // ahead of the character list.
                writer.Write(value.ActiveCharacter.CharacterDefinition.Id);
                writer.Write(value.AreaDefinitionId.Value);
                writer.Write(value.StageDefinitionId.Value);
                writer.Write(value.StagePoints);
                writer.Write(value.Characters.Count);
                foreach (var character in value.Characters)
                {
                    characterSerializer.Serialize(writer, character);
                }
            }

            public PlayerProfileVO Deserialize(BinaryReader reader)
            {
                var profile = new PlayerProfileVO(playerIdSerializer.Deserialize(reader));
                profile.PlayerTag = reader.ReadString();
                profile.PlayerName = reader.ReadString();
                // The id is widened to long to match GetUnlockedCharacter's parameter; it is
                // resolved only after the characters below are loaded.
                var characterDefinitionId = (long)reader.ReadInt32();
                // These Observables were just created and nothing has subscribed to them, so
                // setting them here notifies no one.
                profile.AreaDefinitionId.Value = reader.ReadInt32();
                profile.StageDefinitionId.Value = reader.ReadInt32();
                profile.StagePoints = reader.ReadInt32();
                var characterCount = reader.ReadInt32();
                for (int characterIndex = 0; characterIndex < characterCount; characterIndex++)
                {
                    var character = characterSerializer.Deserialize(reader);
                    // Characters that deserialize to null are skipped, so Characters can end up
                    // shorter than the stored count.
                    if (character == null)
                    {
                        continue;
                    }
                    profile.Characters.Add(character);
                }
                // Ends up null if the stored definition id matches no loaded character, for
                // example when that character was skipped above.
                profile.ActiveCharacter = profile.GetUnlockedCharacter(characterDefinitionId);
                return profile;
            }
        }
    }
}
