/*
 * Parameterless signal, a type distinct from its finished counterpart.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Facebook
{
	public class AddingFacebookFriendsSignal : Signal { }
}
