/*
 * Holds one player's in-progress input: the spell chain being built, a set of candidate grid
 * entries, and preview chains keyed by action chain id that are created on first request.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs
{
    public class PlayerInputState : IPlayerInputState
    {
        public SuperSpellPlayer Owner { get; private set; }
        /// <summary>
        /// Becomes true once the current chain holds at least one entry. It reads CurrentSpellChain
        /// on every access, so assigning a new chain changes the result.
        /// </summary>
        public ObscuredBool IsBuildingSpell => CurrentSpellChain.ChainLength > 0;
        public SpellChain CurrentSpellChain { get; set; }

        public readonly Dictionary<int, SpellChain> PreviewSpellChains;
        public readonly HashSet<IGridEntry> CurrentCandidates;

        public PlayerInputState(SuperSpellPlayer owner)
        {
            Owner = owner;
            CurrentCandidates = new HashSet<IGridEntry>();
            
            CurrentSpellChain = new SpellChain(owner);
            PreviewSpellChains = new Dictionary<int, SpellChain>();
        }

        /// <summary>
        /// Returns the stored preview chain for the id. On first request it stores and returns an
        /// empty chain owned by this player, so later calls with the same id get that same
        /// instance.
        /// </summary>
        public SpellChain GetPreviewSpellChain(int actionChainId)
        {
            SpellChain previewChain;
            if (PreviewSpellChains.TryGetValue(actionChainId, out previewChain) == false)
            {
                previewChain = new SpellChain(Owner);
                PreviewSpellChains.Add(actionChainId, previewChain);
            }

            return previewChain;
        }
    }
}
