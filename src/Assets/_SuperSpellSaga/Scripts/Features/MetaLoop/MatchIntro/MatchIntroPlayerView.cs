/*
 * Fills one side of the match intro screen from a player profile: the name as fixed text, the
 * level through a localized label with CharacterLevel as its argument, and the no-guild label. The
 * ranking stars come from the match category that the profile's Elo falls into. Each call places a
 * new instance of the character's UI spine prefab in the hero anchor.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro
{
	public class MatchIntroPlayerView : MonoBehaviour
	{
		#region Editor Parameters

		[SerializeField]
		private LocalizedTextComponent nameTxt;

		[SerializeField]
		private LocalizedTextComponent levelTxt;
		
		[SerializeField]
		private LocalizedTextComponent guildTxt;

		[SerializeField]
		private RankingStarsWidget starsWidget;

		[SerializeField]
		private HeroAnchor heroAnchor;

		#endregion

		public void SetPlayer(IPlayerProfile player)
		{
			var gameDb = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
			nameTxt.SetText(new FixedLocalizedText(player.PlayerName));
			levelTxt.SetText(new LocalizedText("label_heroLevel_matchIntro", player.CharacterLevel));
			guildTxt.SetText(new LocalizedText("label_noGuild_matchIntro"));

			var categoryInfo = gameDb.MatchCategoryDatabase.GetMatchCategory(player.Elo);
			// The category's Ranking is cast to an int star count for the widget.
			int ratingStars = (int)categoryInfo.Ranking;
			starsWidget.SetRankingValue(ratingStars);

			UISpineCharacter spineCharacter = Instantiate(gameDb.CharacterDatabase.GetCharacter(player.CharacterDefinitionId).UiSpinePrefab);
			this.heroAnchor.SetHero(spineCharacter, -1f);
		}
	}
}
