/*
 * Signal that delivers an IGameMode payload to each of its listeners.
 */
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Core.Signals {
    public class ConfigureMatchSignal : Signal<IGameMode> {
    }
}
