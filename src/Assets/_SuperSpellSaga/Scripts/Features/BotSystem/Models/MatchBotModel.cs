/*
 * Holds match-wide bot state: the list of active bot controllers, plus started and paused flags
 * stored as ObscuredBool values from the anti-cheat library.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models
{
    public class MatchBotModel : IMatchBotModel, IModel
    {
        public MatchBotModel() { ActiveBots = new List<BotBehaviourController>(); }

        /// <summary>
        /// Assigned only in the constructor, so it is never null; callers change its contents but
        /// cannot replace the list.
        /// </summary>
        public readonly List<BotBehaviourController> ActiveBots;
        public ObscuredBool BotsStarted { get; set; }
        public ObscuredBool BotsPaused { get; set; }
    }
}
