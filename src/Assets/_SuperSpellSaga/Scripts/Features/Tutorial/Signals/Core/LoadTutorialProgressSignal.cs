/*
 * Payload-free signal whose type alone identifies the load-progress event.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core
{
    public class LoadTutorialProgressSignal : Signal
    {
    }
}
