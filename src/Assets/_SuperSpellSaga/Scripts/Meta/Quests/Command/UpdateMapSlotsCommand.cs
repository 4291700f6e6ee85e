/*
 * Counts down the remaining time of active map rewards. The parameterless Execute runs once per
 * second from a timer and subtracts 1. The focus Execute, when focus returns, subtracts the whole
 * seconds that passed since the last update, which covers time the timer missed. When a reward
 * reaches zero, its time is clamped to 0 and MapSlotUpdatedSignal is sent for that slot.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
    public class UpdateMapSlotsCommand : ICommand, ICommand<bool>
    {

        /// <summary>
        /// -1 means no update has run yet, so the focus catch-up is skipped until the timer has
        /// ticked at least once.
        /// </summary>
        private float lastUpdateTime = -1;
        #region ICommand implementation

        public void Execute( bool hasFocus )
        {
            if( hasFocus && lastUpdateTime > 0 )
            {
                // For example, a last update at 100.0 and focus returning at 165.7 gives
                // FloorToInt(65.7) = 65 seconds subtracted.
                var deltaInSeconds = Mathf.FloorToInt( Time.realtimeSinceStartup - lastUpdateTime );
                UpdateSlots(deltaInSeconds);
            }
        }

        public void Execute()
        {
            UpdateSlots(1);
        }

        #endregion

        private void UpdateSlots( int deltaInSeconds )
        {
            var profile = GlobalContext.GetModel<IGameState>().Profile;
            if( profile == null )
            {
                return;
            }

            // Stamped only when a profile exists, so elapsed time keeps adding up across updates
            // that returned early.
            lastUpdateTime = Time.realtimeSinceStartup;

            foreach( var mapSlot in profile.MapSlots )
            {
                if( mapSlot.HasActiveMapReward() && mapSlot.ActiveMapReward.TimeLeft > 0 )
                {
                    mapSlot.ActiveMapReward.TimeLeft -= deltaInSeconds;
                    // The signal fires only on the update that reaches zero. After that, TimeLeft
                    // is 0 and the slot is skipped by the check above.
                    if( mapSlot.ActiveMapReward.TimeLeft <= 0 )
                    {
                        mapSlot.ActiveMapReward.TimeLeft = 0;
                        GlobalContext.GetSignal<MapSlotUpdatedSignal>().Dispatch( mapSlot );
                    }
                }
            }
        }


    }
}
