/*
 * Declares a tutorial step that runs as an enumerator and receives the controller it works with.
 */
using System.Collections;

using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.api
{
    public interface ITutorialStep
    {
        IEnumerator Execute(ITutorialController controller);
    }
}
