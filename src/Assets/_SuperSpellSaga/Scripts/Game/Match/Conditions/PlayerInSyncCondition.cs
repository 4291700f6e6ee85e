/*
 * Decides whether the match may advance by comparing the local player's ReportedTurn with that of
 * each living remote human player. Offline mode, a missing MatchPhotonService or a match that is
 * no longer online all pass at once, while a lost connection fails. When the result differs from
 * the model's IsSynching flag, it dispatches UpdateMatchStateSynchronizationSignal with the new
 * value; this class never writes the flag directly.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Galbezo.Scripts.Logger;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using LOGGER = Galbezo.Scripts.Logger.LogManager;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Game.Match;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{

    public class PlayerInSyncCondition : IStateCondition
    {

        IPlayerModel playerModel;
        IMatchStateModel matchStateModel;

        public PlayerInSyncCondition(IPlayerModel playerModel, IMatchStateModel matchStateModel)
        {
            this.playerModel = playerModel;
            this.matchStateModel = matchStateModel;
        }

		public bool IsFullfilled()
		{
			if (PhotonNetwork.offlineMode)
				return true;

            var matchNetworkingService = GlobalContext.GetService<MatchPhotonService>();
            if (matchNetworkingService == null)
                return true;
            if (!matchNetworkingService.IsOnlineMatch)
                return true;
            if (!matchNetworkingService.IsConnected)
                return false;

			bool isInSync = true;

			// The loop does not stop at the first lagging player, so every player is checked
			// before the flag comparison below.
			for (int i = playerModel.PlayerCount-1; i >= 0; i--)
			{
				if (IsSyncingWithPlayer(playerModel.GetPlayerByIndex(i)))
				{
					isInSync = false;
				}
			}

            var isSynching = (ObscuredBool) !isInSync;
			if (matchStateModel.IsSynching != isSynching)
			{
				GlobalContext.GetSignal<UpdateMatchStateSynchronizationSignal>().Dispatch(isSynching);
			}

			return isInSync;
		}

		bool IsSyncingWithPlayer(SuperSpellPlayer player)
		{
			if (player.IsLocalPlayer ||
				player.IsKilled ||
				player.PlayerType != EPlayerTypes.Human)
				return false;

			var self = playerModel.GetLocalPlayer();

			// Outside a sync, only being ahead starts one: the local player at turn 10 and a
			// remote player at turn 9 gives true.
			if (!matchStateModel.IsSynching)
			{
				var is_in_sync = (int)self.ReportedTurn - (int)player.ReportedTurn > 0;
				return is_in_sync;
			}

			if (self.ReportedTurn > player.ReportedTurn)
				return true;

			// During a sync, it also waits on a player who is ahead but reported recently. Local 9
			// and remote 10 reported 0.1 s ago gives true; reported 0.3 s ago gives false.
			if (self.ReportedTurn < player.ReportedTurn &&
				Time.time - (float)player.ReportedTurnTime < 0.25f)
				return true;

			return false;
		}
    }
}
