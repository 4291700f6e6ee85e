/*
 * Shows a player's name along with the active character's localized name, level and UI model. The
 * character is looked up in the game database by the profile's character id.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile
{
    public class PlayerInformationWidget : AWidget
    {
        [SerializeField]
        private TextMeshProUGUI      playerNameTxt;
        [SerializeField]
        private LocalizedTextComponent activeCharacterNameTxt;
        [SerializeField]
        private LocalizedTextComponent activeCharacterLevelTxt;
        [SerializeField]
        private HeroAnchor               heroAnchor;

        public void SetPlayer(IPlayerProfile player)
        {
            playerNameTxt.SetText(player.PlayerName);
            // The id is cast to int because the character database is looked up by integer key.
            int                  key = (int) player.CharacterDefinitionId;
            CharacterDefinition characterDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase.GetCharacter(key);
            activeCharacterNameTxt.SetKey(characterDefinition.Details.CharacterName);
            // Each call instantiates a fresh copy of the character's UI prefab and hands it to the
            // anchor.
            heroAnchor.SetHero(Instantiate(characterDefinition.UiPrefab));
            // Reuses the level component's own current key as the format and fills it with the
            // player's level.
            activeCharacterLevelTxt.SetText(new LocalizedText(activeCharacterLevelTxt.Key, player.CharacterLevel));
        }
    }
}
