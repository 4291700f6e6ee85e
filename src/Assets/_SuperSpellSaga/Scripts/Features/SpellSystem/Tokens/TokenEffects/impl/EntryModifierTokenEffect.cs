/*
 * Keeps a grid entry modifier applied to exactly the entries a selector currently picks around the
 * token. Each grid update re-selects the targets and compares them with the set already modified.
 * New targets receive the modifier, and entries that are no longer selected lose it. Attach
 * subscribes and runs once immediately. Detach unsubscribes and strips the modifier from
 * everything still tracked.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class EntryModifierTokenEffect : ATokenEffect
	{
		private readonly IGridEntrySelector entrySelector;
		/// <summary>
		/// One modifier instance is added to and removed from every target, so removal matches by
		/// that instance.
		/// </summary>
		private readonly IGridEntryModifier modifier;
		// store modified entries to make unmodifying faster
		private readonly HashSet<IGridEntry> modifiedEntries;

		public EntryModifierTokenEffect(IGridEntryModifier modifier, IGridEntrySelector entrySelector)
		{
			this.modifier = modifier;
			this.entrySelector = entrySelector;
			modifiedEntries = new HashSet<IGridEntry>();
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			// try to be reactive to grid changes
			GlobalContext.GetSignal<UpdateGridsSignal>().AddListener(OnGridUpdated);
			OnGridUpdated();
		}

		protected override void Detach()
		{
			GlobalContext.GetSignal<UpdateGridsSignal>().RemoveListener(OnGridUpdated);
			RemoveModifier();
		}

		private void OnGridUpdated()
		{
			// nothing to do if we're not on a grid.
			if (!token.GridEntry.IsOnGrid)
			{
				// Off-grid, the pass is skipped entirely and previously modified entries keep the
				// modifier until the next on-grid update or detach.
				return;
			}

			IGameGrid targetGrid = GlobalContext.GetModel<IGridModel>().GetGrid(token.Owner);
			List<IGridEntry> modifiableTargets = ListPool<IGridEntry>.Get();
			entrySelector.SelectEntries(targetGrid, token.GridEntry.Coordinates, modifiableTargets);

			// modify valid entries
			List<IGridEntry> previouslyModified = ListPool<IGridEntry>.Get();
			// Copies the current set. Every entry still selected is removed from the copy, so what
			// remains are entries that fell out of range. Example: modified {A,B}, now selecting
			// {B,C}: B is dropped from the copy, C gets the modifier, and A is left to be
			// unmodified below.
			previouslyModified.AddRange(modifiedEntries);

			// remove and apply modifiers
			foreach (IGridEntry entry in modifiableTargets)
			{
				previouslyModified.Remove(entry);
				// HashSet.Add returns false for an entry already tracked, so a still-selected or
				// duplicate entry never gets the modifier twice.
				if (modifiedEntries.Add(entry))
				{
					entry.Attachment.ModifierMap.AddModifier(modifier);
				}
			}

			// unapply old modifiers
			foreach (IGridEntry entry in previouslyModified)
			{
				modifiedEntries.Remove(entry);
				entry.Attachment.ModifierMap.RemoveModifier(modifier);
			}

			modifiableTargets.Pool();
		}

		private void RemoveModifier()
		{
			foreach (IGridEntry entry in modifiedEntries)
			{
				entry.Attachment.ModifierMap.RemoveModifier(modifier);
			}

			// Emptied so a later attach starts with nothing tracked.
			modifiedEntries.Clear();
		}
	}
}
