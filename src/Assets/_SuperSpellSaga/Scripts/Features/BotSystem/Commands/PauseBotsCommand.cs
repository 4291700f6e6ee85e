/*
 * Copies the flag from the pause signal into the shared bot model, writing only when the value
 * actually changes.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using GameUtilities.Communication.Commands.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class PauseBotsCommand : ICommand<CodeStage.AntiCheat.ObscuredTypes.ObscuredBool>
    {
        private readonly MatchBotModel model;

        public PauseBotsCommand(MatchBotModel model)
        {
            this.model = model;
        }

        public void Execute(CodeStage.AntiCheat.ObscuredTypes.ObscuredBool pause)
        {
            // Both sides are cast to bool so the plain values are compared, not the obscured
            // wrappers.
            if ((bool)pause != (bool)model.BotsPaused)
            {
                model.BotsPaused = pause;
            }
        }
    }
}
