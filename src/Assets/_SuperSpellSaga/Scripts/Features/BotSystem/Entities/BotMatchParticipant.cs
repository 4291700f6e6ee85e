/*
 * Builds the SuperSpellPlayer for a bot opponent from a BotDefinition and the match context stored
 * at construction. Create derives a power level and asks BotLogicService for a character level. It
 * then picks a name and builds the deck and hitpoints. Finally it dispatches
 * AttachBotToPlayerSignal, so a bot controller is attached before the player is returned.
 * PlayerProfile stays null until Create runs, and each call replaces it.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Entities
{
    public class BotMatchParticipant : IMatchParticipant
    {
        public IPlayerProfile PlayerProfile { get; private set; }

        private readonly BotDefinition botDefinition;
        private readonly PlayerId id;
        private readonly bool isLocalPlayer;
        private readonly ObscuredInt playerElo;
        private readonly ObscuredInt areaId;
        private readonly string staticBotName;

        public BotMatchParticipant(PlayerId id, BotDefinition botDefinition, bool isLocalPlayer, ObscuredInt playerElo, 
            ObscuredInt areaId, string staticBotName = null)
        {
            this.id = id;
            this.isLocalPlayer = isLocalPlayer;
            this.playerElo = playerElo;
            this.areaId = areaId;
            this.staticBotName = staticBotName;
            this.botDefinition = botDefinition;
        }

        public SuperSpellPlayer Create()
        {
            var botDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase.BotDatabase;

            var spellDatabaseService = GlobalContext.GetService<SpellDatabaseService>();
            // Without a static name, the id's hash picks a fallback name: a hash of -47 with 20
            // names gives index 47 % 20 = 7.
            var botName = staticBotName ?? botDatabase.ArenaBotFallbackNames[Mathf.Abs(id.GetHashCode()) % botDatabase.ArenaBotFallbackNames.Count];

            int powerLevel;
            ObscuredBool randomizePower = true;
            // An Elo of -1 or lower means the bot follows playerElo with random spread; any other
            // value is used as a fixed Elo without randomness.
            if (botDefinition.Elo <= -1)
            {
                powerLevel = playerElo;
            }
            else
            {
                powerLevel = botDefinition.Elo;
                randomizePower = false;
            }

            // The same powerLevel feeds the character level, the stored Elo and the deck strength.
            PlayerProfile = new BotPlayerProfile()
            {
                CharacterLevel = GlobalContext.GetService<BotLogicService>().CreatePowerLevelByElo(powerLevel, randomizePower),
                CharacterDefinitionId = botDefinition.BotCharacter.Id,
                Elo = powerLevel,
                PlayerId = id,
                PlayerName = botName,
                Deck = spellDatabaseService.GetBotDeck(spellDatabaseService.GetIds(botDefinition.Deck), powerLevel),
                BotDefinition = botDefinition,
                AreaId = this.areaId
            };

            // Hitpoints follow the derived character level, so a randomized level also changes bot
            // health.
            var hitpoints = botDefinition.BotCharacter.GetHealthPoints(PlayerProfile.CharacterLevel);

            var player = new SuperSpellPlayer(PlayerProfile, botDefinition.BotCharacter, hitpoints, isLocalPlayer);
            player.Seed = GlobalContext.GetService<RandomGenerator>().GenerateSeed();
            // Dispatching runs AttachBotToPlayerCommand, which registers the controller and marks
            // the player as a bot, so it has to come after the player is built.
            GlobalContext.GetSignal<AttachBotToPlayerSignal>().Dispatch(player, botDefinition);
            return player;
        }
    }
}
