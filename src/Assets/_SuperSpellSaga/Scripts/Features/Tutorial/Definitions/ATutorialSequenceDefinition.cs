/*
 * Base for asset-defined tutorial sequences. Subclasses yield the ordered steps a controller
 * registers and may receive a null controller.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions
{
    public abstract class ATutorialSequenceDefinition : ScriptableObject
    {
        public abstract IEnumerable<ITutorialStep> GetTutorialSteps(ITutorialController controller);
    }
}
