/*
 * For each target player, lets the selector pick entries from that player's grid and dispatches
 * ResetTokenTimerSignal for each picked entry whose attachment is a TokenEntryAttachment. Entries
 * with any other attachment are skipped. One pooled list is reused for every target and returned
 * to the pool before the base Execute runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Registries.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class ResetTokenTimerSpellEffect : ASpellEffect
    {
        private readonly IGridEntrySelector selector;

        public ResetTokenTimerSpellEffect(IGridEntrySelector selector)
        {
            this.selector = selector;
        }

        #region implemented abstract members of ASpellEffec

        public override void Execute(SpellCastVO castVo)
        {
            // The list is borrowed once for the whole cast instead of once per target.
            var entries = ListPool<IGridEntry>.Get();
            foreach (var target in castVo.Targets)
            {
                var grid = GlobalContext.GetModel<IGridModel>().GetGrid(target.Player);
                // Clearing per target keeps entries picked from one player's grid from being
                // processed again for the next.
                entries.Clear();
                // The selector always receives a newly constructed GridCoordinateVO, so which
                // entries it picks depends only on the selector and the grid.
                selector.SelectEntries(grid, new GridCoordinateVO(), entries);
                foreach (var entry in entries)
                {
                    var tokenEntryAttachment = entry.Attachment as TokenEntryAttachment;
                    if (tokenEntryAttachment != null)
                        GlobalContext.GetSignal<ResetTokenTimerSignal>().Dispatch(tokenEntryAttachment);
                }
            }
            // After this line the list belongs to the pool again, so it must not be read further.
            ListPool<IGridEntry>.Pool(entries);
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            // The copy shares this selector instance.
            return new ResetTokenTimerSpellEffect(selector);
        }

        #endregion
    }
}
