/*
 * Ignores the deck it receives and only triggers a local save of the player data.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class SetLocalPlayerDeckCommand : ICommand<IEnumerable<ObscuredLong>>
    {
        public void Execute(IEnumerable<ObscuredLong> deck)
        {
            GlobalContext.GetSignal<SaveLocalPlayerDataSignal>()
                         .Dispatch();
        }
    }
}
