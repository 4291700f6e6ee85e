/*
 * Shows every spell of a spell tree as an entry widget, grouped under one category widget per
 * deck-rule category. SetSpellTree buckets the tree's spells by category, sorts each bucket,
 * returns the previous entries to a component pool and takes fresh ones from it. Each entry is
 * parented under its category widget, and then the layouter is rebuilt. Category widgets are
 * created lazily, reused across calls and never destroyed here. Clicks on entries are forwarded to
 * the callback given to SetSpellClickCallback, and UpdateSpells and UpdateUI refresh entries that
 * already exist.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityUtilities.Pooling;
using UnityUtilities.UI.impl;
using UnityUtilities.Extensions;
using UnityEngine.UI;
using TMPro;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
	public class SpellTreeSpellCollectionWidget : AWidget
	{
		[SerializeField]
		SpellTreeCategoryWidget categoryWidgetPrefab;

		/// <summary>
		/// Created once per category on first need and kept for the widget's lifetime, so repeated
		/// SetSpellTree calls reuse them.
		/// </summary>
		List<SpellTreeCategoryWidget> categoryWidgets;

		[SerializeField]
		SpellCollectionEntryWidget spellWidgetPrefab;

		[SerializeField]
		UILayouter layouter;

		ComponentPool<SpellCollectionEntryWidget> widgetPool;
		/// <summary>
		/// Entries currently on screen, in the order they were attached. This list is the only
		/// record used for lookup and refresh.
		/// </summary>
		List<SpellCollectionEntryWidget> spellWidgets;

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			this.categoryWidgets = new List<SpellTreeCategoryWidget>();
			this.widgetPool = new ComponentPool<SpellCollectionEntryWidget>(null, this.spellWidgetPrefab, 50);
			this.widgetPool.FillPool(25);
			this.spellWidgets = new List<SpellCollectionEntryWidget>(25);
		}

		public SpellCollectionEntryWidget GetSpellWidget(SpellVO spell)
		{
			foreach (var widget in this.spellWidgets)
			{
				// Matches with ==, so the first widget whose Spell compares equal is returned. The
				// method returns null when nothing matches.
				if (widget.Spell == spell)
				{
					return widget;
				}
			}

			return null;
		}

		public void SetSpellTree(SpellTreeVO spellTree)
		{
			var spellsByCategory = new Dictionary<SpellCategoryDefinition, List<SpellVO>>(spellTree.SpellTreeDefinition.DeckRules.Count);
			
			foreach (var rule in spellTree.SpellTreeDefinition.DeckRules)
			{
				// Each deck rule seeds an empty bucket. A category listed twice makes Add throw.
				spellsByCategory.Add(rule.category, new List<SpellVO>());
			}

			foreach (var spell in spellTree.SpellList)
			{				
				// A spell whose category has no deck rule makes this indexer throw, so every
				// spell's category must appear in the deck rules.
				spellsByCategory[spell.SpellDefinition.Category].Add(spell);
			}

			// Earlier entries go back to the pool before new ones are taken, and the list is
			// cleared so it never holds pooled widgets.
			this.widgetPool.Pool(this.spellWidgets);
			this.spellWidgets.Clear();
			
			foreach (var spellsInTree in spellsByCategory)
			{				
				var category = spellsInTree.Key;
				var spells = spellsInTree.Value;
				spells.Sort(this.SortSpells);
				
				var categoryWidget = this.GetCategoryWidget(category);
				
				foreach (var spell in spells)
				{
					var widget = this.widgetPool.Get();
					widget.SetSpell(spell);
					// The foreach variable is fresh per iteration, so each callback reports its
					// own spell.
					widget.SpellWidget.SetClickCallback(() => this.OnSpellSelected(spell));
					widget.transform.SetParent(categoryWidget.transform, false);
					// Keeps entries in sorted order within their category widget.
					widget.transform.SetAsLastSibling();
					this.spellWidgets.Add(widget);
				}
			}
			
			this.layouter.RebuildLayout();
		}

		SpellTreeCategoryWidget GetCategoryWidget(SpellCategoryDefinition category)
		{
			var categoryWidget = this.categoryWidgets.Find((widget) => widget.Category == category);
			
			if (categoryWidget == null)
			{
				// Parented under the layouter so the category takes part in the layout rebuild.
				categoryWidget = Instantiate(this.categoryWidgetPrefab, this.layouter.transform, false);
				categoryWidget.SetCategory(category);
				this.categoryWidgets.Add(categoryWidget);
			}

			return categoryWidget;
		}

		public void UpdateSpells(params SpellVO[] spells)
		{
			// Spells without a current widget are skipped silently.
			foreach (var spell in spells)
			{
				var widget = this.GetSpellWidget(spell);

				if (widget != null)
				{
					widget.UpdateUI();
				}
			}
		}

		public void SetSpellClickCallback(Action<SpellVO> callback)
		{
			this.spellClickCallback = callback;
		}

		int SortSpells(SpellVO x, SpellVO y)
		{
			// Unlocked spells sort first because false compares below true. Ties are ordered by
			// ascending required hero level. For example, an unlocked spell needing level 5 comes
			// before a locked one needing level 1.
			int result = x.IsLocked().CompareTo(y.IsLocked());

			if (result == 0)
			{
				result = x.SpellSlotDefinition.RequiredHeroLevel.CompareTo(y.SpellSlotDefinition.RequiredHeroLevel);
			}

			return result;
		}

		Action<SpellVO> spellClickCallback;

		void OnSpellSelected(SpellVO spell)
		{
			this.spellClickCallback.TryInvoke(spell);
		}

		public void UpdateUI()
		{
			foreach (var widget in this.spellWidgets)
			{
				widget.UpdateUI();
			}
		}
	}
}
