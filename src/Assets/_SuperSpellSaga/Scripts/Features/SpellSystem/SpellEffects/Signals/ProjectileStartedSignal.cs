/*
 * Carries no data; listeners tell it from other signals by its type only.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Signals
{
    public class ProjectileStartedSignal : Signal
    {
    }
}
