/*
 * Builds player IDs from the device identifier, the current clock tick and a per-tick counter. The
 * counter separates IDs made within one tick, so callers must share one instance to keep those IDs
 * apart.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;
using System;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Constants;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Services
{
    /// <summary>
    /// Uniqe ID generator respresnting Players
    /// </summary>
    public class PlayerIdGenerator : IService
    {
        long lastGeneratedIdTimestamp;
        int  tickIdIndex;
        public PlayerIdGenerator ()
        {
            lastGeneratedIdTimestamp = 0;
            tickIdIndex = 0;
        }
		
        /// <summary>
        /// Generates a new ID.
        /// </summary>
        /// <returns>The PlayerId</returns>
        public PlayerId GenerateId ()
        {
            long now = DateTime.Now.Ticks;
            // Two calls in tick 500 give the endings _500_0 and _500_1; a later tick resets the
            // counter to 0.
            if (now == lastGeneratedIdTimestamp)
            {
                tickIdIndex++;
            } else
            {
                tickIdIndex = 0;
            }
            string id = SystemInfo.deviceUniqueIdentifier + "_" + now + "_" + tickIdIndex;
            lastGeneratedIdTimestamp = now;
            return new PlayerId ( id );
        }
    }
}
