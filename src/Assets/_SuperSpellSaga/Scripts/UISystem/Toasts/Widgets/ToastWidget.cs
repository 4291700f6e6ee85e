/*
 * Fills a toast's label and optional icon from a ToastVO, then plays its "Show" animation as a
 * coroutine that waits one frame, fires the "Show" trigger, and then yields a wait for entering
 * and a wait for leaving that state. SetToast should run before Show so the text and icon are in
 * place when the animation starts.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Toasts.Widgets
{
    public class ToastWidget : AWidget
    {
        [SerializeField]
        private UnityEngine.UI.Image icon;

        [SerializeField]
        private GameObject iconContainer;
        
        [SerializeField]
        private LocalizedTextComponent messageLabel;
        
        [SerializeField]
        private Animator animator;
        
        public void SetToast(ToastVO toast)
        {
            messageLabel.SetKey(toast.MessageLocaKey);

            // A toast without a sprite hides the whole icon container rather than showing an empty
            // image.
            if (toast.Icon != null)
            {
                iconContainer.SetActive(true);
                icon.sprite = toast.Icon;
            }
            else
            {
                iconContainer.SetActive(false);
            }
        }

        public IEnumerator Show()
        {
            //Wait for next frame to allow canvases to update
            yield return null;
            
            animator.SetTrigger("Show");
            yield return new WaitForAnimationStateEnter(animator, "Show");
            yield return new WaitForAnimationStateLeave(animator, "Show");
        }
    }
}
