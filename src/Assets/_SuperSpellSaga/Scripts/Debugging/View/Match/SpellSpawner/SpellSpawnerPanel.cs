/*
 * Debug panel for feeding a running match. Choosing a mana type filters the spell and token lists
 * shown in the child panels, and their selections come back here through signals. A spell
 * selection either spawns a spell entry on the grid or queues a cast, depending on the Spawn/Cast
 * mode, while token and mana buttons always spawn. Every spawn goes out on SpawnGridEntrySignal
 * with the selected player as source, either that player or a random opponent as target, and the
 * slider's column. Awake wires the listeners and initial state, but the slider range is only set
 * in Start, where the grid width is read.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Debugging.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using GameUtilities.Communication.Registries.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;
using TMPro;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    public class SpellSpawnerPanel : MonoBehaviour
    {
        /// <summary>
        /// Only decides what a spell selection does; token and mana spawns ignore it.
        /// </summary>
        private enum EActionMode
        {
            Cast, Spawn
        }

        [SerializeField]
        private DebugSpellDatabase database;
        [SerializeField]
        private Button spawnButton;

        [SerializeField]
        private Button castButton;

        [SerializeField]
        private ESpawnSources spawnSource = ESpawnSources.Effect;

        [SerializeField]
        private Button spawnManaButton;

        [SerializeField]
        private GameObject panel;

        [SerializeField]
        private ManaCategorySelectionPanel manaPanel;
        
        [SerializeField]
        private SpellSpawnSelectionPanel spellPanel;

        [SerializeField]
        private PlayerSelectionPanel playerPanel;

        [SerializeField]
        private TokenSelectionPanel tokenPanel;

        [SerializeField]
        private Slider columnSlider;

        [SerializeField]
        private TextMeshProUGUI columnTxt;

        /// <summary>
        /// When true, spawns target the selected player; otherwise a random opponent of that player
        /// is drawn anew on each spawn.
        /// </summary>
        [SerializeField]
        private bool targetIsSpawner;

        /// <summary>
        /// Starts as the local player and is replaced by selections from playerPanel; it is used as
        /// the spawn source and as the caster.
        /// </summary>
        private SuperSpellPlayer selectedPlayer;

        private EActionMode actionMode;
        private ManaDefinition selectedManaType;

        /// <summary>
        /// Zero-based grid column for spawns; it stays 0 until the slider first changes.
        /// </summary>
        private int column;
        private int maxColumn;
        
        private void Awake()
        {
            // Setting the mode first colours both buttons to match before any click.
            SetActionMode(EActionMode.Spawn);
            castButton.onClick.AddListener(OnClickCast);
            spawnButton.onClick.AddListener(OnClickSpawn);
            spawnManaButton.onClick.AddListener(OnSpawnMana);

            selectedPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();

            panel.SetActive(false);
            
            manaPanel.ManaSelectedSignal.AddListener(OnManaSelected);
            spellPanel.SpellSelectedSignal.AddListener(OnSpellSelected);
            playerPanel.PlayerSelectedSignal.AddListener(OnPlayerSelected);

            manaPanel.SetCollection(database.ManaTypes);
            tokenPanel.TokenSelectedSignal.AddListener(OnTokenSelected);
            // Needs at least one mana type; the first one seeds the spell and token lists.
            UpdateManaType(database.ManaTypes[0]);

            ShowSpells();

            columnSlider.onValueChanged.AddListener(OnColumnSliderChanged);
            // Shows the initial column 0 before the slider has moved.
            columnTxt.text = column.ToString();
        }

        private void Start()
        {
            // The slider runs from 1 to the grid width, so its values are one-based columns.
            maxColumn = (int)GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.GridConfiguration.GridWidth;
            columnSlider.minValue = 1;
            columnSlider.maxValue = maxColumn;
        }

        private void OnColumnSliderChanged(float value)
        {
            // Converts to zero-based: with width 6, slider 1 gives column 0 and slider 6 gives
            // column 5; the label shows the zero-based value.
            column = Mathf.Clamp(Mathf.RoundToInt(value), 0, maxColumn) - 1;
            columnTxt.text = column.ToString();
        }

        private void OnSpawnMana()
        {
            // The target is chosen per click, so with targetIsSpawner false, repeated clicks may
            // hit different opponents.
            SuperSpellPlayer target = targetIsSpawner
                ? selectedPlayer
                : GlobalContext.GetService<PlayerService>()
                    .GetRandomOpponent(selectedPlayer);

            IGridEntryAttachment attachment = new ManaEntryAttachment(selectedManaType);

            // CoordinateX is set through the initializer; the constructor only takes the source,
            // the two players and the attachment.
            GlobalContext.GetSignal<Features.GridSystem.Signals.SpawnGridEntrySignal>().Dispatch(new GridEntrySpawnVO(spawnSource, selectedPlayer, target, attachment)
            {
                CoordinateX = column
            });
        }

        private void OnClickSpawn()
        {
            SetActionMode(EActionMode.Spawn);
        }

        private void OnClickCast()
        {
            SetActionMode(EActionMode.Cast);
        }

        private void SetActionMode(EActionMode mode)
        {
            actionMode = mode;
            // Green marks the active mode and red the inactive one.
            spawnButton.targetGraphic.color = mode == EActionMode.Spawn ? Color.green : Color.red;
            castButton.targetGraphic.color = mode == EActionMode.Cast ? Color.green : Color.red;
        }

        private void UpdateManaType(ManaDefinition manaType)
        {
            selectedManaType = manaType;
            
            // Keeps the spells whose ManaType == the chosen type; tokens are filtered the same way
            // below.
            var filtered = new List<SpellDefinition>();

            foreach (var spell in database.Spells)
            {
                if (spell.ManaType == manaType)
                {
                    filtered.Add(spell);
                }
            }
            
            spellPanel.SetCollection(filtered);

            var tokenFiltered = new List<TokenDefinition>();

            foreach (var token in database.Tokens)
            {
                if (token.ManaType == manaType)
                {
                    tokenFiltered.Add(token);
                }
            }

            tokenPanel.SetCollection(tokenFiltered);
        }

        private void OnSpellSelected(SpellDefinition spell)
        {
            // Spawn mode puts the spell on the grid as a SpellEntryAttachment; Cast mode skips the
            // grid and queues the spell directly.
            if (actionMode == EActionMode.Spawn)
            {
                SuperSpellPlayer target = targetIsSpawner ? selectedPlayer : GlobalContext.GetService<PlayerService>().GetRandomOpponent(selectedPlayer);
                IGridEntryAttachment attachment = new Features.GridSystem.Scrolls.SpellEntryAttachment(new SimpleSpellCard(1, spell));
            
                GlobalContext.GetSignal<Features.GridSystem.Signals.SpawnGridEntrySignal>().Dispatch(new GridEntrySpawnVO(spawnSource, selectedPlayer, target, attachment)
                {
                    CoordinateX = column
                });

                return;
            }

            if (actionMode == EActionMode.Cast)
            {
                var caster = selectedPlayer;
                // Cast values: the caster's next free cast turn as the delay, ticks derived from
                // the spell's cast speed, the base power and a count of 1.
                var castDelay = GlobalContext.GetService<MatchCastService>().GetNextAvailableCastTurn(caster);
                var castTicks = GlobalContext.GetService<SpellDurationService>().GetCastTicks(spell.CastSpeed);
                var power = spell.BasePower;
                var castCount = (ObscuredInt)1;

                var cast = new SpellCastVO(new SimpleSpellCard(1, spell), caster, castDelay, castTicks, power, castCount);
                SpellSequenceDefinition sequence = GlobalContext.GetService<SpellEffectService>().GetSequence(spell);
                // The cast and the entity reference each other, so the entity is built from the
                // sequence's effect entries and linked back before the cast is queued.
                var spellEntity = new SpellEntity(cast, sequence.EffectEntries);
                cast.SpellEntity = spellEntity;

                GlobalContext.GetSignal<AddSpellToCastQeueSignal>().Dispatch(cast);
                return;
            }
        }

        /// <summary>
        /// ShowTokens and ShowSpells switch which list is visible; each call shows one list and
        /// hides the other.
        /// </summary>
        public void ShowTokens()
        {
            tokenPanel.gameObject.SetActive(true);
            spellPanel.gameObject.SetActive(false);
        }

        public void ShowSpells()
        {
            tokenPanel.gameObject.SetActive(false);
            spellPanel.gameObject.SetActive(true);
        }

        public void TogglePanel()
        {
            // Flips the visibility of the panel, which Awake hides at first.
            panel.SetActive(!panel.activeSelf);
        }

        private void OnManaSelected(ManaDefinition mana)
        {
            UpdateManaType(mana);
        }

        private void OnPlayerSelected(SuperSpellPlayer player)
        {
            // Later spawns and casts use this player as the source or the caster.
            selectedPlayer = player;
        }

        private void OnTokenSelected(TokenDefinition token)
        {
            SuperSpellPlayer target = targetIsSpawner
                ? selectedPlayer
                : GlobalContext.GetService<PlayerService>()
                    .GetRandomOpponent(selectedPlayer);
            
            // The token attachment gets the chosen target rather than the selected player.
            IGridEntryAttachment attachment = new Features.GridSystem.Scrolls.impl.TokenEntryAttachment(target, token, 3);

            GlobalContext.GetSignal<Features.GridSystem.Signals.SpawnGridEntrySignal>().Dispatch(new GridEntrySpawnVO(spawnSource, selectedPlayer, target, attachment)
            {
                CoordinateX = column
            });
        }
    }
}
