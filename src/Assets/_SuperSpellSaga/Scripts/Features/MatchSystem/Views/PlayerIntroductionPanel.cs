/*
 * Renders a player profile. It writes the player name, looks up the profile's character in the
 * game database, loads that character's match prefab by path and instantiates it as a child of the
 * character anchor.
 */
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.UI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Views
{
    public class PlayerIntroductionPanel : MonoBehaviour, IRenderer<IPlayerProfile>
    {
        [SerializeField] private TextMeshProUGUI playerNameTxt;
        [SerializeField] private Transform characterAnchor;

        public void SetData(IPlayerProfile profile)
        {
            playerNameTxt.text = profile.PlayerName;

            var gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            var character = gameDatabase.CharacterDatabase.GetCharacter(profile.CharacterDefinitionId);

            var assetLoadingService = GlobalContext.GetService<AssetLoadingService>();
            var characterPrefab = assetLoadingService.LoadAsset<MatchCharacter>(character.MatchPrefabPath);
            // Instantiate clones the loaded prefab with characterAnchor as its parent.
            var content = Instantiate(characterPrefab, characterAnchor);
            // Puts the spawned character on the UI sorting layer with the order value given here.
            content.SetSortingLayer("UI", 1000);
        }
    }
}
