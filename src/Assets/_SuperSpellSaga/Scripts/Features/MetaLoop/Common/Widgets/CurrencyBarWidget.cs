/*
 * Groups several CurrencyWidget slots into one bar. InitializeWidget routes each slot's click
 * through OnCurrencyClicked to a single currency callback. SetCurrencies fills the slots in order.
 * Lookups find a slot either by currency definition or by reward type, and SetAmount uses the
 * reward-type lookup.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using UnityEngine;

using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class CurrencyBarWidget : AWidget
	{
		[SerializeField]
		private List<CurrencyWidget>                            currencyWidgets;
		private System.Action<CurrencyDefinition>               currencyClickCallback;


		protected override void InitializeWidget()
		{
			base.InitializeWidget();

			for (int index = 0; index < currencyWidgets.Count; index++)
			{
				CurrencyWidget currencyWidget = currencyWidgets[index];
				// The widget is captured from a variable declared inside the loop body, so each
				// lambda keeps its own slot.
				currencyWidget.SetClickCallback(() => OnCurrencyClicked(currencyWidget));
			}
		}


		public void SetCurrencyClickCallback(System.Action<CurrencyDefinition> callback)
		{
			currencyClickCallback = callback;
		}


		/// <summary>
		/// If no slot matches the type, the call does nothing.
		/// </summary>
		public void SetAmount(ERewardType type, int amount)
		{
			CurrencyWidget widget = GetCurrencyWidget(type);

			if (widget != null)
			{
				widget.SetAmount(amount);
			}
		}


		public List<CurrencyWidget> GetCurrencyWidgets()
		{
			// Returns the serialized list itself, so changes to it affect the bar.
			return currencyWidgets;
		}


		/// <summary>
		/// Returns the first slot whose currency is the same definition, or null when none matches.
		/// </summary>
		public CurrencyWidget GetCurrencyWidget(CurrencyDefinition currency)
		{
			foreach (CurrencyWidget currencyWidget in currencyWidgets)
			{
				if (currencyWidget.Currency == currency)
				{
					return currencyWidget;
				}
			}

			return null;
		}


		public CurrencyWidget GetCurrencyWidget(ERewardType currencyType)
		{
			foreach (CurrencyWidget currencyWidget in currencyWidgets)
			{
				// A slot without a Currency set is skipped.
				if (currencyWidget.Currency != null && currencyWidget.Currency.RewardType == currencyType)
				{
					return currencyWidget;
				}
			}

			return null;
		}


		private void OnCurrencyClicked(CurrencyWidget currencyWidget)
		{
			// A slot that was never given a currency does not invoke the callback.
			if (currencyWidget.Currency != null)
			{
				currencyClickCallback.TryInvoke(currencyWidget.Currency);
			}
		}


		public void SetCurrencies(CurrencyDefinition[] currencies)
		{
			// Only the overlapping count is assigned. For example, three currencies and two slots
			// fill both slots and drop the third currency; slots beyond the array keep their
			// previous currency.
			int count = Mathf.Min(currencies.Length, currencyWidgets.Count);

			for (int index = 0; index < count; index++)
			{
				currencyWidgets[index].SetCurrency(currencies[index]);
			}
		}
	}
}
