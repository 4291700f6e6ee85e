/*
 * Parameterless signal, given its own type for type-based lookup.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Facebook
{
	public class AddingFacebookFriendsFinishedSignal : Signal { }
}
