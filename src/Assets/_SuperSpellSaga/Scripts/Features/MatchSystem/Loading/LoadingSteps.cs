/*
 * Loads and instantiates what a match needs, one loading step at a time: the arena and both
 * characters, the grid, the match UI, any single prefab, and the pooled visuals of the chosen
 * spells. Each step exposes its work as an IEnumerator coroutine from Execute. Each waits on
 * Resources.LoadAsync, then often waits one more frame before using the asset. Results go into
 * shared state reached through GlobalContext, such as the arena service's projector, the grid
 * model, the spell effect service and PrefabPool, rather than being returned.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading
{
    /// <summary>
    /// Serializable so it can be edited where a list of them is stored; it pairs a prefab with how
    /// many instances to create up front.
    /// </summary>
    [System.Serializable]
    public struct PreloadEntry
    {
        public GameObject Prefab;
        public int PreloadAmount;

        public static PreloadEntry Create(GameObject prefab, int preloadAmount)
	    {
		    return new PreloadEntry
	        {
		        Prefab = prefab,
                PreloadAmount = preloadAmount,
	        };
	    }
    }
}

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps
{
    public class ArenaLoadingStep : ILoadingStep
    {
	    private readonly string arenaAssetPath;
	    private readonly SuperSpellPlayer player;
	    private readonly SuperSpellPlayer opponent;

		public ArenaLoadingStep(string arenaAssetPath, SuperSpellPlayer player, SuperSpellPlayer opponent)
	    {
		    this.arenaAssetPath = arenaAssetPath;
		    this.player = player;
		    this.opponent = opponent;
	    }

	    public IEnumerator Execute()
	    {
		    // Load arena
		    var loadRequest = Resources.LoadAsync<ArenaDefinition>(arenaAssetPath);
		    yield return loadRequest;
		    // The extra null yield waits one more frame after the load completes before the asset
		    // is cast and used.
		    yield return null;
		    var arenaDefinition = (ArenaDefinition)loadRequest.asset;
		    // Listeners get the definition before the projector builds the arena prefab below.
		    GlobalContext.GetSignal<ArenaCreatedSignal>().Dispatch(arenaDefinition);
		    
		    var arenaProjector = GlobalContext.GetService<MatchArenaService>().ArenaProjector;
		    arenaProjector.SetArena(arenaDefinition.Prefab);
		    yield return null;

		    var playerLoadRequest = Resources.LoadAsync<MatchCharacter>(player.TheCharacterDefinition.MatchPrefabPath);
		    yield return playerLoadRequest;
		    var playerPrefab = (MatchCharacter)playerLoadRequest.asset;

		    MatchCharacter opponentPrefab = null;
		    // Character prefab paths are compared ignoring case, so "Mage" and "mage" count as one
		    // character and the second load is skipped.
		    bool isSameCharacter = string.Equals(player.TheCharacterDefinition.MatchPrefabPath,
			    opponent.TheCharacterDefinition.MatchPrefabPath, StringComparison.OrdinalIgnoreCase);
		    
		    if (isSameCharacter)
		    {
			    // Both projectors then receive the same prefab reference.
			    opponentPrefab = playerPrefab;
		    }
		    else
		    {
			    var opponentLoadRequest =
				    Resources.LoadAsync<MatchCharacter>(opponent.TheCharacterDefinition.MatchPrefabPath);
			    yield return opponentLoadRequest;
			    yield return null;
			    opponentPrefab = (MatchCharacter) opponentLoadRequest.asset;
		    }
		    
		    yield return null;
		    
		    // true selects the local player's side and false the opponent's; both get the arena's
		    // defeat effect.
		    var playerProjector = arenaProjector.GetCharacterProjector(true);
		    playerProjector.Setup(player, playerPrefab, arenaDefinition.DefeatEffect);
		    
		    var opponentProjector = arenaProjector.GetCharacterProjector(false);
		    opponentProjector.Setup(opponent, opponentPrefab, arenaDefinition.DefeatEffect);
	    }
    }

    public class GridLoadingStep : ILoadingStep
    {
        const string prefabPath = "Prefabs/Match/MatchGrids";

        public GridLoadingStep()
        {

        }

        public IEnumerator Execute()
        {
            var request = Resources.LoadAsync(prefabPath);
            yield return request;
            yield return null;

            // The grid prefab must carry a MatchGridProjector, which is stored on the grid model
            // for later grid code to use.
            var instance = (GameObject) Object.Instantiate(request.asset);
            var gridProjector = instance.GetComponent<MatchGridProjector>();

            var gridModel = GlobalContext.GetModel<IGridModel>();
            gridModel.GridProjector = gridProjector;
        }
    }

    public class MatchUILoadingStep : ILoadingStep
    {
        private const string prefabPath = "Prefabs/Match/GameUI";

        public MatchUILoadingStep()
        {

        }

        public IEnumerator Execute()
        {
            var request = Resources.LoadAsync(prefabPath);
            yield return request;
            yield return null;

            var instance = Object.Instantiate((GameObject)request.asset);

            // One frame passes after instantiation before the canvases are collected.
            yield return null;

            // Passing true also collects canvases on inactive children, so hidden panels get the
            // camera as well.
            var canvases = instance.GetComponentsInChildren<Canvas>(true);
            var camera = Camera.main;
            for (int canvasIndex = 0; canvasIndex < canvases.Length; canvasIndex++)
            {
	            canvases[canvasIndex].worldCamera = camera;
            }
        }
    }

    public class PrefabLoadingStep : ILoadingStep
    {
	    private readonly string prefabPath;

	    public PrefabLoadingStep(string prefabPath)
	    {
		    this.prefabPath = prefabPath;
	    }

	    public IEnumerator Execute()
	    {
		    var request = Resources.LoadAsync(prefabPath);
		    yield return request;
		    yield return null;
		    var prefab = (GameObject)request.asset;
		    // The instance is not kept; whatever it needs to do must happen from its own
		    // components.
		    Object.Instantiate(prefab);
	    }
    }
}

public class SpellsLoadingStep : ILoadingStep
{
    private readonly List<SpellDefinition> spellList;

    public SpellsLoadingStep(List<SpellDefinition> spellList)
    {
        this.spellList = spellList;
    }

    public IEnumerator Execute()
    {
        // spellToSequence makes each distinct spell load and register its sequence once;
        // prefabsToLoad sums wanted instance counts per prefab across all spells.
        var spellToSequence = new Dictionary<SpellDefinition, SpellSequenceDefinition>(spellList.Count);
        var prefabsToLoad = new Dictionary<GameObject, int>();
        var spellEffectService = GlobalContext.GetService<SpellEffectService>();

        for (var index = 0; index < spellList.Count; index++)
        {
            var spellDefinition = spellList[index];
            // A spell listed twice reuses the cached sequence, but its visuals below are counted
            // again for that occurrence.
            if (!spellToSequence.TryGetValue(spellDefinition, out var sequence))
            {
                var sequenceRequest = Resources.LoadAsync<SpellSequenceDefinition>(spellDefinition.SequenceAssetPath);
                yield return sequenceRequest;
                sequence = (SpellSequenceDefinition)sequenceRequest.asset;
                spellEffectService.RegisterSequence(spellDefinition, sequence);
                spellToSequence[spellDefinition] = sequence;
            }

            if (sequence.CastVisuals != null)
            {
                // Cast visuals add one instance per occurrence but never exceed two; three spells
                // sharing one cast visual give 1, then 2, then still 2.
                AddPrefab(prefabsToLoad, sequence.CastVisuals.gameObject, 1, 2);
            }

            if (sequence.NonLocalCastVisuals != null)
            {
                AddPrefab(prefabsToLoad, sequence.NonLocalCastVisuals.gameObject, 1, 2);
            }

            foreach (var sequenceDefinition in sequence.Preloads)
            {
                // Preload entries are summed without a practical cap; two spells preloading the
                // same prefab 4 and 3 times give 7.
                AddPrefab(prefabsToLoad, sequenceDefinition.Prefab, sequenceDefinition.PreloadAmount, Int32.MaxValue);
            }

            // Yields a frame at indices 0, 5, 10 and so on, spreading the work over frames.
            if (index % 5 == 0)
            {
                yield return null;
            }
        }

        var count = 0;
        foreach (var preload in prefabsToLoad)
        {
            // Each prefab's pool is created with its summed count, passed as both int arguments; a
            // frame is yielded after every fifth pool.
            PrefabPool.InitializePool(preload.Key, preload.Value, preload.Value); 
            if (++count % 5 == 0)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Adds amount to the prefab's running count and clamps to amountCap; a missing key starts from
    /// 0 because TryGetValue leaves the out value at default.
    /// </summary>
    private void AddPrefab(Dictionary<GameObject, int> list, GameObject prefab, int amount, int amountCap = Int32.MaxValue)
    {
        int currentAmount = 0;
        list.TryGetValue(prefab, out currentAmount);
        list[prefab] = Mathf.Min(currentAmount + amount, amountCap);
    }
}
