/*
 * Relays player profile changes to UpdateEvent, as long as no caller has paused it. Callers pause
 * it with DisableAutomaticUpdate and resume it with EnableAutomaticUpdate. callerList holds the
 * callers that currently have it paused. The PlayerProfileUpdatedSignal listener is attached only
 * while AutomaticUpdate is true and that list is empty. ForceUpdate pushes the current model
 * profile through the same handler.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers {
	public class PlayerProfileUpdateNotifier : IDisposable {
		public Action<PlayerProfileVO> UpdateEvent;
		/// <summary>
		/// One entry per DisableAutomaticUpdate call, so duplicates are allowed; a caller that
		/// disabled twice must enable twice.
		/// </summary>
		private List<object> callerList;
		public PlayerProfileUpdateNotifier() {
			AutomaticUpdate = false;
			callerList = new List<object>();
		}
        #region Properties
		public bool AutomaticUpdate { get; private set; }
        #endregion

        #region Public Methods
		public void EnableAutomaticUpdate(object caller) {
			// List.Remove drops only the first matching entry, and does nothing if the caller is
			// absent.
			callerList.Remove(caller);
			if (callerList.Count > 0) {
				return;
			}
			if (!AutomaticUpdate) {
				AutomaticUpdate = true;
				LOGGER.LogInfo("Automatic update enabled");
				GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnProfileUpdated);
			}
		}
		public void DisableAutomaticUpdate(object caller) {
			callerList.Add(caller);
			if (AutomaticUpdate) {
				AutomaticUpdate = false;
				LOGGER.LogInfo("Automatic update disabled");
				GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnProfileUpdated);
			}
		}
		public void ForceUpdate() {
			// Does nothing while any caller has disabled updates.
			if (callerList.Count > 0) {
				return;
			}
			LOGGER.LogInfo("Update forced");
			PlayerProfileVO newValue = GlobalContext.GetModel<IGameState>().Profile;
			OnProfileUpdated(newValue);
		}
		public void Dispose() {
			// Ends with null left in callerList, so ForceUpdate stays silent until
			// EnableAutomaticUpdate(null).
			callerList.Clear();
			DisableAutomaticUpdate(null);
		}
        #endregion
        #region ### P R I V A T E - M E T H O D S ###
		private void OnProfileUpdated(PlayerProfileVO profile) {
			UpdateEvent.TryInvoke(profile);
		}
        #endregion
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(PlayerProfileUpdateNotifier));
	}
}
