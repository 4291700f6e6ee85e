/*
 * Chooses a bot definition for a match from the list given at construction, using one of three
 * rules, and falls back to a random bot from the RandomGenerator service when a rule finds
 * nothing. GetAppropriatedBotByPlayerProgress turns a rating into a bot level and resolves the
 * profile's area, then hands both to GetAppropriatedBot. GetAppropriatedBotByPlayer instead scores
 * bots against the human player's deck. The stored list is only read; the shuffle works on a copy.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services
{
    public class BotDefintionService : IService
    {
        private readonly List<BotDefinition> bots;

        public BotDefintionService(List<BotDefinition> bots)
        {
            this.bots = bots;
        }

        /// <summary>
        /// Yields default (null) when the list is empty, because RandomGenerator.GetRandom returns
        /// default for an empty collection.
        /// </summary>
        private BotDefinition GetRandomBot()
        {
            RandomGenerator generator = GlobalContext.GetService<RandomGenerator> ();
            return generator.GetRandom(bots);
        }

        public BotDefinition GetAppropriatedBot(ObscuredInt botLevel, Meta.Definitions.AreaDefinition area)
        {
            // Get a copy of the bot list.
            List<BotDefinition> tempBots = new List<BotDefinition> (bots);
            // The loop returns the first match, so shuffling the copy lets different qualifying
            // bots win across calls.
            tempBots.Shuffle();
            foreach (BotDefinition bot in tempBots)
            {
                // A null area skips the unlock check, so only the deck level decides.
                if((area == null || area.HasHeroUnlocked(bot.BotCharacter)) && bot.DeckAvailabeWithLevel(botLevel))
                {
                    return bot;
                }
            }

            //no appropriated bot was found       
            return GetRandomBot();
        }

        public BotDefinition GetAppropriatedBotByPlayerProgress(ObscuredInt elo)
        {
            var botPowerLevel = GlobalContext.GetService<BotLogicService>().CreatePowerLevelByElo(elo, true);
            var area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(GlobalContext.GetModel<IGameState>().Profile.AreaDefinitionId.Value);
            // An unknown area id falls back to the database's first area before the search.
            if (area == null)
            {
                area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea;
            }
            return GetAppropriatedBot(botPowerLevel, area);
        }

        public BotDefinition GetAppropriatedBotByPlayer(SuperSpellPlayer matchPlayer)
        {
            var bots = new List<BotDefinition>(this.bots);

            BotDefinition appropriatedBot = null;
            // Starting at -1 lets the first bot with a matching spell tree win even when it shares
            // no cards.
            ObscuredInt mostIdenticalCards = -1;

            foreach(var bot in bots)
            {
                if(bot.BotCharacter.SpellTree.Id == matchPlayer.TheCharacterDefinition.SpellTree.Id)
                {
                    ObscuredInt identicalCards = 0;
                    List<ISpellCard> cards = new List<ISpellCard>();
                    matchPlayer.CardDeck.GetCards(cards);
                    foreach(ISpellCard spellCard in cards)
                    {
                        // Every pairing counts, so duplicates multiply: a spell the player holds
                        // twice that appears once in the bot deck adds 2.
                        foreach(SpellSystem.EffectSystem.VOs.SpellDefinition spell in bot.Deck)
                        {
                            if(spell.Id == spellCard.SpellDefinition.Id)
                            {
                                identicalCards++;
                            }
                        }
                    }

                    // The strict comparison keeps the earlier bot in list order when two bots tie.
                    if(identicalCards > mostIdenticalCards)
                    {
                        mostIdenticalCards = identicalCards;
                        appropriatedBot = bot; 
                    }
                }              
            }

            return appropriatedBot != null ? appropriatedBot : GetRandomBot ();
        }

    }
}
