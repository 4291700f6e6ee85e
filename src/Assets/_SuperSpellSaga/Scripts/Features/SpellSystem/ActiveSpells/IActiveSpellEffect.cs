/*
 * Declares an effect that is activated with no arguments and deactivated with an
 * ESpellEffectTriggers value.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells
{
	public interface IActiveSpellEffect
	{
		void Activate();
		void Deactivate(ESpellEffectTriggers trigger);
	}
}
