/*
 * Converts between the backend's network data classes and the client's models in both directions,
 * and merges fresh backend data into an existing player profile in place. The Parse methods build
 * new objects one field at a time, resolving definition ids through the global game database or
 * the spell tree service. The Update methods keep existing client objects and overwrite their
 * fields, so anything already holding a reference sees the new values. UpdateUserProfile drives
 * the merge and calls the Update methods in an order where later steps read values set by earlier
 * ones. The only state is a set of static converter delegates.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network
{
    public class NetworkParser
    {
        /// <summary>
        /// Cached converter passed to List.ConvertAll when a spell tree's spells are turned into
        /// backend spells, so no new delegate is made on each call.
        /// </summary>
        private static Converter<SpellVO, BackendSpell> _spellConverter = ParseSpell;
        /// <summary>
        /// Turns backend hero-slot ids into mana definitions, where -1 stands for an empty slot.
        /// </summary>
        private static Converter<int, ManaDefinition> _intToManaDefinitionConverter = IdToManaDefinition;
        /// <summary>
        /// Reverse of the converter above: a null slot becomes -1, so [3, -1] read through
        /// IdToManaDefinition gives [definition 3, null], and writing it back gives [3, -1] again.
        /// </summary>
        private static Converter<ManaDefinition, int> _maDefinitionToIntConverter = delegate(ManaDefinition definition) { return definition == null ? -1 : definition.Id.GetDecrypted(); };

        /// <summary>
        /// Delegate type for ParseList, with the result type first and the input type second.
        /// </summary>
        public delegate TTo ReturnAction<out TTo, in TFrom>(TFrom from);

        /// <summary>
        /// Maps each element through the callback and keeps the input order. A null or empty input
        /// gives a new empty list rather than null, so callers can always iterate the result.
        /// </summary>
        public static List<TParsed> ParseList<TParsed, TToParse>(List<TToParse> toParse, ReturnAction<TParsed, TToParse> returnCallback)
        {
            if (toParse == null || toParse.Count == 0)
            {
                return new List<TParsed>();
            }

            var parsedList = new List<TParsed>();
            foreach (var parseMe in toParse)
            {
                // Each element is passed to the callback once; whatever the callback returns is
                // stored, including null.
                parsedList.Add(returnCallback(parseMe));
            }

            return parsedList;
        }

        //------------------------------------------------
        //Parse from Backend to Front-End
        public static Friend ParseBackendFriend(BackendFriend toParse)
        {
            // The plain fields are set in the initializer. The score fields are observable
            // wrappers that already exist on the new Friend, so they are written through .Value
            // below.
            var parsed = new Friend
            {
                Name = toParse.name,
                Tag = toParse.tag,
                FacebookId = toParse.facebookId,
            };
            parsed.Score.Value = toParse.score;
            parsed.FriendBonusScore.Value = toParse.friendBonusScore;
            parsed.FriendBonusTimeLeft.Value = toParse.friendBonusTimeLeft;
            return parsed;
        }

        public static BackendFriend ParseFriend(Friend toParse)
        {
            var parsed = new BackendFriend
            {
                name = toParse.Name,
                tag = toParse.Tag,
                facebookId = toParse.FacebookId,
                score = toParse.Score.Value,
                friendBonusScore = toParse.FriendBonusScore.Value,
                friendBonusTimeLeft = toParse.FriendBonusTimeLeft.Value
            };
            return parsed;
        }

        public static Character ParseBackendCharacter(BackendCharacter toParse)
        {
            // The definition is looked up by heroDefinitionId. The backend id is kept separately
            // as the character's own id.
            CharacterDefinition character = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase.GetCharacter(toParse.heroDefinitionId);
            // The spell tree is parsed first because the Character constructor takes it.
            var parsed = new Character(toParse.id, character, ParseBackendSpellTree(toParse.spellTree));
            // Links the tree back to its character, which the constructor does not do here.
            parsed.SpellTree.Owner = parsed;
            parsed.Level = toParse.level;
            parsed.Xp = toParse.xp;
            parsed.Runes.Value = toParse.runes;
            parsed.Keys = toParse.keys;
            parsed.Elo = toParse.elo;
            return parsed;
        }

        public static BackendCharacter ParseCharacter(Character toParse)
        {
            // active is always written as false. A list built only from these results has an
            // active hero through GetActiveHero only when it holds exactly one entry.
            var parsed = new BackendCharacter
            {
                active = false,
                heroDefinitionId = toParse.CharacterDefinition.Id,
                id = toParse.Id,
                level = toParse.Level,
                elo = toParse.Elo,
                spellTree = ParseSpellTree(toParse.SpellTree),
                xp = toParse.Xp,
                runes = toParse.Runes.Value,
                keys = toParse.Keys
            };
            return parsed;
        }

        public static SpellTreeVO ParseBackendSpellTree(BackendSpellTree toParse)
        {
            // The tree definition is resolved once, and every spell below is looked up against it.
            // A slot id that is not in this tree is passed to GetSpellSlot unchanged.
            SpellTreeDefinition spellTreeDefinition = GlobalContext.GetService<SpellTreeDatabaseService>().GetSpellTree(toParse.spellTreeDefinitionId);
            var parsed = new SpellTreeVO(spellTreeDefinition);
            // spellSlotList must be non-null, because foreach over null throws.
            foreach (BackendSpell spell in toParse.spellSlotList)
            {
                parsed.UpdateSpell(ParseBackendSpell(spell, spellTreeDefinition));
            }

            return parsed;
        }

        public static BackendSpellTree ParseSpellTree(SpellTreeVO toParse)
        {
            // The id is always sent as an empty string. Only the definition id and the spells
            // describe the tree.
            var parsed = new BackendSpellTree
            {
                id = string.Empty,
                spellSlotList = toParse.SpellList.ConvertAll(_spellConverter),
                spellTreeDefinitionId = toParse.SpellTreeDefinition.Id
            };
            return parsed;
        }

        /// <summary>
        /// spellTree must be the definition the spell belongs to, because spellSlotDefinitionId is
        /// resolved against its slots.
        /// </summary>
        public static SpellVO ParseBackendSpell(BackendSpell toParse, SpellTreeDefinition spellTree)
        {
            var spellTreeSpell = spellTree.GetSpellSlot(toParse.spellSlotDefinitionId);
            var parsed = new SpellVO(toParse.id, spellTreeSpell)
            {
                SlotIndex = toParse.slotIndex,
                Level = toParse.level,
                PaidSpellPoints = toParse.spentSpellPoints,
                SpellPoints = toParse.spellPoints
            };
            return parsed;
        }

        public static BackendSpell ParseSpell(SpellVO toParse)
        {
            var parsed = new BackendSpell
            {
                slotIndex = toParse.SlotIndex,
                id = toParse.Id,
                level = toParse.Level,
                spellPoints = toParse.SpellPoints,
                spellSlotDefinitionId = toParse.SpellSlotDefinitionId,
                spentSpellPoints = toParse.PaidSpellPoints
            };
            return parsed;
        }

        public static MapSlot ParseBackendMapSlot(BackendMapSlot toParse, List<Character> heroList)
        {
            MapSlotDefinition mapSlotDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetMapSlotDefinition(toParse.mapSlotDefinitionId);
            // The slot is created before its reward because the reward takes the slot as its
            // parent. ActiveMapReward stays null when the backend sent no reward.
            var parsed = new MapSlot(toParse.id, mapSlotDefinition);
            parsed.ActiveMapReward = ParseBackendMapReward(toParse.mapReward, parsed, heroList);
            return parsed;
        }

        public static BackendMapSlot ParseMapSlot(MapSlot toParse)
        {
            var parsed = new BackendMapSlot
            {
                id = toParse.Id,
                mapReward = ParseMapReward(toParse.ActiveMapReward),
                mapSlotDefinitionId = toParse.MapSlotDefinition.Id
            };
            return parsed;
        }

        public static MapReward ParseBackendMapReward(BackendMapReward toParse, MapSlot mapSlot, List<Character> heroList)
        {
            // A missing reward or an empty id both mean the slot has no active quest, and callers
            // read a null ActiveMapReward that way.
            if (toParse == null || string.IsNullOrEmpty(toParse.id))
            {
                return null;
            }

            // ReceivedFromServer is set to true for every reward parsed here. heroSlotList and
            // assignedHeroes must be non-null, because ConvertAll is called on them.
            var parsed = new MapReward(toParse.id, mapSlot)
            {
                AreaDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(toParse.areaDefinitionId),
                RewardDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetRewardDefinition(toParse.rewardDefinitionId),
                TimeLeft = toParse.timeLeft,
                ReceivedFromServer = true,
                HeroSlots = toParse.heroSlotList.ConvertAll(_intToManaDefinitionConverter)
            };
            // This is assigned after construction because the lambda passes the new reward itself.
            // Each id ≤ -1, or one with no matching hero in heroList, becomes a null entry, so the
            // list keeps the backend's length.
            parsed.AssignedHeroes = toParse.assignedHeroes.ConvertAll(id => AssignQuestAndReturnHero(id, heroList, parsed));

            return parsed;
        }

        public static BackendMapReward ParseMapReward(MapReward toParse)
        {
            // A slot without a reward is sent as null.
            if (toParse == null)
            {
                return null;
            }

            // Needs AreaDefinition, RewardDefinition and HeroSlots to be non-null. Null hero slots
            // become -1.
            var parsed = new BackendMapReward
            {
                id = toParse.Id,
                areaDefinitionId = toParse.AreaDefinition.Id,
                rewardDefinitionId = toParse.RewardDefinition.Id,
                timeLeft = toParse.TimeLeft,
                heroSlotList = toParse.HeroSlots.ConvertAll(_maDefinitionToIntConverter)
            };

            return parsed;
        }

        /// <summary>
        /// Rewards are added in a fixed order: soft currency, hard currency, stage points, runes
        /// per hero, spell points, then map rewards. Each currency field adds an entry only when it
        /// is above zero. For example, softCurrency 50, hardCurrency 0 and stagePoints 10 give two
        /// SimpleValueRewards.
        /// </summary>
        public static List<IReward> ParseBackendRewardResult(BackendRewardResult toParse, PlayerProfileVO playerProfile)
        {
            var parsed = new List<IReward>();
            if (toParse.softCurrency > 0)
            {
                parsed.Add(new SimpleValueReward { RewardType = ERewardType.SOFT_CURRENCY, Value = toParse.softCurrency, WasExtendedMatchReward = toParse.wasExtendedMatchReward });
            }

            if (toParse.hardCurrency > 0)
            {
                // Hard currency is always marked as not coming from an extended match, whatever
                // the flag says.
                parsed.Add(new SimpleValueReward { RewardType = ERewardType.HARD_CURRENCY, Value = toParse.hardCurrency, WasExtendedMatchReward = false});
            }

            if (toParse.stagePoints > 0)
            {
                parsed.Add(new SimpleValueReward { RewardType = ERewardType.STAGE_POINTS, Value = toParse.stagePoints, WasExtendedMatchReward = toParse.wasExtendedMatchReward});
            }

            if (toParse.heroDefinitionIdToRunesList != null && toParse.heroDefinitionIdToRunesList.Count > 0)
            {
                foreach (var pair in toParse.heroDefinitionIdToRunesList)
                {
                    // valueOne is matched against the hero's definition id and valueTwo is the
                    // rune count. If no character matches, Hero is null.
                    parsed.Add(new HeroRunesReward { Hero = playerProfile.Characters.Find(character => character.CharacterDefinition.Id == pair.valueOne), Runes = pair.valueTwo });
                }
            }

            if (toParse.spellSlotRewardsList != null && toParse.spellSlotRewardsList.Count > 0)
            {
                toParse.spellSlotRewardsList.ForEach(delegate(BackendSpellSlotReward spellPointsReward)
                {
                    // Here the hero is found by heroId through GetHero, not by definition id as in
                    // the runes step above.
                    Character heroReward = playerProfile.GetHero(spellPointsReward.heroId);
                    var reward = new SpellPointsReward { Hero = heroReward, Spell = heroReward.SpellTree.GetSpell(spellPointsReward.spellSlotDefinitionId), SpellPoints = spellPointsReward.spellPoints };
                    parsed.Add(reward);
                    // When the reward unlocked the spell, the spell is flagged as new through the
                    // signal while the rewards are being built.
                    if (reward.DidUnlockSpell)
                    {
                        GlobalContext.GetSignal<SetNewSpellFlagSignal>().Dispatch(reward.Spell, true);
                    }
                });
            }

            GameDatabase database = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            if (toParse.mapSlotIdToMapRewardDefinitionIdList != null && toParse.mapSlotIdToMapRewardDefinitionIdList.Count > 0)
            {
                //string: mapSlotId, int: mapRewardDefinitionId
                toParse.mapSlotIdToMapRewardDefinitionIdList.ForEach(delegate(StringIntPair pair)
                                                                     {
                                                                         parsed.Add(new QuestReward
                                                                         {
                                                                             RewardType = ERewardType.MAP_REWARD,
                                                                             RewardDefinition = database.GetRewardDefinition(pair.valueTwo)
                                                                         });
                                                                     });
            }

            return parsed;
        }

        public static MapReward FindQuest(string questId)
        {
            // A null or empty id finds nothing without searching.
            if (!string.IsNullOrEmpty(questId))
            {
                // Searches the map slots of the current game state's profile, not a profile passed
                // in. Only slots with an active reward can match.
                MapSlot mapSlot = GlobalContext.GetModel<IGameState>().Profile.MapSlots.Find(slot =>
                {
                    if (slot.HasActiveMapReward())
                    {
                        return slot.ActiveMapReward.Id == questId;
                    }

                    return false;
                });

                return mapSlot == null ? null : mapSlot.ActiveMapReward;
            }

            return null;
        }

        /// <summary>
        /// Overwrites the fields that change over time on an existing reward and keeps its id,
        /// area, reward definition and slot. Both backend lists must be non-null.
        /// </summary>
        public static void UpdateMapReward(MapReward mapReward, BackendMapReward backendMapReward, List<Character> heroList)
        {
            mapReward.TimeLeft = backendMapReward.timeLeft;
            mapReward.ReceivedFromServer = true;
            mapReward.HeroSlots = backendMapReward.heroSlotList.ConvertAll(_intToManaDefinitionConverter);
            // Hero ids resolve against heroList, so it should already hold the current heroes.
            mapReward.AssignedHeroes = backendMapReward.assignedHeroes.ConvertAll(id => AssignQuestAndReturnHero(id, heroList, mapReward));
        }

        public static void UpdateMapSlots(List<MapSlot> mapSlots, List<BackendMapSlot> backendMapSlots, StageDefinition stage, List<Character> heroList, AreaDefinition area)
        {
            // The copy tracks front slots not yet matched by any backend slot. Whatever is left
            // after the first loop is treated as outdated.
            var mapSlotsClone = new List<MapSlot>(mapSlots);

            foreach (BackendMapSlot backendMapSlot in backendMapSlots)
            {
                // Slots are matched by map slot definition id, not by instance id. The first
                // unmatched front slot with that definition is taken.
                MapSlot frontMapSlot = mapSlotsClone.Find(tempSlot => tempSlot.MapSlotDefinition.Id == backendMapSlot.mapSlotDefinitionId);
                // Removing the match means a second backend slot with the same definition pairs
                // with a different front slot or becomes a new one. When there is no match this
                // removes nothing.
                mapSlotsClone.Remove(frontMapSlot);
                if (frontMapSlot == null)
                {
                    // A backend slot with no front counterpart is parsed and added to the live
                    // list. The copy does not see it, so the cleanup loop leaves it alone.
                    mapSlots.Add(ParseBackendMapSlot(backendMapSlot, heroList));
                    continue;
                }

                if (frontMapSlot.ActiveMapReward == null)
                {
                    // A front slot with no quest takes the backend's reward. This can stay null if
                    // the backend has none.
                    frontMapSlot.ActiveMapReward = ParseBackendMapReward(backendMapSlot.mapReward, frontMapSlot, heroList);
                    continue;
                }

                // If the front slot already has a quest and the backend sends none, the front
                // quest is kept as it is.
                if (backendMapSlot.mapReward == null || string.IsNullOrEmpty(backendMapSlot.mapReward.id))
                {
                    continue;
                }
                UpdateMapReward(frontMapSlot.ActiveMapReward, backendMapSlot.mapReward, heroList);
            }

            //Make sure the outdated map slot/rewards are deleted
            foreach (MapSlot mapSlot in mapSlotsClone)
            {
                // Example: an unmatched slot whose quest belongs to the current area is kept
                // whole, quest included. A quest from another area is cleared, and the slot then
                // stays only if the stage still lists its definition.
                if (mapSlot.HasActiveMapReward())
                {
                    if (area.ContainsMapSlot(mapSlot.MapSlotDefinition))
                    {
                        continue;
                    }

                    mapSlot.ActiveMapReward = null;
                }

                // A slot whose definition is still part of the stage is kept even with no reward.
                // Only slots outside the stage are removed from the live list.
                if (stage.MapSlots.Find(slotDefinition => slotDefinition.Id == mapSlot.MapSlotDefinition.Id) != null)
                {
                    continue;
                }

                mapSlots.Remove(mapSlot);
            }
        }

        public static void UpdateHeroes(List<Character> heroList, List<BackendCharacter> backendHeroList)
        {
            foreach (BackendCharacter backendHero in backendHeroList)
            {
                // Heroes are matched by definition id. The backend's instance id then overwrites
                // the front hero's id, which turns a placeholder with an empty id into a real
                // entry.
                Character frontHero = heroList.Find(tempHero => tempHero.CharacterDefinition.Id == backendHero.heroDefinitionId);

                if (frontHero == null)
                {
                    heroList.Add(ParseBackendCharacter(backendHero));
                    continue;
                }

                frontHero.Id = backendHero.id;
                frontHero.Level = backendHero.level;
                frontHero.Xp = backendHero.xp;
                frontHero.Runes.Value = backendHero.runes;
                frontHero.Keys = backendHero.keys;
                frontHero.Elo = backendHero.elo;
                // The spell tree is merged in place, so references to the existing tree and its
                // owner stay valid.
                UpdateSpellTree(frontHero.SpellTree, backendHero.spellTree);
            }
        }

        /// <summary>
        /// Adds a placeholder character for each playable definition the profile does not have yet.
        /// Dev and NPC definitions are skipped.
        /// </summary>
        public static void UpdateLockedHeroes(PlayerProfileVO playerProfile)
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            CharacterDatabase characterDatabase = gameDatabase.CharacterDatabase;
            foreach (var character in characterDatabase.GetCharacters())
            {
                if (character.IsDevCharacter)
                {
                    continue;
                }

                if (character.IsNpc)
                {
                    continue;
                }

                if (playerProfile.HasHero(character.Id))
                {
                    continue;
                }

                // A placeholder has an empty id and zero level, xp, runes and keys, which is what
                // ParseCharacter would send for it.
                var parsedCharacter = new Character(string.Empty, character);
                parsedCharacter.SpellTree.Owner = parsedCharacter;
                parsedCharacter.Level = 0;
                parsedCharacter.Xp = 0;
                parsedCharacter.Runes.Value = 0;
                parsedCharacter.Keys = 0;
                playerProfile.Characters.Add(parsedCharacter);
            }
        }

        public static void UpdateSpellTree(SpellTreeVO spellTree, BackendSpellTree backendSpellTree)
        {
            // Each backend spell is parsed against the existing tree's definition and passed to
            // UpdateSpell one at a time, in the backend's order.
            foreach (BackendSpell backendSpell in backendSpellTree.spellSlotList)
            {
                SpellVO parsedSpell = ParseBackendSpell(backendSpell, spellTree.SpellTreeDefinition);
                spellTree.UpdateSpell(parsedSpell);
            }
        }

        /// <summary>
        /// Only these three ids are copied. Other account fields are not changed.
        /// </summary>
        public static void UpdateAccount(UserAccount account, BackendAccount backendAccount)
        {
            account.GameCenterId = backendAccount.gameCenterId;
            account.GoogleId = backendAccount.googleId;
            account.FacebookEmail = backendAccount.facebookEmail;
        }

        public static void UpdatePublicProfile(PlayerProfileVO playerProfile, BackendFriend backendFriend)
        {
            // A null name means no public profile was sent, so neither the profile nor the friend
            // list is changed.
            if (backendFriend.name == null)
            {
                return;
            }

            if (playerProfile.PublicProfile == null)
            {
                playerProfile.PublicProfile = ParseBackendFriend(backendFriend);
            }
            else
            {
                // Tag and the other plain fields are copied, while the score fields go through
                // .Value. Tag is not overwritten.
                playerProfile.PublicProfile.Name = backendFriend.name;
                playerProfile.PublicProfile.FacebookId = backendFriend.facebookId;
                playerProfile.PublicProfile.Score.Value = backendFriend.score;
                playerProfile.PublicProfile.FriendBonusScore.Value = backendFriend.friendBonusScore;
                playerProfile.PublicProfile.FriendBonusTimeLeft.Value = backendFriend.friendBonusTimeLeft;
            }

            // Makes sure the player's own public profile appears in the friend list, and is added
            // only once.
            if (!playerProfile.Friends.Value.Contains(playerProfile.PublicProfile))
            {
                playerProfile.Friends.Add(playerProfile.PublicProfile);
            }
        }

        public static void UpdateFriendList(ObservableList<Friend> friendList, List<BackendFriend> backendFriendList)
        {
            foreach (BackendFriend backendFriend in backendFriendList)
            {
                // Friends are matched by Tag. Friends missing from the backend list are not
                // removed.
                Friend frontFriend = friendList.Value.Find(friendTemp => friendTemp.Tag.Equals(backendFriend.tag));

                if (frontFriend == null)
                {
                    friendList.Add(ParseBackendFriend(backendFriend));
                    continue;
                }

                // Only name, id and score are refreshed for known friends. The bonus fields are
                // set only when the friend is first added.
                frontFriend.Name = backendFriend.name;
                frontFriend.FacebookId = backendFriend.facebookId;
                frontFriend.Score.Value = backendFriend.score;
            }
        }

        /// <summary>
        /// The order matters: heroes are merged before map slots so assigned hero ids resolve
        /// against the updated Characters. Area and stage ids are set before the map slot step
        /// reads them.
        /// </summary>
        public static void UpdateUserProfile(PlayerProfileVO playerProfile, BackendUser backendUser)
        {
            if (backendUser.account != null)
            {
                if (playerProfile.Account == null)
                {
                    playerProfile.Account = new UserAccount();
                }

                UpdateAccount(playerProfile.Account, backendUser.account);
            }

            // backendUser.publicProfile must be non-null, because UpdatePublicProfile reads its
            // name first.
            UpdatePublicProfile(playerProfile, backendUser.publicProfile);
            playerProfile.PlayerTag = backendUser.tag;
            playerProfile.FriendToken = backendUser.friendToken;
            playerProfile.PlayerName = backendUser.name;

            // An absent or empty friend list leaves the existing friends as they are.
            if (backendUser.friendList != null && backendUser.friendList.friendList != null && backendUser.friendList.friendList.Count > 0)
            {
                UpdateFriendList(playerProfile.Friends, backendUser.friendList.friendList);
            }

            playerProfile.SoftCurrency = backendUser.softCurrency;
            playerProfile.HardCurrency = backendUser.hardCurrency;
            playerProfile.TutorialProgress.Value = backendUser.tutorialProgress;
            playerProfile.AreaDefinitionId.Value = backendUser.areaDefinitionId;
            playerProfile.StageDefinitionId.Value = backendUser.stageDefinitionId;
            playerProfile.StagePoints = backendUser.stagePoints;
            playerProfile.WinCountRewardVictoryCount.Value = backendUser.winCountRewardVictoryCount;
            playerProfile.WinCountRewardTimePassed.Value = backendUser.winCountRewardTimePassed;
            playerProfile.NextIdleRewardTimeLeft.Value = backendUser.nextIdleRewardTimeLeft;
            playerProfile.NextHeroKeysTimeLeft.Value = backendUser.nextHeroKeysTimeLeft;

            // Locked-hero placeholders are added only after the real heroes are merged, so owned
            // heroes are not duplicated as placeholders. An empty hero list skips both steps.
            if (backendUser.heroList != null && backendUser.heroList.Count > 0)
            {
                UpdateHeroes(playerProfile.Characters, backendUser.heroList);
                UpdateLockedHeroes(playerProfile);
            }

            if (backendUser.mapSlotList != null && backendUser.mapSlotList.Count > 0)
            {
                GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
                // Uses the ids just written above, so the area and stage are the ones the backend
                // sent in this same update.
                AreaDefinition area = gameDatabase.GetAreaDefinition(playerProfile.AreaDefinitionId.Value);
                StageDefinition stage = gameDatabase.GetStageDefinition(playerProfile.StageDefinitionId.Value);
                UpdateMapSlots(playerProfile.MapSlots, backendUser.mapSlotList, stage, playerProfile.Characters, area);
            }

            if (backendUser.boughtNonConsumableProducts != null)
            {
                // The received collection replaces the old one by reference, and only when it is
                // present.
                playerProfile.BoughtNonConsumableProducts = backendUser.boughtNonConsumableProducts;
            }
        }

        /// <summary>
        /// An empty list gives null. A single hero is returned whatever its active flag says.
        /// Otherwise the first active hero is returned, or null if none is active. heroList must be
        /// non-null.
        /// </summary>
        public static BackendCharacter GetActiveHero(List<BackendCharacter> heroList)
        {
            if (heroList.Count == 0)
            {
                return null;
            }

            if (heroList.Count == 1)
            {
                return heroList[0];
            }

            foreach (BackendCharacter hero in heroList)
            {
                if (hero.active)
                {
                    return hero;
                }
            }

            return null;
        }

        #region ConverterMethods
        public static ManaDefinition IdToManaDefinition(int id)
        {
            // Any id of -1 or below is an empty slot and returns null without touching the
            // database.
            if (id <= -1)
            {
                return null;
            }

            var allManuaDefinitions = GlobalContext.GetModel<GameDatabaseModel>().Datbase.SpellDatabase.GetManaDefinitions();
            // An id with no matching mana definition also gives null. The reverse converter writes
            // that back as -1.
            return allManuaDefinitions.Find(definition => definition.Id == id);
        }

        /// <summary>
        /// Returns the first hero in heroList whose definition id matches, or null. Ids of -1 or
        /// below return null before any search.
        /// </summary>
        public static Character AssignQuestAndReturnHero(int id, List<Character> heroList, MapReward quest)
        {
            if (id <= -1)
            {
                return null;
            }

            Character hero = heroList.Find(temp => temp.CharacterDefinition.Id == id);
            return hero;
        }
        #endregion
    }
}
