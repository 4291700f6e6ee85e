/*
 * Carries the leveled-up character into HeroLevelUpDialog, which reads it in OnOpen; the character
 * must already hold its new level and leftover XP.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroLevelUp
{
    public class HeroLevelUpDialogContext : IDialogContext
    {
        #region Properties

        public Character Character { get; set; }

        #endregion
    }
}
