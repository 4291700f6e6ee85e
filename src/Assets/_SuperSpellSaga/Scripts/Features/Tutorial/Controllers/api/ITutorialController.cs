/*
 * Declares a controller that attaches a given GameObject to its canvas.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api
{
    public interface ITutorialController
    {
        void AttachToCanvas(GameObject gameObject);
    }
}
