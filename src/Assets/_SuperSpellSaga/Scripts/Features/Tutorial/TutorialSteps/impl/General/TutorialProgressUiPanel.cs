/*
 * Shows a localized title and a current/total readout with a matching progress bar, and closes
 * through its Animator.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General
{
    public class TutorialProgressUiPanel : MonoBehaviour
    {
        [SerializeField]
        private RectTransformProgressBar progressBar;

        [SerializeField]
        private TextMeshProUGUI progressText;

        [SerializeField]
        private TextMeshProUGUI titleText;

        [SerializeField]
        private Animator animator;
        
        public void SetTitle( string title )
        {
            titleText.text = GlobalContext.GetService<LocalizationService>().GetText( title );
        }
        
        /// <summary>
        /// The float cast keeps the fraction: 3 of 4 shows "3 / 4" and a 0.75 bar, where integer
        /// division would give 0.
        /// </summary>
        public void SetProgress( int current, int total )
        {
            progressText.text = $"{current} / {total}";
            progressBar.SetProgress( current / ( float ) total );
        }

        /// <summary>
        /// Only clears IsOpen; the object itself stays active.
        /// </summary>
        public void Close()
        {
            animator.SetBool( "IsOpen", false );
        }
    }
}
