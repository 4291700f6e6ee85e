/*
 * Carries the spell upgrade result that SpellUpgradeDialog reads when it opens.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade
{
    public class SpellUpgradeDialogContext : IDialogContext
    {
        public SpellUpgradeResult UpgradeResult { get; set; }
    }
}
