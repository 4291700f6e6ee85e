/*
 * Shows the soft and hard currency amounts in a currency bar. On registration it creates a profile
 * update notifier and then picks a source. If post-match rewards are pending, it shows the amounts
 * stored in PlayerProfileRuntimeState and leaves automatic updates off. Otherwise it shows the
 * live profile and turns automatic updates on. Each profile update refreshes the widget and also
 * writes the currencies back into PlayerProfileRuntimeState, so the pending-reward path later
 * reads the last values this controller showed live.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers
{
	public class CurrencyBarWidgetController : AWidgetController<CurrencyBarWidget>
	{
		public PlayerProfileUpdateNotifier UpdateNotifier { get; set; }


		protected override void RegisterAtWidget(CurrencyBarWidget widget)
		{
			base.RegisterAtWidget(widget);

			UpdateNotifier = new PlayerProfileUpdateNotifier();
			// The handler is subscribed before SetupContent runs, because SetupCurrentProgress
			// enables automatic updates in the same call.
			UpdateNotifier.UpdateEvent += OnPlayerProfileUpdated;

			SetupContent();
		}


		protected override void UnregisterFromWidget(CurrencyBarWidget widget)
		{
			base.UnregisterFromWidget(widget);

			// Releases the notifier created in RegisterAtWidget; the next registration creates a
			// fresh one.
			UpdateNotifier.Dispose();
		}


		private void SetupContent()
		{
			RewardsRuntimeState rewardsRuntimeState = GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<RewardsRuntimeState>();

			// Check if a post match reward got earned
			if (rewardsRuntimeState.ReceivedRewards.Count > 0)
			{
				// Show old values until player clicks
				SetupPreviousProgress();

				return;
			}

			// Show current data
			SetupCurrentProgress();
		}


		private void SetupCurrentProgress()
		{
			PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;

			// Calling the handler directly paints the current values and snapshots them into the
			// runtime state before live updates begin.
			OnPlayerProfileUpdated(profile);

			UpdateNotifier.EnableAutomaticUpdate(this);
		}


		private void SetupPreviousProgress()
		{
			PlayerProfileRuntimeState playerProfileRuntimeState = GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();

			Widget.SetAmount(ERewardType.SOFT_CURRENCY, playerProfileRuntimeState.SoftCurrency);
			Widget.SetAmount(ERewardType.HARD_CURRENCY, playerProfileRuntimeState.HardCurrency);
		}


		private void OnPlayerProfileUpdated(PlayerProfileVO profile)
		{
			// The profile amounts are cast to int because the widget's SetAmount takes int.
			Widget.SetAmount(ERewardType.SOFT_CURRENCY, (int) profile.SoftCurrency);
			Widget.SetAmount(ERewardType.HARD_CURRENCY, (int) profile.HardCurrency);

			// Store the latest received profile update
			PlayerProfileRuntimeState playerProfileRuntimeState = GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();
			playerProfileRuntimeState.ApplyCurrenciesFromProfile(profile);
		}
	}
}
