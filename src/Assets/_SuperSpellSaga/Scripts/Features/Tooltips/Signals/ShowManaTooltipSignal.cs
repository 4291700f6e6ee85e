/*
 * Signal that carries a ManaDefinition for a tooltip.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tooltips.Signals
{
	public class ShowManaTooltipSignal : Signal<ManaDefinition>
	{
	}
}
