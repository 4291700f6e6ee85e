/*
 * Signal carrying a TutorialLevelDefinition payload, whose type identifies the event.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals
{
    public class StartTutorialMatchSignal : Signal<TutorialLevelDefinition>
    {
    }
}
