/*
 * Describes a spell category used as a card: its level, base power and spell length, deck count,
 * icons, visualizer, card waves, color and upgrade costs. Categories sort by ascending level,
 * which is the opposite of the descending-priority order used for details categories. Spell ring
 * color entries and spell definitions refer to these assets. Most values are stored as ObscuredInt
 * or ObscuredString, and the getters return them in that form.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UtilityTester.CardDeckSystem.api;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "SpellCategory_", menuName = "SuperSpellSaga/Spells/Spell Category", order = 1)]
    public class SpellCategoryDefinition : ADefinition, ICard, IComparable<SpellCategoryDefinition>
    {
        #region Fields

        /// <summary>
        /// Defaults to level 1; this value alone drives CompareTo.
        /// </summary>
        [SerializeField] private ObscuredInt level = 1;

        [SerializeField] private ObscuredInt metaInfoBasePower = 1;

        /// <summary>
        /// Defaults to a length of 3.
        /// </summary>
        [SerializeField]
        private ObscuredInt metaInfoSpellLength = 3;

        [SerializeField] private ObscuredString categoryName;

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        [SerializeField] private ObscuredInt deckCardCount = 0;

        [SerializeField] private Sprite cardIcon;

        [SerializeField] private Sprite spellCardRaritySocket;

        [SerializeField] private Sprite uiIcon;

        [SerializeField] private SpellCategoryVisualizer entryVisualizer;

        /// <summary>
        /// Returned directly through CardWaves, so a change to the array changes the asset.
        /// </summary>
        [SerializeField] private ObscuredInt[] cardWaves;
        [SerializeField] private ObscuredInt cardWavePickRandomness;

        [SerializeField] private Color color;

        /// <summary>
        /// A public field, serialized by Unity and open to any caller.
        /// </summary>
        public List<SpellUpgradeCost> UpgradeCosts;
        #endregion

        #region IEntryDefinition Implementation

        public ObscuredString CategoryName => categoryName;

        #endregion
        public Sprite CardIcon => cardIcon;

        public SpellCategoryVisualizer EntryVisualizer => entryVisualizer;

        public Sprite UiIcon => uiIcon;

        public ObscuredInt Level => level;

        public ObscuredInt MetaInfoBasePower => metaInfoBasePower;

        public Color Color => color;

        public ObscuredInt DeckCardCount => deckCardCount;

        public ObscuredInt[] CardWaves => cardWaves;
        public ObscuredInt CardWavePickRandomness => cardWavePickRandomness;

        public ObscuredInt MetaInfoSpellLength => metaInfoSpellLength;

        public Sprite SpellCardRaritySocket => spellCardRaritySocket;

        /// <summary>
        /// The cast turns level into an int, so int.CompareTo applies and other.Level converts
        /// implicitly. A level-2 category sorts before a level-4 one.
        /// </summary>
        public int CompareTo(SpellCategoryDefinition other)
        {
            return ((int) level).CompareTo(other.Level);
        }
    }
}
