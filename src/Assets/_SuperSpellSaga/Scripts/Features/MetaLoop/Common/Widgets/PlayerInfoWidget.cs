/*
 * Shows the player's name and forwards a profile tap to a callback that its controller assigns.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

using TMPro;

using UnityEngine;

using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class PlayerInfoWidget : AWidget
	{
		[SerializeField]
		private TextMeshProUGUI playerNameTxt;

		private System.Action clickCallback;


		public void SetPlayerName(string playerName)
		{
			playerNameTxt.text = playerName;
		}


		public void SetClickCallback(System.Action callback)
		{
			clickCallback = callback;
		}


		public void UserActionPlayerProfile()
		{
			// If no callback has been set, the controller may clear it with null before this is
			// called.
			clickCallback.TryInvoke();
		}
	}
}
