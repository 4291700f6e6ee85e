/*
 * Signals for the active spell effect lifecycle: requests to set an effect or to cancel a player's
 * effect, and notices that an effect was set, canceled or timed out.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
    public class ActiveSpellEffectCanceledSignal : Signal<ActiveSpell> { }
    public class ActiveSpellEffectSetSignal : Signal<ActiveSpell> { }
    public class ActiveSpellEffectTimedOutSignal : Signal<ActiveSpell> { }
    public class CancelActiveSpellEffectSignal : Signal<SuperSpellPlayer> { }
    public class SetActiveSpellEffectSignal : Signal<ActiveSpell> { }
}
