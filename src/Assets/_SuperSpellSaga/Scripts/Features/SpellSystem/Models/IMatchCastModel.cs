/*
 * Declares per-player reads of spell casting: queue size and whether anything is queued, whether
 * and what is being cast, the next queued cast, and the relative cast progress.
 */
using GameUtilities.Communication.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public interface IMatchCastModel : IModel
	{
		int GetQueuedSpellCount(SuperSpellPlayer player);

		bool HasSpellsInQeue(SuperSpellPlayer player);
		bool IsCastingSpell(SuperSpellPlayer player);

		SpellCastVO GetCastingSpell(SuperSpellPlayer player);
		SpellCastVO GetNextQueuedSpell(SuperSpellPlayer player);

		ObscuredFloat GetRelativeCastProgress(SuperSpellPlayer player);
	}
}
