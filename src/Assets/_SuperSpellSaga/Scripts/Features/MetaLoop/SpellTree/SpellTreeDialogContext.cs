/*
 * Carries the character to show and an optional spell to assign on open; SpellTreeDialog reads
 * both in OnContextChanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree
{
    public class SpellTreeDialogContext : IDialogContext
    {
        public Character Character { get; set; }
        public SpellVO SpellToAssign { get; set; }

        public SpellTreeDialogContext(Character character)
        {
            Character = character;
        }
    }
}
