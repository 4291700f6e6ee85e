/*
 * Signal carrying one string, declared as its own signal type.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Facebook
{
	public class FacebookIdUpdatedSignal : Signal<string> { }
}
