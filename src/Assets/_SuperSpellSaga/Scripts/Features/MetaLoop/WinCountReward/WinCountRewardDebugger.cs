/*
 * Drives a WinCountRewardWidget from inspector fields through context-menu commands and answers
 * the widget's controller calls. The displayed state is derived from the fields: any remaining
 * cooldown gives Cooldown, otherwise reaching the required points gives Collectable, and anything
 * else gives Charging. With the defaults of 5 required and 1 current point and no cooldown, the
 * state is Charging.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward
{
    public class WinCountRewardDebugger : MonoBehaviour, WinCountRewardWidget.IController
    {
        public WinCountRewardWidget widget;
        
        public int RequiredPoints = 5;
        public int CurrentPoints = 1;
        public int RemainingCooldown;
        public EWinCountRewardStates State;
        
        private void Awake()
        {
            // With no widget assigned, the widget is taken from the same GameObject, and the
            // debugger registers itself as its controller.
            if (widget == null)
            {
                widget = GetComponent<WinCountRewardWidget>();
            }
            
            widget.SetController(this);
        }
        
        [ContextMenu("Force state")]
        public void ForceState()
        {
            widget.SetState(State, true);
        }
        
        [ContextMenu("Gain point")]
        public void GainAPoint()
        {
            // Increments first, so the widget receives the new total: 1 becomes 2.
            CurrentPoints++;
            widget.GainPoint(CurrentPoints);
        }
        
        [ContextMenu("Update it")]
        public void DebugIt()
        {
            widget.SetRequiredPointCount(RequiredPoints);
            widget.SetCurrentPoints(CurrentPoints);
            widget.SetCooldown(RemainingCooldown);
            
            // Cooldown is checked before points, so 6 of 5 points with 10 cooldown remaining still
            // gives Cooldown.
            var state = RemainingCooldown > 0
                ? EWinCountRewardStates.Cooldown
                : (CurrentPoints >= RequiredPoints
                    ? EWinCountRewardStates.Collectable
                    : EWinCountRewardStates.Charging);
            
            // The false flag is the only difference from DebugItInstant, which passes true.
            widget.SetState(state, false);
        }
        
        [ContextMenu("Update it instant")]
        public void DebugItInstant()
        {
            widget.SetRequiredPointCount(RequiredPoints);
            widget.SetCurrentPoints(CurrentPoints);
            widget.SetCooldown(RemainingCooldown);
            
            var state = RemainingCooldown > 0
                ? EWinCountRewardStates.Cooldown
                : (CurrentPoints >= RequiredPoints
                    ? EWinCountRewardStates.Collectable
                    : EWinCountRewardStates.Charging);
            
            widget.SetState(state, true);
        }
        
        /// <summary>
        /// Uses the same rule as the update commands; the widget's own state is not read.
        /// </summary>
        public bool IsRewardCollectable()
        {
            var state = RemainingCooldown > 0
                ? EWinCountRewardStates.Cooldown
                : (CurrentPoints >= RequiredPoints
                    ? EWinCountRewardStates.Collectable
                    : EWinCountRewardStates.Charging);
            
            return state == EWinCountRewardStates.Collectable;
        }

        public void OnCollectReward()
        {
            UnityEngine.Debug.Log("Collect reward!");
            
            widget.CollectReward();
            // After collecting, the widget is switched to Cooldown, but none of the debugger's
            // fields change, so a later update recomputes the state from them.
            widget.SetState(EWinCountRewardStates.Cooldown, false);
        }
    }
}
