/*
 * Carries a Character; the config binds it to SetLocalPlayerCharacterCommand, which holds the
 * shared GameState.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class SetLocalPlayerCharacterSignal : Signal<Character>
    {
    }
}
