/*
 * A Unity asset that holds the setup for one tutorial level: the bot opponent, arena provider,
 * level index, a fixed player deck, scripted player and bot waves, a random seed and a tutorial
 * step sequence. Designers set the values in the inspector, and the getters expose them read-only;
 * only the step sequence is worked out on access.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Extensions;

#pragma warning disable 649

[CreateAssetMenu(fileName = @"TutorialLevel_",
	menuName = @"SuperSpellSaga/Tutorial/TutorialLevel",
	order = 1)]
public class TutorialLevelDefinition : ScriptableObject
{

	[SerializeField] BotDefinition opponent;
	[SerializeField] ATutorialSequenceDefinition tutorialSequence;

	[SerializeField] AArenaProviderDefinition arenaProvider;

	/// <summary>
	/// ObscuredInt keeps the value encrypted in memory while still reading as an int.
	/// </summary>
	[SerializeField] ObscuredInt levelIndex = 1;
	[SerializeField] SpellDefinition[] predefinedPlayerDeck;
	[SerializeField] List<TutorialWaveVO> predefinedWaves;
	[SerializeField] List<TutorialWaveVO> predefinedBotWaves;
	[SerializeField] ObscuredInt randomSeed = -2;

	public ObscuredInt LevelIndex
	{
		get { return levelIndex; }
	}
	public BotDefinition Opponent
	{
		get { return opponent; }
	}

	public IArenaProvider GetArenaProvider()
	{
		return arenaProvider;
	}

	/// <summary>
	/// The serialized array itself is returned, so changes made by a caller alter the asset's data.
	/// </summary>
	public SpellDefinition[] PredefinedPlayerDeck
	{
		get { return predefinedPlayerDeck; }
	}

	public ObscuredInt RandomSeed
	{
		get { return randomSeed; }
	}

	public List<TutorialWaveVO> PredefinedWaves
	{
		get { return predefinedWaves; }
	}

	public IEnumerable<ITutorialStep> TutorialSequence
	{
		get
		{
			// With no sequence asset assigned, this yields an empty sequence rather than null, so
			// callers can enumerate it without a null check.
			return tutorialSequence != null? tutorialSequence.GetTutorialSteps(null) : IEnumerableExtensions.Empty<ITutorialStep>();
		}
	}

	public List<TutorialWaveVO> PredefinedBotWaves
	{
		get { return predefinedBotWaves; }
	}
}
