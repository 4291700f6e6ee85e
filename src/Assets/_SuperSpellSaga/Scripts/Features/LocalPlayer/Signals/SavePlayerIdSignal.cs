/*
 * Carries a PlayerId; the config binds it to SavePlayerIdCommand with the id key.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class SavePlayerIdSignal : Signal<PlayerId>
    {
    }
}
