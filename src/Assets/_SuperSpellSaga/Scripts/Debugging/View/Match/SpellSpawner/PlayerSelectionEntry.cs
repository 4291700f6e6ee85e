/*
 * Shows one player's name and, when Select is called, passes that player to a callback that the
 * owning panel sets and clears.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using TMPro;
using UnityEngine;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class PlayerSelectionEntry : ARendererComponent<SuperSpellPlayer>
    {
        [SerializeField]
        private TextMeshProUGUI playerNameTxt;

        private Action<SuperSpellPlayer> clickCallback;
        private SuperSpellPlayer player;

        /// <summary>
        /// The name comes from player.PlayerProfile.PlayerName, so the player and its profile must
        /// both be set.
        /// </summary>
        public override void SetData(SuperSpellPlayer player)
        {
            this.player = player;
            playerNameTxt.text = player.PlayerProfile.PlayerName;
        }

        public void SetClickCallback(Action<SuperSpellPlayer> callback)
        {
            clickCallback = callback;
        }

        public void Select()
        {
            // Passes the player stored by the last SetData call. The panel clears the callback
            // when the entry is pooled.
            clickCallback.TryInvoke(player);
        }
    }
}
