/*
 * Signal carrying whether the emote selection panel should be shown (true) or hidden (false).
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals
{
    public class SetEmoteSelectionPanelVisibilitySignal : Signal<bool>
    {
    }
}
