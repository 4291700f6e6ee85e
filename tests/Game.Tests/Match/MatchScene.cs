using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common;
using Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Models;
using Assets._SuperSpellSaga.Scripts.Features.Observable;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Database;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.StandIn;
using UnityUtilities.Communication;
using UnityUtilities.Communication.Signals.impl;

namespace Game.Tests.Match
{
    /// <summary>
    /// The game scene of a bot match, built as the engine loads it: the definitions a match needs
    /// (made in code with their serialized fields set), the core context, and a GameObject with
    /// MatchContextComponent, whose Awake installs the match configs and sends SetupMatchSignal.
    /// </summary>
    internal sealed class MatchScene : IDisposable
    {
        public readonly ManaDefinition Fire;
        public readonly SpellDefinition Bolt;
        public readonly CharacterDefinition Hero;
        public readonly BotDefinition Bot;
        public readonly BotGameModeDefinition GameMode;
        public readonly GameState LocalPlayer;
        public MatchContextComponent Context { get; private set; }

        public MatchScene()
        {
            Reset();

            Fire = Serialized.Set(ScriptableObject.CreateInstance<ManaDefinition>(), "id", 1);
            Fire.Name = "Fire";

            var category = Serialized.Set(ScriptableObject.CreateInstance<SpellCategoryDefinition>(), "id", 1);
            Serialized.Set(category, "cardWaves", new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 1 });
            Serialized.Set(category, "cardWavePickRandomness", 1);
            Bolt = NewSpell(10, "Bolt", category, Fire, Effect(ESpellEffectTriggers.OnCast,
                ScriptableObject.CreateInstance<DamageSpellEffectDefinition>(),
                ScriptableObject.CreateInstance<OpponentTargetSelectorDefinition>()));

            var rules = Serialized.Set(ScriptableObject.CreateInstance<SpellTreeRulesDefinition>(), "deckRules",
                new List<SpellCategoryRule> { new SpellCategoryRule { category = category, Count = 1 } });
            var tree = Serialized.Set(ScriptableObject.CreateInstance<SpellTreeDefinition>(), "id", 1);
            Serialized.Set(tree, "deckRules", rules);
            Serialized.Set(tree, "manaDropCycle", new[] { Fire });
            Serialized.Set(tree, "spells", new List<SpellTreeSpell> { new SpellTreeSpell { id = 1, spell = Bolt, defaultSlotIndex = 0 } });

            Hero = Serialized.Set(ScriptableObject.CreateInstance<CharacterDefinition>(), "id", 1);
            Serialized.Set(Hero, "spellTree", tree);
            Serialized.Set(Hero, "healthPoints", 100);

            Bot = Serialized.Set(ScriptableObject.CreateInstance<BotDefinition>(), "id", 2);
            Bot.BotCharacter = Hero;
            Bot.Elo = 0;
            Bot.Deck = new[] { Bolt };
            Bot.Reactions = new BotReactionDefinition[0];
            Bot.Handicap = ScriptableObject.CreateInstance<BotHandicapDefinition>();
            Bot.Handicap.StartWaitTicks = 0;

            var database = ScriptableObject.CreateInstance<GameDatabase>();
            Serialized.Set(database, "spellCategories", new[] { category });
            database.CharacterDatabase = new CharacterDatabase();
            database.CharacterDatabase.SetCharacterDefinitions(new List<CharacterDefinition> { Hero });
            database.SpellDatabase = Serialized.Set(new SpellDatabase(), "spells", new[] { Bolt });
            Serialized.Set(database.SpellDatabase, "manaDefinitions", new List<ManaDefinition> { Fire });
            database.SpellTreeDatabase = Serialized.Set(new SpellTreeDatabase(), "spellTrees", new[] { tree });
            database.BotDatabase = ScriptableObject.CreateInstance<BotDatabase>();
            database.BotDatabase.ArenaBots = new List<BotDefinition> { Bot };
            database.BotDatabase.ArenaBotFallbackNames = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredString> { "Bot" };
            var matchCategory = Serialized.Set(ScriptableObject.CreateInstance<MatchCategoryDefinition>(), "botPowerLevel", 1f);
            database.MatchCategoryDatabase = Serialized.Set(new MatchCategoryDatabase(), "matchCategoryDefinitions", new[] { matchCategory });

            var profile = new PlayerProfileVO(new PlayerId("local"))
            {
                PlayerName = "Local",
                AreaDefinitionId = new Observable<int> { Value = 1 },
                StageDefinitionId = new Observable<int> { Value = 1 }
            };
            var character = new Character("hero", Hero);
            character.SpellTree.Owner = character;
            profile.Characters = new List<Character> { character };
            profile.ActiveCharacter = character;
            LocalPlayer = new GameState { Profile = profile, IsInOfflineMode = true };

            var grid = ScriptableObject.CreateInstance<MatchGridDefinition>();
            GameMode = Serialized.Set(ScriptableObject.CreateInstance<BotGameModeDefinition>(), "id", 1);
            Serialized.Set(GameMode, "gameModeName", "Bot");
            Serialized.Set(GameMode, "gridConfiguration", grid);
            Serialized.Set(GameMode, "levelingConfig", Serialized.Set(ScriptableObject.CreateInstance<MatchLevelingDefinition>(),
                "requiredLevelUpXp", new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 10, 20 }));
            Serialized.Set(GameMode, "defaultArenaProvider", Serialized.Set(ScriptableObject.CreateInstance<FixedArenaProvider>(), "assetPath", "Arena"));

            var durations = ScriptableObject.CreateInstance<SpellDurationDefinitions>();
            var castSpeeds = new SpellDurationDefinitions.CastSpeedLookUp();
            castSpeeds[ECastSpeeds.Instant] = 1;
            castSpeeds[ECastSpeeds.Normal] = 5;
            Serialized.Set(durations, "castSpeeds", castSpeeds);
            Serialized.Set(durations, "statusEffectDurations", new SpellDurationDefinitions.StatusEffectDurationLookUp());
            Serialized.Set(durations, "executionSpeeds", new SpellDurationDefinitions.ExecutionSpeedLookUp());
            Serialized.Set(durations, "tokenLifeTimes", new SpellDurationDefinitions.TokenLifeTimeLookUp());
            SpellSystemConfig = Serialized.Set(ScriptableObject.CreateInstance<SpellSystemConfig>(), "durationDefinition", durations);

            CoreContext = ScriptableObject.CreateInstance<MatchCoreContext>();
            CoreContext.LocalPlayer = LocalPlayer;
            Serialized.Set(CoreContext, "contextName", "Core");
            Serialized.Set(CoreContext, "configs", new AConfigDefinition[]
            {
                Serialized.Set(ScriptableObject.CreateInstance<DatabaseConfigDefinition>(), "database", database)
            });
        }

        public SpellSystemConfig SpellSystemConfig { get; }

        public MatchCoreContext CoreContext { get; }

        /// <summary>
        /// Loads the game scene: the arena config's object, then the context object, which installs
        /// the match when it wakes.
        /// </summary>
        public MatchScene Load()
        {
            var arena = new GameObject("Arena").AddComponent<MatchArenaConfig>();

            var contextObject = new GameObject("MatchContext");
            contextObject.SetActive(false);
            Context = contextObject.AddComponent<MatchContextComponent>();
            Serialized.Set(Context, "contextName", "Match");
            Serialized.Set(Context, "coreContext", CoreContext);
            Serialized.Set(Context, "spellSystemConfig", SpellSystemConfig);
            Serialized.Set(Context, "fallbackGameMode", GameMode);
            Serialized.Set(Context, "arenaConfig", arena);
            contextObject.SetActive(true);

            // What the match loading's grid step does: the grids' view comes in and the grid model
            // gets its projector. Its grid visualizers stay inactive: nothing is drawn.
            var projector = new GameObject("MatchGrids").AddComponent<MatchGridProjector>();
            Serialized.Set(projector, "playerGrid", GridView(projector, "PlayerGrid"));
            Serialized.Set(projector, "opponentGrid", GridView(projector, "OpponentGrid"));
            GlobalContext.GetModel<IGridModel>().GridProjector = projector;

            // What the match loading's spell step does: each spell's effect sequence is loaded
            // and registered before the match starts.
            foreach (var sequence in Sequences)
            {
                GlobalContext.GetService<SpellEffectService>().RegisterSequence(sequence.Key, sequence.Value);
            }
            return this;
        }

        private static GridVisualizer GridView(MatchGridProjector projector, string name)
        {
            var view = new GameObject(name);
            view.SetActive(false);
            view.transform.SetParent(projector.transform, false);
            var visualizer = view.AddComponent<GridVisualizer>();
            Serialized.Set(visualizer, "entryAnchor", view.transform);
            return visualizer;
        }

        public static SpellDefinition NewSpell(int id, string name, SpellCategoryDefinition category, ManaDefinition mana, params SpellEffectEntry[] effects)
        {
            var spell = Serialized.Set(ScriptableObject.CreateInstance<SpellDefinition>(), "id", id);
            spell.name = name;
            Serialized.Set(spell, "category", category);
            Serialized.Set(spell, "manaType", mana);
            Serialized.Set(spell, "spellChargeCalculation", ScriptableObject.CreateInstance<SpellLengthSpellChargeCalculationDefinition>());
            Serialized.Set(spell, "description", Serialized.Set(new SpellDescriptionDefinition(), "name", name));
            Serialized.Set(spell, "basePower", 10);
            Serialized.Set(spell, "castSpeed", ECastSpeeds.Instant);
            Serialized.Set(spell, "spellPowerModifiers", new ASpellPowerModifierDefinition[0]);
            Serialized.Set(spell, "metaInformation", new List<EEffectMetaInformation>());
            var sequence = Serialized.Set(ScriptableObject.CreateInstance<SpellSequenceDefinition>(), "effectEntries", new List<SpellEffectEntry>(effects));
            Sequences[spell] = sequence;
            return spell;
        }

        public static readonly Dictionary<SpellDefinition, SpellSequenceDefinition> Sequences = new Dictionary<SpellDefinition, SpellSequenceDefinition>();

        public static SpellEffectEntry Effect(ESpellEffectTriggers trigger, ASpellEffectDefinition effect, ASpellTargetSelectorDefinition targets)
        {
            if (effect is DamageSpellEffectDefinition)
            {
                Serialized.Set(effect, "damageVisualizer", new PrefabVisualizer());
                Serialized.Set(effect, "hitAudio", new SpellAudioDefinition());
            }
            var entry = new SpellEffectEntry();
            Serialized.Set(entry, "trigger", trigger);
            Serialized.Set(entry, "effectDefinition", effect);
            Serialized.Set(entry, "targetSelector", targets);
            return entry;
        }

        /// <summary>Runs frames of the engine stand-in, which send UnityUpdateSignal.</summary>
        public void Frames(int count, float deltaTime = 0.1f)
        {
            for (var i = 0; i < count; i++)
            {
                Host.Step(deltaTime);
            }
        }

        public void Dispose()
        {
            Reset();
        }

        /// <summary>
        /// Uninstalls every context, drops every signal listener and clears the engine's scene, so
        /// each test starts from a fresh game.
        /// </summary>
        private static void Reset()
        {
            foreach (var name in new List<string>(GlobalContext.InstalledContexts))
            {
                GlobalContext.UninstallContext(name);
            }
            foreach (var type in new List<Type>(((Assets.GameToolBox.GameUtilities.Communication.Registries.impl.SignalRegistry)GlobalContext.Signals).GetBindings()))
            {
                var signal = GlobalContext.Signals.Get(type);
                signal.GetType().GetMethod("ClearListeners").Invoke(signal, null);
            }
            Host.Reset();
            Sequences.Clear();
        }
    }
}
