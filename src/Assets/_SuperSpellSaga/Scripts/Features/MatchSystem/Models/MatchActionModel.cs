/*
 * Per-match action bookkeeping: pending and scheduled action lists, cancelled action chain ids per
 * player, and a running action chain id per player. Players are keyed through
 * SuperSpellPlayerComparer, so two player objects share an entry whenever that comparer treats
 * them as equal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using ClassExtensions.Extensions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
    public class MatchActionModel : IMatchActionModel 
    {
        private readonly Dictionary<SuperSpellPlayer, ObscuredInt> actionChainIds;

        public readonly List<IAction> PendingActions;
        public readonly List<IAction> ScheduledActions;
        public readonly Dictionary<SuperSpellPlayer, HashSet<ObscuredInt>> CanceledActionChains;

        /// <summary>
        /// Through the interface the lists are exposed only as IEnumerable, so code holding
        /// IMatchActionModel cannot add or remove actions through it.
        /// </summary>
        IEnumerable<IAction> IMatchActionModel.PendingActions => PendingActions;
        IEnumerable<IAction> IMatchActionModel.ScheduledActions => ScheduledActions;

        public MatchActionModel()
        {
            PendingActions = new List<IAction>();
            ScheduledActions = new List<IAction>();

            actionChainIds = new Dictionary<SuperSpellPlayer, ObscuredInt>(SuperSpellPlayerComparer.Instance);

            CanceledActionChains = new Dictionary<SuperSpellPlayer, HashSet<ObscuredInt>>(SuperSpellPlayerComparer.Instance);
        }

        public ObscuredInt GetCurrentActionChainId(SuperSpellPlayer player)
        {
            return actionChainIds.GetOrAdd(player);
        }

        public void IncrementActionChainId(SuperSpellPlayer player)
        {
            GlobalContext.GetService<MatchLogger>().Log("Incremented action chain id of player {0}", player);
            // The indexer reads the stored id and writes it back plus one. For a player with no
            // entry in actionChainIds, the read throws KeyNotFoundException.
            actionChainIds[player] += 1;
        }
    }
}
