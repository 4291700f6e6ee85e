/*
 * Runs one asset-defined tutorial sequence for a tutorial key. On Start it registers the
 * sequence's steps on the referenced controller, passing a null controller to the definition. It
 * listens once for the finish to report the key as finished. It starts immediately only when
 * startImmediately is set and the model does not list the key as finished.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl
{
    public class FeatureTutorialController : MonoBehaviour
    {
        [SerializeField] private string tutorialKey;
        [SerializeField] private ATutorialSequenceDefinition sequence;
        [SerializeField] private TutorialController controller;
        [SerializeField] private bool startImmediately = true;
        
        protected void Start()
        {
            controller.RegisterSteps(sequence.GetTutorialSteps(null));
            // Subscribed before any start, so a finish triggered through StartTutorial later is
            // still reported.
            controller.TutorialFinishedSignal.AddListenerOnce(OnTutorialFinished);
            
            if (startImmediately && IsTutorialRequired())
            {
                StartTutorial();
            }
        }

        private void OnTutorialFinished()
        {
            GlobalContext.GetSignal<RegisterFinishedTutorialSignal>().Dispatch(tutorialKey);
        }

        /// <summary>
        /// Can be called from outside when startImmediately is false; it does not check
        /// IsTutorialRequired.
        /// </summary>
        public virtual void StartTutorial()
        {
            controller.StartTutorial();
        }

        protected virtual bool IsTutorialRequired()
        {
            return !GlobalContext.GetModel<ITutorialModel>().IsTutorialFinished(tutorialKey);
        }
    }
}
