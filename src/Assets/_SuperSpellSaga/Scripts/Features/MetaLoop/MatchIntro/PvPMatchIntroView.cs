/*
 * Match intro for player-versus-player games. Setup fills the local player's and the opponent's
 * views and shows the expected stage points when the game mode provides them. Audio hangs on the
 * base hooks: the intro start plays the intro clip and, after a TimerService delay, a middle clip
 * whose handle is kept. The outro start fades that middle clip out and plays the outro clip.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro
{
	public class PvPMatchIntroView : MatchIntroView
	{
		#region Editor Parameters

		[SerializeField]
		private MatchIntroPlayerView playerView;

		[SerializeField]
		private MatchIntroPlayerView opponentView;

		[SerializeField]
		private CanvasGroup stagePointsInfoHolder;

		[SerializeField]
		private LocalizedTextComponent expectedStagePointsTxt;

		[SerializeField]
		private AAudioProvider introAudioProvider;

		[SerializeField]
		private AAudioProvider outroAudioProvider;

		[SerializeField]
		private AAudioProvider middleAudioProvider;

		#endregion

		#region Fields

		/// <summary>
		/// Handle of the middle clip. The intro timer sets it, and the outro clears it once its
		/// fade has been requested.
		/// </summary>
		private AudioPlayerHandle middleHandle;

		#endregion

		protected override void Setup()
		{
			var gameMode = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode;
			var playerProfile = GlobalContext.GetService<PlayerService>().GetLocalPlayer().PlayerProfile;
			var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer().PlayerProfile;
			this.playerView.SetPlayer(playerProfile);
			this.opponentView.SetPlayer(opponent);

			if (gameMode.ProvidesStagePoints)
			{
				var gameDb = GlobalContext.GetModel<GameDatabaseModel>().Datbase;

				// The expected points are the MapProgressReward of the category for the local
				// player's Elo only.
				var categoryInfo = gameDb.MatchCategoryDatabase.GetMatchCategory(playerProfile.Elo);
				var stagePoints = categoryInfo.MapProgressReward;

				this.expectedStagePointsTxt.SetText(new LocalizedNumber(stagePoints));
				// Visibility is switched through the canvas group's alpha, so the holder stays
				// active in both cases.
				this.stagePointsInfoHolder.alpha = 1.0f;
			}
			else
			{
				this.stagePointsInfoHolder.alpha = 0.0f;
			}
		}

		#region Event Handlers

		protected override void OnOutroStart()
		{
			var audioService = GlobalContext.GetService<AudioPlayerService>();

			// The middle track's volume is swept toward 0.0, with 0.75 as the sweep argument, and
			// its handle is then dropped.
			audioService.SweepAudioVolume(this.middleHandle, 0.0f, 0.75f, true);
			this.middleHandle = null;

			if (this.outroAudioProvider == null)
			{
				return;
			}

			audioService.PlaySound(this.outroAudioProvider.GetAudioClip(), false);

			base.OnOutroStart();
		}

		protected override void OnIntroStart()
		{
			base.OnIntroStart();

			// Without an intro provider, neither the intro clip nor the delayed middle clip is
			// started.
			if (this.introAudioProvider == null)
			{
				return;
			}

			var audioService = GlobalContext.GetService<AudioPlayerService>();
			audioService.PlaySound(this.introAudioProvider.GetAudioClip(), false);
			var timerService = GlobalContext.GetService<TimerService>();
			timerService.AddTimer(() =>
			{
				// Unlike the intro and outro clips, this one is played with true as the second
				// argument. Its handle is kept so the outro can fade it.
				this.middleHandle = audioService.PlaySound(this.middleAudioProvider.GetAudioClip(), true);
			}, 1.0f, false, -1f, false);
		}

		#endregion
	}
}
