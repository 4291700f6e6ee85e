/*
 * Service over the player input model that applies the model's current spell chain rule set: it
 * checks whole chains, decides whether an entry may join a chain, finds a player's current preview
 * chain and hands grid candidate searches to a GridCandidateAnalyzer. The analyzer calls back into
 * CanEntryBeAddedToSpellChain through GlobalContext, so the rule set in the model governs both
 * direct checks and candidate searches.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules.RuleSets;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services
{
	public class MatchInputService : AModelService<MatchPlayerInputModel, IMatchPlayerInputModel>
	{
        /// <summary>
        /// One analyzer per service, so its pool and tested-entry set are shared by every
        /// GetCandidates call.
        /// </summary>
        private readonly GridCandidateAnalyzer candidateAnalyzer;

		public MatchInputService(MatchPlayerInputModel model) : base(model)
		{
            candidateAnalyzer = new GridCandidateAnalyzer();
        }

        /// <summary>
        /// An empty chain is always invalid, whatever the rule set says. Without
        /// <paramref name="isCompleted"/> the chain is checked as a completed one.
        /// </summary>
        public ObscuredBool IsSpellChainValid(ISpellChain spellChain, bool isCompleted = true)
        {
            return spellChain.ChainLength > 0 && model.SpellChainRuleSet.IsSpellChainValid(spellChain, isCompleted);
        }

        public ObscuredBool CanEntryBeAddedToSpellChain(ISpellChain spellChain, IGridEntry entry)
        {
            // Entries already in the chain are refused before the rule set runs, so no rule has to
            // handle duplicates.
            return !spellChain.ContainsEntry(entry) && model.SpellChainRuleSet.CanEntryBeAdded(spellChain, entry);
        }

        public ISpellChain GetCurrentPreviewSpellChain(SuperSpellPlayer player)
        {
            // The chain index comes from the action model's current chain id for this player, so
            // the returned preview belongs to the action in progress.
            ObscuredInt chainIndex = GlobalContext.GetModel<IMatchActionModel>().GetCurrentActionChainId(player);
            IPlayerInputState playerState = model.GetPlayerInputState(player);

            return playerState.GetPreviewSpellChain(chainIndex);
        }

        public void GetCandidates(ISpellChain chain, IGameGrid grid, HashSet<IGridEntry> result)
        {
            // The analyzer clears result before filling it.
            candidateAnalyzer.GetCandidates(chain, grid, result);
        }
    }
}
