/*
 * A deck position bound to a fixed spell category. Its Spell stays null until assigned and can be
 * replaced later.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs
{
    public class DeckSlot
	{
        public readonly SpellCategoryDefinition Category;
		public SpellVO Spell;

		public DeckSlot(SpellCategoryDefinition category)
		{
			Category = category;
		}
	}
}
