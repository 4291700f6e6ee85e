/*
 * Rewards the clearing of a blocked grid. For each cleared entry it dispatches DropManaSignal with
 * the player and the entry's world position on that player's grid. Afterwards it grants one XP per
 * entry in a single EarnXp call.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.XpSystem.Commands
{
    public class EarnBlockedGridClearManaCommand : ICommand<BlockedGridClearVO>
    {
        public void Execute(BlockedGridClearVO vo)
        {
            // The counter rises by one per entry, so three entries drop three mana signals and
            // earn 3 XP. With no entries, EarnXp is still called, with 0.
            ObscuredInt xpToEarn = 0;
            DropManaSignal dropManaSignal = GlobalContext.GetSignal<DropManaSignal>();
            GridVisualizer gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(vo.Player);

            foreach (var item in vo.GridEntries)
            {
                xpToEarn += 1;
                Vector3 worldPosition = gridVisualizer.GetWorldPosition(item.Coordinates);
                dropManaSignal.Dispatch(vo.Player, worldPosition);
            }

            vo.Player.EarnXp(xpToEarn);
        }
    }
}
