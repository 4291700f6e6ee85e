/*
 * Signal carrying a single string payload, whose type identifies the event.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core
{
    public class RegisterFinishedTutorialSignal : Signal<string>
    {
    }
}
