/*
 * Fakes a match outcome from the Inspector context menu so the reward animations can be replayed
 * without playing a match. Each command writes "before" values into the PlayerProfileRuntimeState
 * snapshot and "after" values into the live profile. It then calls GetReward, which builds a
 * Reward from the Inspector fields and dispatches it through RewardsReceivedSignal. The match
 * animator compares that snapshot (old) with the profile (new), so the gap between the two value
 * sets decides which animations run.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class MapRewardDebugger : MonoBehaviour
    {
        /// <summary>
        /// Overwritten with MATCH_REWARD by the three match commands before they call GetReward.
        /// Only "Get a reward" on its own dispatches whatever value was set here.
        /// </summary>
        public EConditionType ConditionType;
        public int PrevAreaId;
        public int NewAreaId;
        public int PreviousStageId;
        public int NewStageId;
        /// <summary>
        /// GetReward reports the stage-point gain as NewStagePoints minus PrevStagePoints, floored
        /// at 0. ReachTheBoss and KillTheBoss also use this pair for the reward, even though they
        /// set stage points from the area data.
        /// </summary>
        public int PrevStagePoints;
        public int NewStagePoints;
        /// <summary>
        /// Added to the profile balance by every match command, and also reported as the
        /// soft-currency amount of the dispatched reward.
        /// </summary>
        public int SoftCurrency;
        public int HardCurrency;
        public int PrevDailyWinCount;
        public int NewDailyWinCount;
        public int PrevDailyWinTime;
        public int NewDailyWinTime;
        /// <summary>
        /// Wrapped in a MapSlot and attached to the reward, so quest-style animators that read
        /// RewardDetails.MapSlot have a slot to locate.
        /// </summary>
        public MapSlotDefinition Slot;
        
        [ContextMenu("Win a match")]
        public void WinMatch()
        {
            var state = Registries.impl.GlobalContext.GetModel<IRuntimeStateModel>()
                .GetRuntimeState<PlayerProfileRuntimeState>();
            var profile = Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
            
            // Clearing the snapshot's active slots makes the match animator treat every profile
            // slot holding an active reward as newly unlocked.
            state.ActiveMapSlots.Clear();
            state.AreaId = PrevAreaId;
            state.StageId = PreviousStageId;
            state.StagePoints = PrevStagePoints;
            // The snapshot copies the current balance before the profile is raised below, so old
            // and new differ by exactly the configured amounts.
            state.SoftCurrency = profile.SoftCurrency;
            state.HardCurrency = profile.HardCurrency;
            state.WinCountPoints = PrevDailyWinCount;
            state.WinCountTimePassed = PrevDailyWinTime;
            
            profile.AreaDefinitionId.Value = NewAreaId;
            profile.StageDefinitionId.Value = NewStageId;
            profile.StagePoints = NewStagePoints;
            profile.SoftCurrency = profile.SoftCurrency + SoftCurrency;
            profile.HardCurrency = profile.HardCurrency + HardCurrency;
            profile.WinCountRewardVictoryCount.Value = NewDailyWinCount;
            profile.WinCountRewardTimePassed.Value = NewDailyWinTime;
            
            ConditionType = EConditionType.MATCH_REWARD;
            
            GetReward();
        }

        [ContextMenu("Reach the boss")]
        public void ReachTheBoss()
        {
            var state = Registries.impl.GlobalContext.GetModel<IRuntimeStateModel>()
                .GetRuntimeState<PlayerProfileRuntimeState>();
            var profile = Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
            
            var area = Registries.impl.GlobalContext
                .GetService<MapProgressService>()
                .GetCurrentArea();
            // The boss is reached on the area's last stage.
            var stage = area.Stages.Last();
            
            state.ActiveMapSlots.Clear();
            // With BossFightAvailable false in the snapshot, the animator's boss-unlock branch can
            // fire if the profile now reports it is ready for the boss fight.
            state.BossFightAvailable = false;
            state.AreaId = (int) area.Id;
            state.StageId = (int) stage.Id;
            // The snapshot is one point short of the stage requirement and the profile is at the
            // full requirement. The stage-point animation therefore fills the last point, for
            // example 9 to 10 when Points is 10.
            state.StagePoints = stage.Points - 1;
            state.SoftCurrency = profile.SoftCurrency;
            state.HardCurrency = profile.HardCurrency;
            state.WinCountPoints = PrevDailyWinCount;
            state.WinCountTimePassed = PrevDailyWinTime;
            
            profile.AreaDefinitionId.Value = (int) area.Id;
            profile.StageDefinitionId.Value = (int) stage.Id;
            profile.StagePoints = stage.Points;
            profile.SoftCurrency = profile.SoftCurrency + SoftCurrency;
            profile.HardCurrency = profile.HardCurrency + HardCurrency;
            profile.WinCountRewardVictoryCount.Value = NewDailyWinCount;
            profile.WinCountRewardTimePassed.Value = NewDailyWinTime;
            
            ConditionType = EConditionType.MATCH_REWARD;
            
            GetReward();
        }

        [ContextMenu("Kill the boss")]
        public void KillTheBoss()
        {
            var state = Registries.impl.GlobalContext.GetModel<IRuntimeStateModel>()
                .GetRuntimeState<PlayerProfileRuntimeState>();
            var profile = Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
            
            var area = Registries.impl.GlobalContext
                .GetService<MapProgressService>()
                .GetCurrentArea();
            var stage = area.Stages.Last();
            
            // Marks the boss as already available before the win, so the animator does not replay
            // the boss unlock.
            state.BossFightAvailable = true;
            state.ActiveMapSlots.Clear();
            state.AreaId = (int) area.Id;
            state.StageId = (int) stage.Id;
            state.StagePoints = stage.Points;
            state.SoftCurrency = profile.SoftCurrency;
            state.HardCurrency = profile.HardCurrency;
            state.WinCountPoints = PrevDailyWinCount;
            state.WinCountTimePassed = PrevDailyWinTime;
            
            // The profile moves to the first stage of the next area with 0 points. The area ids
            // then differ, and the animator takes its area-unlock branch.
            profile.AreaDefinitionId.Value = (int) area.NextArea.Id;
            profile.StageDefinitionId.Value = (int) area.NextArea.Stages.First().Id;
            profile.StagePoints = 0;
            profile.SoftCurrency = profile.SoftCurrency + SoftCurrency;
            profile.HardCurrency = profile.HardCurrency + HardCurrency;
            profile.WinCountRewardVictoryCount.Value = NewDailyWinCount;
            profile.WinCountRewardTimePassed.Value = NewDailyWinTime;
            
            ConditionType = EConditionType.MATCH_REWARD;
            
            GetReward();
            
            // Loads the menu scene right after the reward is dispatched.
            SceneManager.LoadScene(Scenes.Menu.SceneName);
        }        
      
        [ContextMenu("Get a reward")]
        public void GetReward()
        {
            var reward = new Reward(ConditionType);
            
            reward.Rewards.Add(new SimpleValueReward
            {
                Value = SoftCurrency,
                RewardType = ERewardType.SOFT_CURRENCY
            });

            reward.Rewards.Add(new SimpleValueReward
            {
                Value = HardCurrency,
                RewardType = ERewardType.HARD_CURRENCY
            });

            reward.Rewards.Add(new SimpleValueReward
            {
                Value = Mathf.Max(0, NewStagePoints - PrevStagePoints),
                RewardType = ERewardType.STAGE_POINTS
            });
            
            RewardDetails.MapSlot.Set(reward, new MapSlot("dummy", Slot));
            
            // Every listener of RewardsReceivedSignal gets this reward, including the map reward
            // animators matching its condition type.
            Registries.impl.GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);
        }

        [ContextMenu("Just reload")]
        public void Reload()
        {
            // Uses the literal scene name, unlike KillTheBoss, which reads it from the Scenes
            // constants.
            SceneManager.LoadScene("Menu");
        }
    }
}
