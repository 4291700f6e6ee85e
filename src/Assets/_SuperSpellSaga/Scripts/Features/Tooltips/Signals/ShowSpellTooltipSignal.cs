/*
 * Signal that carries the SpellDefinition a tooltip should show.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tooltips.Signals
{
	public class ShowSpellTooltipSignal : Signal<SpellDefinition>
	{
	}
}
