/*
 * Declares two read views. The first is the input state each player holds: whether a spell is
 * being built, a settable current SpellChain, and a preview chain looked up by action-chain id.
 * The second is a spell chain itself: its owner, ordered entries, length, first and last entry,
 * membership and index lookup, and copies made either into a given container or fresh.
 */
using System.Collections.Generic;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs
{
	public interface IPlayerInputState
	{
		SuperSpellPlayer Owner { get; }

        ObscuredBool IsBuildingSpell { get; }
		SpellChain CurrentSpellChain { get; set; }

        SpellChain GetPreviewSpellChain(int actionChainId);
	}

	public interface ISpellChain
	{
		SuperSpellPlayer Owner { get; }

        List<IGridEntry> Entries { get; }

		ObscuredInt ChainLength { get; }

        IGridEntry First { get; }
        IGridEntry Last { get; }

        bool ContainsEntry(IGridEntry entry);
        ObscuredInt IndexOf(IGridEntry entry);
        
        SpellChain GetCopy(SpellChain container);
		SpellChain GetCopy();
	}
}
