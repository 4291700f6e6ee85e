/*
 * Maps reward types to the three currency definitions it was built with, reads the player's
 * balances from the profile held in the global game state, and prices skipping a timed map reward.
 * The definitions are fixed at construction and never change. Balances are not cached: every
 * amount query fetches the profile again from GlobalContext, so results track the current profile.
 * Definition lookup, the definition-based balance query and the player-balance getters all route
 * through the reward type, so a definition's RewardType decides which profile field is read.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies
{
    public class CurrencyService : IService
    {
        #region Fields

        private readonly CurrencyDefinition softCurrencyDefinition;
        private readonly CurrencyDefinition hardCurrencyDefinition;
        private readonly CurrencyDefinition stagePointDefinition;
        /// <summary>
        /// Length of the window at the end of a reward timer in which skipping is free; it is taken
        /// off both the remaining time and the full duration before the price is scaled.
        /// </summary>
        private static readonly ObscuredInt freeSkipTimeSeconds = 300;

        #endregion

        #region Constructor

        public CurrencyService(CurrencyDefinition softCurrencyDefinition, CurrencyDefinition hardCurrencyDefinition, CurrencyDefinition stagePointDefinition)
        {
            this.softCurrencyDefinition = softCurrencyDefinition;
            this.hardCurrencyDefinition = hardCurrencyDefinition;
            this.stagePointDefinition = stagePointDefinition;
        }

        #endregion

        /// <summary>
        /// Any reward type other than the three currencies gets null.
        /// </summary>
        public CurrencyDefinition GetCurrencyDefinition(ERewardType type)
        {
            switch (type)
            {
                case ERewardType.SOFT_CURRENCY:
                    return softCurrencyDefinition;
                case ERewardType.HARD_CURRENCY:
                    return hardCurrencyDefinition;
                case ERewardType.STAGE_POINTS:
                    return stagePointDefinition;
            }
            return null;
        }

        /// <summary>
        /// A null definition yields 0 instead of a lookup; otherwise the definition's RewardType
        /// selects the balance.
        /// </summary>
        public ObscuredInt GetCurrencyAmount(CurrencyDefinition currency)
        {
            return currency != null
                ? GetCurrencyAmount(currency.RewardType)
                : (ObscuredInt)0;
        }

        /// <summary>
        /// Reward types without a profile balance fall to the default case and report 0.
        /// </summary>
        public ObscuredInt GetCurrencyAmount(ERewardType type)
        {
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            switch (type)
            {
                case ERewardType.HARD_CURRENCY:
                    return playerProfile.HardCurrency;

                case ERewardType.STAGE_POINTS:
                    return playerProfile.StagePoints;

                case ERewardType.SOFT_CURRENCY:
                    return playerProfile.SoftCurrency;

                default:
                    return 0;
            }
        }

        public ObscuredInt GetRewardSkipPrice(MapReward reward)
        {
            // Example: DurationInSeconds 3600 and TimeLeft 1800 give 1800 - 300 = 1500 here; a
            // TimeLeft of 300 or less clamps to 0 and the skip is free.
            ObscuredInt timeLeft = Mathf.Max(reward.TimeLeft - freeSkipTimeSeconds, 0);

            if (timeLeft > 0f)
            {
                // Continuing the example: t = 1500 / (3600 - 300) ≈ 0.4545, the share of the paid
                // window still left.
                ObscuredFloat t = (float)timeLeft / (float)(reward.RewardDefinition.DurationInSeconds - freeSkipTimeSeconds);
                // With a TotalSkipPrice of 100 this is CeilToInt(45.45) = 46, so any remaining
                // paid time rounds up to at least 1.
                ObscuredInt price = Mathf.CeilToInt((int)reward.RewardDefinition.QuestDetails.TotalSkipPrice * t);
                return price;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 when the game state has no profile yet.
        /// </summary>
        public ObscuredInt GetPlayerSoftCurrency()
        {
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            if (playerProfile != null)
            {
                return playerProfile.SoftCurrency;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 when the game state has no profile yet, like the soft-currency getter.
        /// </summary>
        public ObscuredInt GetPlayerHardCurrency()
        {
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            if (playerProfile != null)
            {
                return playerProfile.HardCurrency;
            }
            return 0;
        }
    }
}
