/*
 * Tutorial component for UI objects that exposes its transform as a RectTransform, which
 * RequireComponent ensures exists.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Components
{
    [RequireComponent(typeof(RectTransform))]
    public class UITutorialComponent : TutorialComponent
    {
        public RectTransform RectTransform => transform as RectTransform;
    }
}
