/*
 * Wraps an existing enumerator as an action step. Execute returns that same instance rather than a
 * new one, and CancelExecution does nothing, so stopping it is left to whoever runs it.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class EnumeratorActionStep : IActionStep
    {
        private readonly IEnumerator enumerator;

        public EnumeratorActionStep(IEnumerator enumerator)
        {
            this.enumerator = enumerator;
        }

        public IEnumerator Execute()
        {
            return enumerator;
        }

        public void CancelExecution()
        {
        }
    }
}
