/*
 * Bound to SpellCreatedSignal in ManaSystemConfig. It asks MatchManaService for the mana the chain
 * earns. If the amount is positive, it dispatches DropManaSignal at each entry's world position on
 * the owner's grid, then grants the owner that mana as XP.
 */
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Services;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.XpSystem.Commands
{
	public class EarnSpellCastManaCommand : ICommand<ISpellChain>
	{
		public EarnSpellCastManaCommand() {}
		public void Execute(ISpellChain spellChain)
		{
			var earnedMana = GlobalContext.GetService<MatchManaService>().GetEarnedMana(spellChain);
			// Zero or negative mana skips both the drops and the XP.
			if ((int) earnedMana > 0)
			{
				var signal = GlobalContext.GetSignal<DropManaSignal>();
				var gridListener = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(spellChain.Owner);
				// Example: a four-entry chain earning 12 dispatches four signals, and the owner
				// gains 12 XP once, not per entry.
				foreach (var entry in spellChain.Entries)
				{
					var position = gridListener.GetWorldPosition(entry.Coordinates);
					signal.Dispatch(spellChain.Owner, position);
				}

				spellChain.Owner.EarnXp(earnedMana);
			}
		}
	}
}
