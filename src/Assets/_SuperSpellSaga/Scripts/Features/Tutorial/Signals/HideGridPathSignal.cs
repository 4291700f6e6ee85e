/*
 * Payload-free signal that makes TutorialGridPathAnimator hide its path completely.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals
{
    public class HideGridPathSignal : Signal
    {
    }
}
