/*
 * Shows one currency's icon and localized amount, and can count the amount up or down over time.
 * SetAmount jumps straight to a value. AnimateAmount adds a delta to a running target and lerps
 * the shown number toward it in a coroutine. Clicks are forwarded to a callback the bar assigns.
 */
using System.Collections;

using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using UnityEngine;
using UnityEngine.UI;

using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class CurrencyWidget : AWidget
	{
		[SerializeField]
		private LocalizedTextComponent amountTxt;
		[SerializeField]
		private Image currencyIcon;
		[SerializeField]
		private Transform currencyAnchor;

		public Transform CurrencyAnchor => currencyAnchor;
		public CurrencyDefinition Currency { get; private set; }

		private System.Action clickCallback;

		/// <summary>
		/// Number currently on screen; while a coroutine runs it holds the in-between value.
		/// </summary>
		private int currentShownAmount;
		/// <summary>
		/// End value of the animation. Deltas accumulate here across calls.
		/// </summary>
		private int targetAnimationAmount;


		public void SetCurrency(CurrencyDefinition currency)
		{
			Currency = currency;
			currencyIcon.sprite = currency.Icon;
		}


		public void SetAmount(int amount)
		{
			// Stops any running count animation so it cannot overwrite the new value.
			StopAllCoroutines();
			currentShownAmount      = amount;
			targetAnimationAmount   = amount;
			amountTxt.SetText(new LocalizedNumber(amount));
		}


		public void AnimateAmount(int amountDelta, float duration)
		{
			// A zero delta leaves nothing to animate.
			if (amountDelta == 0)
			{
				return;
			}

			StopAllCoroutines();
			// The delta is added to the previous target, not to the shown amount. For example,
			// from 100, +50 stopped at 125 followed by +20 restarts at 125 toward 170.
			targetAnimationAmount += amountDelta;

			StartCoroutine(AnimateAmountUpdate(duration));
		}


		public void SetClickCallback(System.Action callback)
		{
			clickCallback = callback;
		}


		public void UserActionClick()
		{
			clickCallback.TryInvoke();
		}


		private IEnumerator AnimateAmountUpdate(float duration)
		{
			int startAmount = currentShownAmount;
			float time = 0f;

			LocalizedNumber amountText = new LocalizedNumber(startAmount);

			while (time <= duration)
			{
				float progress = time / duration;
				// Example: start 100, target 150, duration 1 and time 0.5 give Lerp = 125.
				currentShownAmount = Mathf.RoundToInt(Mathf.Lerp(startAmount, targetAnimationAmount, progress));

				amountText.SetNumber(currentShownAmount);
				amountTxt.SetText(amountText);

				yield return null;
				time += Time.deltaTime;
			}

			// After the loop the exact target is written, so the rounding of the last frame is not
			// left on screen.
			currentShownAmount = targetAnimationAmount;

			amountText.SetNumber(targetAnimationAmount);
			amountTxt.SetText(amountText);
		}
	}
}
