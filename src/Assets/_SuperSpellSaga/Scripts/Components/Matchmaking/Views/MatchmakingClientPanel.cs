/*
 * Shows one matchmaking participant, human or bot, as a name label and a character model placed
 * under an anchor. Both public setters pass the character id and name to UpdateUi, which rebuilds
 * the display from scratch on every call.
 */
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Views
{
	public class MatchmakingClientPanel : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI playerNameTxt;
	
		[SerializeField]
		private Transform characterAnchor;
	
		public void SetPlayer(IPlayerProfile playerProfile) {
			UpdateUi(playerProfile.CharacterDefinitionId, playerProfile.PlayerName);
		}

		public void SetBot(BotMatchParticipant bot) {
			UpdateUi(bot.PlayerProfile.CharacterDefinitionId, bot.PlayerProfile.PlayerName);
		}

		/// <summary>
		/// DestroyChildren runs first, so calling again replaces the shown model instead of
		/// stacking a second one. The character's match prefab path comes from the character
		/// database, and the prefab is loaded through AssetLoadingService before it is
		/// instantiated.
		/// </summary>
		private void UpdateUi(ObscuredInt characterCharacterId, ObscuredString playerProfilePlayerName) {
			this.playerNameTxt.text = playerProfilePlayerName;

			this.characterAnchor.DestroyChildren();

			var database = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
			var characterDatabase = database.CharacterDatabase;
			
			var character = characterDatabase.GetCharacter(characterCharacterId);

			var loader = GlobalContext.GetService<AssetLoadingService>();
			var prefab = loader.LoadAsset<MatchCharacter>(character.MatchPrefabPath);
			
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// anchor.
			var instance = Object.Instantiate(prefab, this.characterAnchor, false);
			
			// Puts the model on the UI sorting layer with order 1000 so it draws within the UI.
			instance.SetSortingLayer("UI", 1000);
		}
	}
}
