/*
 * Finds grid entries that could extend a spell chain by searching outward from each chain entry
 * through its four orthogonal neighbours. Each neighbour is put to
 * MatchInputService.CanEntryBeAddedToSpellChain with a chain built along the search path; accepted
 * entries go into the caller's result set and are expanded further, rejected ones end that branch.
 * A shared set of tested entries means each grid entry is judged once per call, and the temporary
 * chains come from a pool and go back to it after each branch.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services
{
	public class GridCandidateAnalyzer
	{
		#region Pools

		private readonly SimplePool<SpellChain> spellChainPool;
		/// <summary>
		/// Cleared at the start of each public GetCandidates call and then holds every entry
		/// already judged during that call.
		/// </summary>
		private readonly HashSet<IGridEntry> testedEntries;

		#endregion

		public GridCandidateAnalyzer()
		{
			spellChainPool = new SimplePool<SpellChain>(25);

			testedEntries = new HashSet<IGridEntry>();
		}

		public void GetCandidates(ISpellChain chain, IGameGrid grid, HashSet<IGridEntry> result)
		{
			testedEntries.Clear();
			result.Clear();

			foreach (var entry in chain.Entries)
			{
				// Each search starts from a one-entry chain holding only this entry, not the whole
				// input chain, so the rules see a chain that begins at this entry.
				var testChain = spellChainPool.Get();
				testChain.Entries.Add(entry);

				// Neighbours are visited at X-1, Y+1, X+1 and Y-1 in that order; a null result
				// from GetEntry ends that branch in the recursive overload.
				GetCandidates(grid.GetEntry(entry.Coordinates.X - 1, entry.Coordinates.Y), testChain, grid, result, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X, entry.Coordinates.Y + 1), testChain, grid, result, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X + 1, entry.Coordinates.Y), testChain, grid, result, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X, entry.Coordinates.Y - 1), testChain, grid, result, testedEntries);

				testChain.Clear();
				spellChainPool.Pool(testChain);
			}
		}

		private void GetCandidates(IGridEntry entry, ISpellChain chain, IGameGrid grid, HashSet<IGridEntry> candidates, HashSet<IGridEntry> testedEntries)
		{
			// Marking before the rule check means an entry is judged only by the first path that
			// reaches it in this call, even if it is rejected there.
			if (entry == null || testedEntries.Contains(entry)) return;
			testedEntries.Add(entry);

			if (GlobalContext.GetService<MatchInputService>().CanEntryBeAddedToSpellChain(chain, entry))
			{
				candidates.Add(entry);
				// Builds the next chain in a pooled instance through GetCopy and appends this
				// entry, so deeper checks see the whole path from the start entry.
				var nextChain = chain.GetCopy(spellChainPool.Get());
				nextChain.Entries.Add(entry);

				GetCandidates(grid.GetEntry(entry.Coordinates.X - 1, entry.Coordinates.Y), nextChain, grid, candidates, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X, entry.Coordinates.Y + 1), nextChain, grid, candidates, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X + 1, entry.Coordinates.Y), nextChain, grid, candidates, testedEntries);
				GetCandidates(grid.GetEntry(entry.Coordinates.X, entry.Coordinates.Y - 1), nextChain, grid, candidates, testedEntries);

				// Both the entry list and the chain are cleared before pooling so that the next
				// Get starts from an empty chain.
				nextChain.Entries.Clear();
				nextChain.Clear();
				spellChainPool.Pool(nextChain);
			}
		}
	}
}
