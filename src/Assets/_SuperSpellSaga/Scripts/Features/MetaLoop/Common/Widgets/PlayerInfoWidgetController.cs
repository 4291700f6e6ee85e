/*
 * Connects the player info widget to the game state. On registration it shows the current name,
 * routes clicks to open the player profile dialog, and listens for name updates. Unregistering
 * clears the callback and removes the listener, so a detached controller neither handles clicks
 * nor refreshes the name.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class PlayerInfoWidgetController : AWidgetController<PlayerInfoWidget>
	{
		protected override void RegisterAtWidget(PlayerInfoWidget widget)
		{
			base.RegisterAtWidget(widget);

			// The name is shown once here because the signal fires only on later changes.
			UpdatePlayerName();
			Widget.SetClickCallback(OnClick);

			GlobalContext.GetSignal<PlayerNameUpdatedSignal>().AddListener(UpdatePlayerName);
		}


		protected override void UnregisterFromWidget(PlayerInfoWidget widget)
		{
			base.UnregisterFromWidget(widget);

			Widget.SetClickCallback(null);

			GlobalContext.GetSignal<PlayerNameUpdatedSignal>().RemoveListener(UpdatePlayerName);
		}


		private void UpdatePlayerName()
		{
			Widget.SetPlayerName(GlobalContext.GetModel<IGameState>().PlayerName);
		}


		private void OnClick()
		{
			GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PlayerProfileDialog>();
		}
	}
}
