/*
 * Holds profile values copied for runtime use. Two separate methods fill it, so the map data and
 * the currencies can each be refreshed alone. ApplyValuesFromProfile unwraps area, stage and
 * win-count values and rebuilds the sets of active and empty slot ids. ApplyCurrenciesFromProfile
 * casts both currencies to int.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Map;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates
{
    public class PlayerProfileRuntimeState : IRuntimeState
    {
        public int AreaId;
        public int StageId;
        public int StagePoints;
        public int WinCountTimePassed;
        public int WinCountPoints;

        public int SoftCurrency;
        public int HardCurrency;
        public bool BossFightAvailable;

        public readonly HashSet<MapSlot> FutureMapSlots = new HashSet<MapSlot>();
        public readonly HashSet<string> ActiveMapSlots = new HashSet<string>();
        public readonly HashSet<string> EmptyMapSlots = new HashSet<string>();

        public void ApplyValuesFromProfile(PlayerProfileVO profile)
        {
            AreaId = profile.AreaDefinitionId.Value;
            StageId = profile.StageDefinitionId.Value;
            StagePoints = profile.StagePoints;
            WinCountPoints = profile.WinCountRewardVictoryCount.Value;
            WinCountTimePassed = profile.WinCountRewardTimePassed.Value;

            BossFightAvailable = profile.IsReadyForAreaBossFight();

            // Both sets are cleared first so ids from an earlier call do not linger. Each slot
            // then lands in exactly one set, according to HasActiveMapReward.
            ActiveMapSlots.Clear();
            EmptyMapSlots.Clear();
            foreach (var slot in profile.MapSlots)
            {
                if (slot.HasActiveMapReward())
                {
                    ActiveMapSlots.Add(slot.Id);
                }
                else
                {
                    EmptyMapSlots.Add(slot.Id);
                }
            }
        }

        public void ApplyCurrenciesFromProfile(PlayerProfileVO profile)
        {
            // The explicit cast converts whatever the profile stores to int.
            SoftCurrency = (int)profile.SoftCurrency;
            HardCurrency = (int)profile.HardCurrency;
        }
    }
}
