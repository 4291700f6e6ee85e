/*
 * A Signal subclass with no members of its own, dispatched without arguments.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Signals
{

    public class MatchReadyToStartSignal : Signal
    {

    }
}
