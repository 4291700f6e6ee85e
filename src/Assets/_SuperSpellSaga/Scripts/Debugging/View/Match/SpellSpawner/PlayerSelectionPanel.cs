/*
 * Lists all match players with the local player first and turns a click on any entry into a
 * dispatch of PlayerSelectedSignal. On Start it copies the player collection, sorts the copy and
 * renders it. Each entry's click callback is pointed at the signal's Dispatch when data is applied
 * and set to null when the entry is pooled.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Debugging.View.Match.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class PlayerSelectionPanel : ACollectionRendererComponent<SuperSpellPlayer>
    {
        [SerializeField]
        private PlayerSelectionEntry entryPrefab;

        public readonly Signal<SuperSpellPlayer> PlayerSelectedSignal = new Signal<SuperSpellPlayer>();

        public void Start()
        {
            // Copies the players into a new list, so the sort below never reorders the model's own
            // collection.
            List<SuperSpellPlayer> allPlayers = new List<SuperSpellPlayer>(GlobalContext.GetModel<IPlayerModel>().GetPlayers());
            allPlayers.Sort(SortPlayers);
            SetCollection(allPlayers);
        }

        /// <summary>
        /// Ranks only by the local flag: a local player comes before a non-local one, and any two
        /// players with the same flag compare as equal. For example, [remote A, local L, remote B]
        /// sorts to L first, then the two remote players. List.Sort is not stable, so the order
        /// among the remote players is not guaranteed.
        /// </summary>
        private int SortPlayers(SuperSpellPlayer playerA, SuperSpellPlayer playerB)
        {
            bool isALocal = playerA.IsLocalPlayer;
            bool isBLocal = playerB.IsLocalPlayer;
            if (isALocal == isBLocal)
            {
                return 0;
            }
            return isALocal ? -1 : 1;
        }

        protected override void OnBeforeApplyDataToRenderer(ARendererComponent<SuperSpellPlayer> renderer)
        {
            base.OnBeforeApplyDataToRenderer(renderer);
            PlayerSelectionEntry entry = renderer as PlayerSelectionEntry;
            // The method group binds straight to Dispatch, so clicking an entry sends its player
            // to every listener of the signal.
            entry.SetClickCallback(PlayerSelectedSignal.Dispatch);
        }

        protected override void OnBeforePoolRenderer(ARendererComponent<SuperSpellPlayer> renderer)
        {
            base.OnBeforePoolRenderer(renderer);
            PlayerSelectionEntry entry = renderer as PlayerSelectionEntry;
            // Clearing the callback means a pooled entry keeps no link to this panel's signal.
            entry.SetClickCallback(null);
        }

        protected override ARendererComponent<SuperSpellPlayer> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
