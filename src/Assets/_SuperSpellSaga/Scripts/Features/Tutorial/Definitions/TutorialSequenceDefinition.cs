/*
 * A ScriptableObject asset holding an ordered list of step definitions and an id. The list is
 * exposed as tutorial steps that are built when enumerated.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions
{
    [CreateAssetMenu(fileName = "TutorialSequence_", menuName = "SuperSpellSaga/Tutorial/Tutorial Sequence", order = 1)]
    public class TutorialSequenceDefinition : ScriptableObject
    {
        [SerializeField]
        List<ATutorialStepDefinition> steps;
        
        /// <summary>
        /// Seeded from the current tick count when the instance is constructed, and stored as an
        /// ObscuredLong.
        /// </summary>
        [SerializeField]
        ObscuredLong id = DateTime.Now.Ticks;

        public ObscuredLong Id => id;

        /// <summary>
        /// Each enumeration calls GetutorialStep on every definition again, in list order.
        /// </summary>
        public IEnumerable<ITutorialStep> TutorialSteps
        {
            get
            {
                foreach (var step in steps)
                {
                    yield return step.GetutorialStep();
                }
            }
        }
    }
}
