/*
 * Serves scripted tutorial waves: when a wave index has a matching TutorialWaveVO, its entries
 * become spawn records with preset columns and attachments, and any other wave is delegated to the
 * fallback provider.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers {
    using System.Collections.Generic;

    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;

    public class TutorialCardWaveProvider : ICardWaveProvider {
        private readonly ICardWaveProvider fallBackFillController;

        private readonly List<TutorialWaveVO> waves;

        public TutorialCardWaveProvider(IEnumerable<TutorialWaveVO> waves, ICardWaveProvider fallBackFillController) {
            this.fallBackFillController = fallBackFillController;
            // Copied into a new list, so later changes to the source sequence do not affect
            // lookups.
            this.waves = new List<TutorialWaveVO>(waves);
        }

        /// <summary>
        /// Number of scripted waves, exposed to subclasses.
        /// </summary>
        protected int waveCount {
            get { return this.waves.Count; }
        }

        public virtual IEnumerable<GridEntrySpawnVO> GetWaveCards(GridWaveVO waveVo) {

            // Find returns the first script with this wave index, so any later duplicate is
            // ignored.
            var tutorialWaveVO = this.waves.Find(vo => vo.WaveIndex == waveVo.WaveIndex);
            if (tutorialWaveVO != null) {
                // Built eagerly, so every attachment exists once the method returns.
                List<GridEntrySpawnVO> spawnVos = new List<GridEntrySpawnVO>();
                foreach (var entrySpawnVo in tutorialWaveVO) {
                    spawnVos.Add(this.CreateSpawnVo(entrySpawnVo, waveVo.Player));
                }
                return spawnVos;
            }
            return this.fallBackFillController.GetWaveCards(waveVo);
        }

        private GridEntrySpawnVO CreateSpawnVo(TutorialEntrySpawnVO vo, SuperSpellPlayer player) {
            IGridEntryAttachment attachment = null;
            // An entry type without a case here leaves the attachment null.
            switch (vo.EntryType) {
            case TutorialEntrySpawnVO.EEntryTypes.Mana:
                attachment = new ManaEntryAttachment(vo.Mana);
                break;
            case TutorialEntrySpawnVO.EEntryTypes.Spell:
                attachment = new SpellEntryAttachment(vo.Spell);
                break;
            case TutorialEntrySpawnVO.EEntryTypes.Token:
                // Tokens are always created with 1 as the third argument.
                attachment = new TokenEntryAttachment(player, vo.Token, 1);
                break;
            }
            // Only the column is set; CoordinateY keeps whatever value the record is constructed
            // with.
            return new GridEntrySpawnVO(ESpawnSources.Wave, player, player, attachment) { CoordinateX = vo.Column };
        }
    }
}
