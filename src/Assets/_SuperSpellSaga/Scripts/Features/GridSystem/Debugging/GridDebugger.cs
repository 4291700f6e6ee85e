using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameUtilities.Communication;
using GameUtilities.Communication.Registries.impl;
using UtilityTester.CardDeckSystem.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Debugging
{
    public class GridDebugger : MonoBehaviour
    {
        [SerializeField] private ESpawnSources spawnSource;
        [SerializeField] private ManaDefinition manaType;

        public KeyCode    ClearGridKey = KeyCode.C;
        public KeyCode    DebugKey     = KeyCode.D;
        public KeyCode    SpawnWaveKey = KeyCode.S;
        public KeyCode    FillGridKey  = KeyCode.F;
        public KeyCode    LogGridStateKey = KeyCode.L;
        public KeyCode    DebugClearKey = KeyCode.M;
        public KeyCode    UpdateCandidatesKey = KeyCode.U;
        public KeyCode    DeleteRandomCandidateKey = KeyCode.O;

        [SerializeField] private EDestructionSources destructionSource = EDestructionSources.Effect;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.F4))
            {
                ClearConsole();
            }
            if (Input.GetKeyDown(ClearGridKey))
            {
                ClearGrid();
            }
            if (Input.GetKeyDown(SpawnWaveKey))
            {
                SpawnWave();
            }
            if (Input.GetKeyDown(FillGridKey))
            {
                FillGrid();
            }
            if (Input.GetKeyDown(LogGridStateKey))
            {
                LogGridStates();
            }
            if (Input.GetKeyDown(DebugKey))
            {
                DebugSpawning();
            }
            if (Input.GetKeyDown(DebugClearKey))
            {
                DebugClear();
            }
            if(Input.GetKeyDown(UpdateCandidatesKey))
            {
                UpdateCandidates();
            }
            if(Input.GetKeyDown(DeleteRandomCandidateKey))
            {
                DeleteRandomCandidate();
            }
        }

        private void DeleteRandomCandidate()
        {
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            int currentChainId   = (int) GlobalContext.GetModel<IMatchActionModel>().GetCurrentActionChainId(localPlayer);
            ISpellChain currentInput = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(localPlayer).GetPreviewSpellChain(currentChainId);
            IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(localPlayer);

            if(currentInput.ChainLength <= 0) return;
            HashSet<IGridEntry> candidates = new HashSet<IGridEntry>();
            GlobalContext.GetService<MatchInputService>().GetCandidates(currentInput, grid,  candidates);
            List<IGridEntry> candidateList = new List<IGridEntry>(candidates);
            if(candidateList.Count <= 0) 
            {
                Debug.LogWarning($"No candidates found!");
                return;
            }
            IGridEntry randomCandidate = candidateList[Random.Range(0, candidateList.Count)];
            GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(randomCandidate,
                        new GridEntryDestroyEventVO(EDestructionSources.Effect, localPlayer, manaType));
        }

        private void UpdateCandidates()
        {
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(localPlayer);

            if(GlobalContext.GetModel<IMatchPlayerInputModel>().IsInputRunning)
            {
                int currentChainId   = (int) GlobalContext.GetModel<IMatchActionModel>().GetCurrentActionChainId(localPlayer);
                ISpellChain currentInput = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(localPlayer).GetPreviewSpellChain(currentChainId);
                HashSet<IGridEntry> candidates = new HashSet<IGridEntry>();
                GlobalContext.GetService<MatchInputService>().GetCandidates(currentInput, grid,  candidates);
                List<IGridEntry> candidateList = new List<IGridEntry>(candidates);
                foreach (IGridEntry gridEntry in grid.GetEntries())
                {
                    ECandidateStates state = ECandidateStates.None;
                    if(!currentInput.ContainsEntry(gridEntry))
                    {
                        state = candidateList.Contains(gridEntry) ? ECandidateStates.Candidate : ECandidateStates.None;
                    }

                    gridEntry.Attachment.InteractionEventDispatcher.SetCandidateState(state);
                }
            }
            else
            {
                foreach (IGridEntry gridEntry in grid.GetEntries())
                {
                    gridEntry.Attachment.InteractionEventDispatcher.SetCandidateState(ECandidateStates.None);
                }
            }

        }

        private void DebugClear()
        {
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            ISpellChain  curInput = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(localPlayer).CurrentSpellChain;
            if(curInput.ChainLength > 0)
            {
                GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(curInput.First,
                        new GridEntryDestroyEventVO(EDestructionSources.Effect, localPlayer, manaType));
            }
        }

        public void DebugGridActions()
        {
            StartCoroutine(DebugIt());
        }

        private IEnumerator DebugIt()
        {
            ClearGrid();

            yield return new WaitForSeconds(1);

            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            int width = 4;

            for (int i = 0; i < width; i++)
            {
                IGridEntryAttachment manaEntryAttachment = new ManaEntryAttachment(manaType);
                GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(
                    new GridEntrySpawnVO(ESpawnSources.Effect, localPlayer, localPlayer,
                        manaEntryAttachment) { CoordinateX = i, EntryOverrideAllowed = true });
            }

            yield return new WaitForSeconds(2f);

            IGridEntryAttachment testAttachment = new ManaEntryAttachment(manaType);

            GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(
                new GridEntrySpawnVO(ESpawnSources.Wave, localPlayer, localPlayer,
                    testAttachment) { CoordinateX = 2, EntryOverrideAllowed = true });
            yield return new WaitForSeconds(.1f);
            ClearLowestRow();
        }

        private void DebugSpawning()
        {
            SuperSpellPlayer localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            IGridEntryAttachment testAttachment = new ManaEntryAttachment(manaType);

            GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(
                new GridEntrySpawnVO(ESpawnSources.Effect, localPlayer, localPlayer,
                    testAttachment) { EntryOverrideAllowed = true });
        }

        public void LogGridStates()
        {
            foreach (IGameGrid gameGrid in GlobalContext.GetModel<IGridModel>().Grids)
            {
                Debug.Log($"Grid of {(gameGrid.Owner.IsLocalPlayer ? "local" : "nonlocal")} player {gameGrid.Owner.PlayerProfile.PlayerName}");
                string log = string.Empty;
                foreach (IGridEntry gridEntry in gameGrid.GetEntries())
                {
                    log += string.Format($"[{gridEntry.Id}] at {gridEntry.Coordinates}: {gridEntry.Attachment}\n");
                }

                Debug.Log(log);
            }
        }

        private void FillGrid()
        {
            SuperSpellPlayer player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);

            List<ISpellCard> cards = new List<ISpellCard>();
            player.CardDeck.GetCards(cards);

            int missing = grid.Size - grid.GetEntryCount();
            for (int i = 0; i < missing; i++)
            {
                IGridEntryAttachment attachment =
                    new SpellEntryAttachment(cards[Random.Range(0, cards.Count)]);
                GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(new GridEntrySpawnVO(
                    spawnSource,
                    player,
                    GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer(),
                    attachment));
            }
        }

        public void ClearConsole()
        {
            #if UNITY_EDITOR
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(UnityEditor.Editor));
            var type = assembly.GetType("UnityEditor.LogEntries");
            var method = type.GetMethod("Clear");
            method.Invoke(new object(), null);
            #endif
        }

        public void SpawnWave()
        {
            SuperSpellPlayer player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            int cachedAmount = GlobalContext.GetModel<IGridWaveModel>().GetWaveCardCount(player.PlayerId);
            int amount = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.GridConfiguration.WaveCardCount;
            GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, amount);
            GlobalContext.GetSignal<SpawnNextWaveSignal>().Dispatch();
            GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, cachedAmount);
        }

        public void ClearGrid()
        {
            var players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();
            foreach (SuperSpellPlayer player in players)
            {
                GlobalContext.GetSignal<ClearGridSignal>().Dispatch(player, new GridEntryDestroyEventVO(destructionSource, GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer(), manaType));
            }
        }

        public void ClearLowestRow()
        {
            var player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            var model = (GridModel) GlobalContext.GetModel<IGridModel>();
            var grid = model.Grids[player];

            ISpellChain currentInput = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(player).CurrentSpellChain;

            GridEntryDestroyEventVO destroyData = new GridEntryDestroyEventVO(EDestructionSources.Clear, player, null);
            List<IGridEntry> targets = ListPool<IGridEntry>.Get();
            grid.GetRow(0, targets);
            foreach (IGridEntry target in targets)
            {
                if (target != null && !currentInput.ContainsEntry(target))
                {
                    GlobalContext.GetSignal<DestroyGridEntrySignal>().Dispatch(target, destroyData);
                }
            }
            ListPool<IGridEntry>.Pool(targets);
            GlobalContext.GetSignal<UpdateGridsSignal>().Dispatch();
        }
    }
}
