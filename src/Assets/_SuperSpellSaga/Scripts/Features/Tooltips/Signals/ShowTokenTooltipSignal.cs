/*
 * Signal that carries the TokenDefinition a tooltip should show.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tooltips.Signals
{
	public class ShowTokenTooltipSignal : Signal<TokenDefinition>
	{
	}
}
