/*
 * Base for assets that each build one tutorial step through GetutorialStep.
 */
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions
{
    public abstract class ATutorialStepDefinition : ScriptableObject
    {
        public abstract ITutorialStep GetutorialStep();
    }
}
