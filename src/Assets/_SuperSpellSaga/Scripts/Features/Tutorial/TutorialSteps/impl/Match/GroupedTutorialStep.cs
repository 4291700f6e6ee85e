/*
 * Lets a ready-made coroutine serve as a single tutorial step by yielding it, so the step finishes
 * when that nested enumerator finishes.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class GroupedTutorialStep : ITutorialStep
    {
        private readonly IEnumerator groupEnumerator;

        public GroupedTutorialStep(IEnumerator groupEnumerator)
        {
            this.groupEnumerator = groupEnumerator;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            yield return groupEnumerator;
        }
    }
}
