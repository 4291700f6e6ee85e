/*
 * Wraps a spell effect together with its cast data and a tick window. The window runs from
 * ActivationTick to activation plus duration. Activate forwards to the wrapped effect. Deactivate
 * forwards the trigger, then fires it on the cast's spell entity.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
	public class ActiveSpell : IActiveSpellEffect
	{
		public readonly ObscuredInt ActivationTick;
		public readonly SpellCastVO SpellData;
		public readonly ObscuredInt EndTick;

		private readonly IActiveSpellEffect spell;

		public ActiveSpell(SpellCastVO spellData, IActiveSpellEffect spell, ObscuredInt activationTick, ObscuredInt tickDuration)
		{
			this.SpellData = spellData;
			this.spell = spell;
			this.ActivationTick = activationTick;
			// Example: activation at tick 10 with a duration of 5 gives EndTick 15.
			this.EndTick = activationTick + tickDuration;
		}

		/// <summary>
		/// Activates the spell.
		/// </summary>
		public void Activate()
		{
			spell.Activate();
		}

		/// <summary>
		/// Deactivates the spell.
		/// </summary>
		public void Deactivate(ESpellEffectTriggers trigger)
		{
			spell.Deactivate(trigger);
			// Fires only after the wrapped effect's Deactivate has returned.
			SpellData.SpellEntity.FireTrigger(trigger, SpellData);
		}
	}
}
