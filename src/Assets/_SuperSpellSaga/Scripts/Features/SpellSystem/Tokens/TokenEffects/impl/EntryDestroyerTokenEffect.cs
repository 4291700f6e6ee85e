/*
 * Destroys grid entries picked by a selector around the token's position on its owner's grid.
 * Attach subscribes to the global grid update signal and also runs once straight away, so entries
 * already in range are hit at once. Each run collects the targets into a pooled list. It then
 * dispatches a destroy signal per entry, tagged with the Effect source, the creator and the
 * token's mana type, and returns the list to the pool.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class EntryDestroyerTokenEffect : ATokenEffect
	{
		private readonly IGridEntrySelector entrySelector;

		public EntryDestroyerTokenEffect(IGridEntrySelector entrySelector)
		{
			this.entrySelector = entrySelector;
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			// try to be reactive to grid changes
			GlobalContext.GetSignal<UpdateGridsSignal>().AddListener(OnGridUpdated);
			// Immediate pass so entries present at attach time are destroyed without waiting for
			// the next grid update.
			OnGridUpdated();
		}

		protected override void Detach()
		{
			GlobalContext.GetSignal<UpdateGridsSignal>().RemoveListener(OnGridUpdated);
		}

		private void OnGridUpdated()
		{
			IGameGrid targetGrid = GlobalContext.GetModel<IGridModel>().GetGrid(token.Owner);
			// One event object is shared by every destruction in this pass.
			var destroyVo = new GridEntryDestroyEventVO(EDestructionSources.Effect, token.Creator, token.ManaType);

			// Borrowed from the pool and returned below; the list must not be kept or used after
			// it is pooled.
			List<IGridEntry> entriesToDestroy = ListPool<IGridEntry>.Get();
			entrySelector.SelectEntries(targetGrid, token.GridEntry.Coordinates, entriesToDestroy);

			// execute destructions
			foreach (IGridEntry entry in entriesToDestroy)
			{
				GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(entry, destroyVo);
			}

			ListPool<IGridEntry>.Pool(entriesToDestroy);
		}
	}
}
