using System;
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Common;
using Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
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
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.StandIn;
using UnityUtilities.Communication;
using UnityUtilities.Communication.Signals.impl;
using Xunit;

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
        public readonly SpellDefinition Heal;
        public readonly SpellDefinition Shield;
        public readonly SpellDefinition Poison;
        public readonly CharacterDefinition Hero;
        public readonly BotDefinition Bot;
        public readonly BotGameModeDefinition GameMode;
        public readonly GameState LocalPlayer;
        public MatchContextComponent Context { get; private set; }

        private readonly SpellTreeDefinition tree;
        private readonly System.IO.StringWriter log = new System.IO.StringWriter();
        private readonly System.IO.TextWriter console = Console.Error;

        public MatchScene()
        {
            Reset();
            Console.SetError(log);

            Fire = Serialized.Set(ScriptableObject.CreateInstance<ManaDefinition>(), "id", 1);
            Fire.Name = "Fire";

            var category = Serialized.Set(ScriptableObject.CreateInstance<SpellCategoryDefinition>(), "id", 1);
            Serialized.Set(category, "cardWaves", new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 1 });
            Serialized.Set(category, "cardWavePickRandomness", 1);
            Bolt = NewSpell(10, "Bolt", category, Fire, Effect(ESpellEffectTriggers.OnCast,
                ScriptableObject.CreateInstance<DamageSpellEffectDefinition>(),
                ScriptableObject.CreateInstance<OpponentTargetSelectorDefinition>()));
            Heal = NewSpell(11, "Heal", category, Fire, Effect(ESpellEffectTriggers.OnCast,
                ScriptableObject.CreateInstance<HealSpellEffectDefinition>(),
                ScriptableObject.CreateInstance<CasterTargetSelectorDefinition>()));
            // A weak shield (base power 1), so that a hit gets through smaller.
            Shield = NewSpell(12, "Shield", category, Fire, Effect(ESpellEffectTriggers.OnCast,
                Serialized.Set(ScriptableObject.CreateInstance<ActiveShieldSpellEffectDefinition>(), "duration", EActiveSpellEffectDurations.Active),
                ScriptableObject.CreateInstance<CasterTargetSelectorDefinition>()));
            Serialized.Set(Shield, "basePower", 1);
            var damageOverTime = Serialized.Set(ScriptableObject.CreateInstance<DotTokenEffectDefinition>(), "damageTickCount", 2);
            Serialized.Set(damageOverTime, "damagePerTick", 3);
            var poisonToken = Serialized.Set(ScriptableObject.CreateInstance<TokenDefinition>(), "manaType", Fire);
            Serialized.Set(poisonToken, "effectDefinition", damageOverTime);
            Poison = NewSpell(13, "Poison", category, Fire, Effect(ESpellEffectTriggers.OnCast,
                Serialized.Set(ScriptableObject.CreateInstance<SpawnTokenSpellEffectDefinition>(), "tokenToSpawn", poisonToken),
                ScriptableObject.CreateInstance<OpponentTargetSelectorDefinition>()));

            var rules = Serialized.Set(ScriptableObject.CreateInstance<SpellTreeRulesDefinition>(), "deckRules",
                new List<SpellCategoryRule> { new SpellCategoryRule { category = category, Count = 1 } });
            tree = Serialized.Set(ScriptableObject.CreateInstance<SpellTreeDefinition>(), "id", 1);
            Serialized.Set(tree, "deckRules", rules);
            Serialized.Set(tree, "manaDropCycle", new[] { Fire });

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
            database.SpellDatabase = Serialized.Set(new SpellDatabase(), "spells", new[] { Bolt, Heal, Shield, Poison });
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
            LocalPlayer = new GameState { Profile = profile, IsInOfflineMode = true };

            // A wave every other turn, so that the grids fill up.
            var grid = Serialized.Set(ScriptableObject.CreateInstance<MatchGridDefinition>(), "waveTurnInterval", 2);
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
            var statusEffects = new SpellDurationDefinitions.StatusEffectDurationLookUp();
            statusEffects[EActiveSpellEffectDurations.Active] = 100;
            Serialized.Set(durations, "statusEffectDurations", statusEffects);
            Serialized.Set(durations, "executionSpeeds", new SpellDurationDefinitions.ExecutionSpeedLookUp());
            var tokenLifeTimes = new SpellDurationDefinitions.TokenLifeTimeLookUp();
            tokenLifeTimes[ETokenLifeTimes.Normal] = 20;
            Serialized.Set(durations, "tokenLifeTimes", tokenLifeTimes);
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
        /// the match when it wakes. The local player's deck holds the given spell (the bolt if none).
        /// </summary>
        public MatchScene Load(SpellDefinition spell = null)
        {
            Serialized.Set(tree, "spells", new List<SpellTreeSpell> { new SpellTreeSpell { id = 1, spell = spell ?? Bolt, defaultSlotIndex = 0 } });
            var character = new Character("hero", Hero);
            character.SpellTree.Owner = character;
            LocalPlayer.Profile.Characters = new List<Character> { character };
            LocalPlayer.Profile.ActiveCharacter = character;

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

        /// <summary>
        /// Loads the scene with the given spell in the deck, starts the match (as the match loading
        /// does once loaded) and pauses the bot, whose moves the test then makes.
        /// </summary>
        public MatchScene Start(SpellDefinition spell = null)
        {
            Load(spell);
            GlobalContext.GetSignal<StartMatchSignal>().Dispatch();
            GlobalContext.GetSignal<PauseBotsSignal>().Dispatch(true);
            Frames(5);
            return this;
        }

        public SuperSpellPlayer Me => GlobalContext.GetModel<IPlayerModel>().GetPlayers().First(p => p.IsLocalPlayer);

        public SuperSpellPlayer Opponent => GlobalContext.GetModel<IPlayerModel>().GetPlayers().First(p => !p.IsLocalPlayer);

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

        /// <summary>
        /// Finds an entry of the spell on the player's grid and a matching neighbour, leaving out
        /// the entries given; null if there is none.
        /// </summary>
        public static IGridEntry[] FindChain(SuperSpellPlayer player, SpellDefinition spell, params IGridEntry[] taken)
        {
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);
            var gridService = GlobalContext.GetService<GridService>();
            foreach (var first in grid.GetEntries().Where(e => !taken.Contains(e)
                && (e.Attachment as SpellEntryAttachment)?.Spell.SpellDefinition == spell))
            {
                var second = grid.GetEntries().FirstOrDefault(e => e != first && !taken.Contains(e) && gridService.IsSpellMatch(first, e));
                if (second != null)
                {
                    return new IGridEntry[] { first, second };
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the chain's entries and locks the chain in, as the grid input registers the
        /// local player's actions and as the bot schedules its own.
        /// </summary>
        public static void Cast(SuperSpellPlayer player, IGridEntry[] chain)
        {
            var turn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
            var send = player.IsLocalPlayer
                ? (Action<IAction>)GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch
                : GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch;
            foreach (var entry in chain)
            {
                send(new SelectEntryAction(player, turn, entry.Id));
            }
            send(new LockInSelectionAction(player, turn));
        }

        /// <summary>Runs frames until the condition holds, at most the given number; says whether it held.</summary>
        public bool FramesUntil(Func<bool> condition, int max = 100)
        {
            for (var i = 0; i < max && !condition(); i++)
            {
                Host.Step(0.1f);
            }
            return condition();
        }

        /// <summary>Runs frames of the engine stand-in, which send UnityUpdateSignal.</summary>
        public void Frames(int count, float deltaTime = 0.1f)
        {
            for (var i = 0; i < count; i++)
            {
                Host.Step(deltaTime);
            }
        }

        /// <summary>Asserts that the engine logged no exception (the engine logs them and goes on).</summary>
        public void AssertNoException()
        {
            Assert.DoesNotContain("Exception: ", log.ToString());
        }

        public void Dispose()
        {
            Console.SetError(console);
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
