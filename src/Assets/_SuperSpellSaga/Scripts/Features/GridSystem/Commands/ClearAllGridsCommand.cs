/*
 * Clears every player's grid by dispatching ClearGridSignal for each player from IPlayerModel. The
 * destroy event uses EDestructionSources.Clear, that player and null. These arguments match what
 * ClearGridCommand.Execute accepts.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class ClearAllGridsCommand : ICommand
    {
        public void Execute()
        {
            foreach (SuperSpellPlayer player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                GlobalContext.GetSignal<ClearGridSignal>().Dispatch(player, new GridEntryDestroyEventVO(EDestructionSources.Clear, player,null));
            }
        }
    }
}
