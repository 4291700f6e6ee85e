/*
 * Runs the transition into a match: it instantiates the game mode's intro view and plays its
 * intro. Only when the intro animation finishes does it build and start the loader. The loading
 * steps cover the arena, the spells of both players' decks, the grid, the match UI and any steps
 * the game mode adds. When loading finishes the outro plays; when the outro finishes, the intro
 * view is destroyed and StartMatchSignal is dispatched.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro
{
	public class MatchLoadingController : MonoBehaviour
	{
		#region Editor Parameters

		[SerializeField]
		private Loader loader;

		[SerializeField]
		private ArenaProjector arenaProjector;

		#endregion

		#region Fields

		private MatchIntroView introView;

		#endregion

		#region Unity Callbacks

		private void Start()
		{
			IGameMode gameMode = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode;

			// Parented under this object with worldPositionStays false, so the view keeps its
			// prefab's local layout.
			this.introView = Instantiate(gameMode.GetIntroView(), this.transform, false);
			this.introView.SetCallbacks(OnIntroFinished, OnOutroFinished);
			this.introView.PlayIntro();
		}

		#endregion

		#region Private Logic

		private void OnIntroFinished()
		{
			StartLoading();
		}

		public void OnOutroFinished()
		{
			Destroy(this.introView.gameObject);
			StartMatch();
		}

		private void StartLoading()
		{
			this.SetupLoader();
			this.loader.Load();
		}

		private void OnMatchLoaded()
		{
			introView.PlayOutro();
		}

		private void StartMatch()
		{
			GlobalContext.GetSignal<StartMatchSignal>().Dispatch();
		}

		private void SetupLoader()
		{
			IGameMode gameMode = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode;

			SuperSpellPlayer localPlayer = GlobalContext.GetService<PlayerService>().GetLocalPlayer();
			SuperSpellPlayer opponentPlayer = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();

			string arenaAssetPath = gameMode.GetArenaProvider().GetArenaAssetPath();
			loader.AddLoadingStep(new ArenaLoadingStep(arenaAssetPath, localPlayer, opponentPlayer));

			// Capacity is the sum of both deck sizes. Each card adds its spell, so duplicates
			// within or across decks stay in the list.
			var spellDefinitions = new List<SpellDefinition>(localPlayer.CardDeck.Count + opponentPlayer.CardDeck.Count);
			foreach (var spellCard in localPlayer.CardDeck)
			{
				spellDefinitions.Add(spellCard.SpellDefinition);
			}

			foreach (var spellCard in opponentPlayer.CardDeck)
			{
				spellDefinitions.Add(spellCard.SpellDefinition);
			}

			loader.AddLoadingStep(new SpellsLoadingStep(spellDefinitions));
			loader.AddLoadingStep(new GridLoadingStep());
			loader.AddLoadingStep(new MatchUILoadingStep());

			// Mode-specific steps are added after the shared ones.
			gameMode.AddCustomLoadingSteps(loader);

			// Subscribed after all steps are added. StartLoading calls Load only after this method
			// returns.
			loader.OnLoadingFinished += OnMatchLoaded;
		}

		#endregion
	}
}
