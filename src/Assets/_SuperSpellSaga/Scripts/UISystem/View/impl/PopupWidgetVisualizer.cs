using Assets._SuperSpellSaga.Scripts.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    public class PopupWidgetVisualizer : AnimatedWidgetVisualizer
    {
        public UnityEvent OnClosePopup;
        
        //This is hot-fix because of problems working with the EasyTouch Touch events and our ui system
        private int lastActionFrame = -1;
        
        public override void Show(bool instant)
        {
            // The visibility check comes first, so a Show on an open popup does not use up this
            // frame's slot.
            if (IsVisible || !CheckFrameTime()) return;

            base.Show(instant);
        }

        /// <summary>
        /// Hides the popup at once and shows it again animated, so the show animation plays
        /// from its start.
        /// </summary>
        public void HideAndAnimateShow()
        {
            Hide(true);
            Show(false);
        }

        public void OnClickedOutsideOfPopup(bool hideImmediately)
        {
            if (!IsVisible || !CheckFrameTime()) return;

            Hide(hideImmediately);
            
            // Raised only when a hide really happened in this call.
            OnClosePopup.Invoke();
        }

        /// <summary>
        /// Allows one Show or outside-click hide per frame. For example, Show in frame 120 stores
        /// 120, so an outside click also in frame 120 is refused.
        /// </summary>
        private bool CheckFrameTime()
        {
            if (Time.frameCount > lastActionFrame)
            {
                lastActionFrame = Time.frameCount;
                return true;
            }
            
            return false; 
        }   
    }
}
