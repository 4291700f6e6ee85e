/*
 * Drives a computer-controlled player as a Unity coroutine. After a handicapped start delay it
 * loops until the player is killed: it waits out pauses, ongoing casts and active effects, then
 * tries the bot definition's reactions in order. A valid reaction searches the bot's grid from
 * each matching spell entry for chains of same-mana neighbours, filters and ranks them, and
 * schedules one entry-selection action per chain element followed by a lock-in. Delays and
 * randomness come from GetHandicapInt, which scales handicap values by the health gap to an
 * opponent. Listeners on match signals trigger rate-limited emotes, and Setup (or Create) must run
 * before StartBot.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using _SuperSpellSaga.Scripts.Emotes;
using GameUtilities.Communication.Models.impl;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl
{
    /// <summary>
    /// One component is created per bot player. Several instances can share the same host
    /// GameObject, each with its own coroutine, cache and pool.
    /// </summary>
    public class BotBehaviourController : MonoBehaviour
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(BotBehaviourController));
        
        /// <summary>
        /// This host is created lazily on the first Create call and then reused. Every later bot
        /// adds another component to it instead of spawning a new object.
        /// </summary>
        private static GameObject botControllerGO;

        public SuperSpellPlayer Player { get; private set; }

        public BotDefinition botDefinition { get; private set; }

        /// <summary>
        /// This is 0 until RunBot has resolved the grid for the player.
        /// </summary>
        public int GridEntryCount => grid != null ? grid.GetEntryCount() : 0;
        public bool IsRunning => runCoroutine != null;

        /// <summary>
        /// Assigned only when RunBot starts, so SearchGrid and RunReaction depend on the bot having
        /// been started.
        /// </summary>
        private IGameGrid grid;
        private Coroutine runCoroutine;

        private SpellChainObjectPool spellChainObjectPool;
        /// <summary>
        /// Reactions that passed IsValid on their most recent check. IsUnderExclusiveControl reads
        /// this list, so its contents decide which spells other reactions may not touch.
        /// </summary>
        private readonly List<BotReactionDefinition> validBotReactions = new List<BotReactionDefinition>();

        /// <summary>
        /// Rolled once per run as Chattiness times a random value in 0..2. It multiplies every
        /// emote chance, so a factor of 0 silences the bot.
        /// </summary>
        private float chattinesssFactor = 1;
        /// <summary>
        /// This holds the Time.time at which the last emote was scheduled, and ShowEmote uses it
        /// for a 5 second cooldown.
        /// </summary>
        private float lastEmote;
    
        /// <summary>
        /// Adds a new controller component to the shared host and initialises it. The bot does not
        /// act until StartBot is called.
        /// </summary>
        public static BotBehaviourController Create(
            SuperSpellPlayer player,
            BotDefinition botDefinition)
        {
            if (botControllerGO == null)
            {
                botControllerGO = new GameObject("[BotController]");
            }

            BotBehaviourController instance = botControllerGO.AddComponent<BotBehaviourController>();
            instance.Setup(player, botDefinition);
            
            return instance;
        }

        /// <summary>
        /// Builds a fresh SpellChain pool bound to this player. Chains created by the pool belong
        /// to the bot rather than to any other player.
        /// </summary>
        public void Setup(
            SuperSpellPlayer player,
            BotDefinition botDefinition)
        {
            this.Player = player;
            this.spellChainObjectPool = new SpellChainObjectPool(player);
            this.botDefinition = botDefinition;
        }

        /// <summary>
        /// Stops any previous run first, so listeners and coroutines are not duplicated when this
        /// is called twice.
        /// </summary>
        public void StartBot()
        {
            StopBot();
            runCoroutine = StartCoroutine(RunBot());
        }

        /// <summary>
        /// Listeners are removed before the coroutine is stopped. Emote callbacks therefore cease
        /// even if no run was active.
        /// </summary>
        public void StopBot()
        {
            RemoveEventListeners();
            if (runCoroutine != null)
            {
                StopCoroutine(runCoroutine);
            }
        }

        /// <summary>
        /// Scales a handicap value by rubber-banding. The Elo comes from the bot's own profile if
        /// it has a BotPlayerProfile, otherwise from the local player's active character. The
        /// factor is 1 + clamp(hpDiff * multiplier / (0.5 + Level/2), -1, 1), so it lies between 0
        /// and 2. Example: bot at 80% HP, opponent at 40%, level 1, multiplier 1 gives 1 + 0.4/1 =
        /// 1.4, and a handicap of 10 becomes 14. A bot that is ahead gets larger values, and one
        /// behind gets smaller values.
        /// </summary>
        private int GetHandicapInt(int maxValue)
        {
            int playerElo;

            BotPlayerProfile botProfile = Player.PlayerProfile as BotPlayerProfile;
            if (botProfile != null)
            {
                playerElo = botProfile.Elo;
            }
            else
            {
                playerElo = GetLocalPlayerElo();
            }
            
            // A random opponent is drawn on every call. In multi-opponent matches, successive
            // handicap values can be based on different opponents.
            SuperSpellPlayer opp = GlobalContext.GetService<PlayerService>().GetRandomOpponent(Player);
            float hpDiff = (float)Player.Hitpoints / Player.MaxHitpoints - (float)opp.Hitpoints / opp.MaxHitpoints;
            // Level is truncated to int before the division. Level 1 gives 1.0 and level 3 gives
            // 2.0, so higher levels damp the rubber-banding effect.
            float playerLevel = 0.5f + (int) Player.Level / 2f;
            float rubberBanding = GlobalContext.GetService<BotLogicService>().GetRubberbandingMultiplier(opp.PlayerProfile.GetHashCode());
            float rubberBandingFactor = 1 + Mathf.Clamp(hpDiff * rubberBanding / playerLevel, -1f, 1f);
            
            int handicap = GlobalContext.GetService<BotLogicService>().GetHandicapInt(maxValue, playerElo);
            return Mathf.RoundToInt(handicap * rubberBandingFactor);
        }

        /// <summary>
        /// Main bot loop. Each iteration waits until the bot is free to act, applies the reaction
        /// delay, and tries each top-level reaction until one reports that it reacted. It then
        /// re-checks the cached valid reactions.
        /// </summary>
        private IEnumerator RunBot()
        {
            AttachEventListener();

            // Chattiness is rolled before the hello emote, so the greeting already uses this run's
            // factor.
            chattinesssFactor = botDefinition.Chattiness * Random.Range(0f, 2f);
            grid = GlobalContext.GetModel<IGridModel>().GetGrid(Player);
            // A single seeded generator is shared by every reaction and cast in this run. It
            // drives chain selection, power jitter and delay jitter.
            SeededRange range = new SeededRange(Random.Range(int.MinValue, int.MaxValue));

            ShowEmote(EmoteDefinition.EmoteContext.HELLO, 0.5f);
        
            // The handicapped start delay can round to 0 or below, in which case the bot acts
            // immediately.
            int startWaitTicks = GetHandicapInt(botDefinition.Handicap.StartWaitTicks);
            if (startWaitTicks > 0)
            {
                yield return new WaitForTicks(startWaitTicks);
            }

            while (!Player.IsKilled)
            {
                // The pause and casting checks are polled once per tick. They are re-evaluated in
                // order, so a pause that begins after this check is only honoured on the next loop
                // iteration.
                while (GlobalContext.GetModel<IMatchBotModel>().BotsPaused)
                {
                    yield return new WaitForTicks(1);
                }

                while (GlobalContext.GetService<BotLogicService>().IsCastingAnything(Player, true))
                {
                    yield return new WaitForTicks(1);
                }

                while (GlobalContext.GetModel<IActiveSpellEffectModel>().HasActiveSpellEffect(Player))
                {
                    yield return new WaitForTicks(1);
                }

                // The reaction delay is recomputed each iteration, so it follows the current
                // health gap.
                yield return new WaitForTicks(GetHandicapInt(botDefinition.Handicap.ReactionDelayTicks));
                
                SuperSpellPlayer selectedOpponent = GlobalContext.GetService<PlayerService>().GetRandomOpponent(Player);

                // One shared flag is passed by reference to every reaction. Once a reaction sets
                // it, the rest of the list is skipped for this iteration.
                BoolObject hasReacted = new BoolObject();
                
                //attempt reactions in order
                foreach (BotReactionDefinition botDefinitionReaction in botDefinition.Reactions)
                {
                    if (!hasReacted.Value)
                    {
                        yield return StartCoroutine(
                            RunReaction(
                                Player,
                                selectedOpponent,
                                botDefinition,
                                botDefinitionReaction,
                                range,
                                hasReacted
                                ));   
                    }
                }

                // When nothing reacted, one extra tick is waited before the next attempt.
                if (!hasReacted.Value)
                {
                    yield return new WaitForTicks(1);
                }

                // Iterates backwards because UpdateGetIsReactionValid may remove the current
                // element. This keeps the remaining indices valid. Cached reactions are
                // re-validated against the opponent chosen in this iteration.
                for (int iReaction = validBotReactions.Count; iReaction-- > 0;)
                {
                    UpdateGetIsReactionValid(validBotReactions[iReaction], selectedOpponent);
                }
            }
        }

        /// <summary>
        /// Listeners are detached on destroy so that match signals no longer call into a dead
        /// component.
        /// </summary>
        private void OnDestroy()
        {
            RemoveEventListeners();
        }

        private void AttachEventListener()
        {
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListener(OnSpellBlocked);
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().AddListener(OnDamageTaken);
        }

        private void RemoveEventListeners()
        {
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
            GlobalContext.GetSignal<SpellBlockedSignal>().RemoveListener(OnSpellBlocked);
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().RemoveListener(OnDamageTaken);
        }

        /// <summary>
        /// Fires for any damage in the match, not only damage involving the bot. The chance equals
        /// damage over the target's max HP: 30 damage to a 100 HP target gives 0.3. The emote is
        /// positive when the bot dealt the damage.
        /// </summary>
        private void OnDamageTaken(PlayerDamageVO damageVo)
        {
            float chance = (float)damageVo.AppliedDamage / damageVo.Target.MaxHitpoints;
            ShowEmote((damageVo.Caster == Player) ? EmoteDefinition.EmoteContext.POSITIVE : EmoteDefinition.EmoteContext.NEGATIVE, chance);
        }

        /// <summary>
        /// Only full blocks trigger an emote, with a chance based on the damage that would have
        /// landed. The bot reacts negatively when its own damage was blocked.
        /// </summary>
        private void OnSpellBlocked(DamageBlockVO blockVo)
        {
            if (blockVo.IsBlockedCompletely)
            {
                float chance = (float)blockVo.OriginalDamage / blockVo.DamageVo.Target.MaxHitpoints;
                ShowEmote((blockVo.DamageVo.DamageDealer == Player) ? EmoteDefinition.EmoteContext.NEGATIVE : EmoteDefinition.EmoteContext.POSITIVE, chance);
            }
        }

        private void OnMatchFinished(MatchResultVO result)
        {
            ShowEmote((result.Winner == Player) ? EmoteDefinition.EmoteContext.POSITIVE : EmoteDefinition.EmoteContext.NEGATIVE, .5f);
        }

        /// <summary>
        /// Drops the request while inside the 5 second cooldown. Otherwise it rolls against chance
        /// times chattiness; for example, 0.3 × 1.5 gives a 45% chance. The emote itself is sent
        /// after a random 1 to 3 second delay.
        /// </summary>
        private void ShowEmote(EmoteDefinition.EmoteContext context, float chance)
        {
            if (Time.time < lastEmote + 5f)
            {
                return;
            }
            
            if (Random.Range(0f, 1f) < chance * chattinesssFactor)
            {
                StartCoroutine(RunShowEmote(context, Random.Range(1f, 3f)));
                // The cooldown starts when the emote is scheduled, not when it appears, so a
                // pending delayed emote already blocks new ones.
                lastEmote = Time.time;
            }
        }

        private IEnumerator RunShowEmote(EmoteDefinition.EmoteContext context, float delay)
        {
            yield return new WaitForSeconds(delay);
            GlobalContext.GetSignal<ShowMatchEmoteContextSignal>().Dispatch(Player, context);
        }

        private int GetLocalPlayerElo()
        {
            return GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter.Elo;
        }

        /// <summary>
        /// Tries one reaction. It waits until the bot is not casting, then gives up if the reaction
        /// is invalid. Otherwise it attempts each of the reaction's spell definitions on matching
        /// grid entries until a spell is cast, then runs follow-up reactions. The hasCastSpell flag
        /// is set only by this reaction's own spells, never by its follow-ups.
        /// </summary>
        private IEnumerator RunReaction(
            SuperSpellPlayer botPlayer,
            SuperSpellPlayer opponentPlayer,
            BotDefinition bot,
            BotReactionDefinition reaction,
            SeededRange range,
            BoolObject hasCastSpell)
        {
            while (GlobalContext.GetService<BotLogicService>().IsCastingAnything(botPlayer, false))
            {
                yield return new WaitForTicks(1);
            }
            // This call also refreshes the validBotReactions cache for this reaction.
            if (!UpdateGetIsReactionValid(reaction, opponentPlayer))
            {
                yield break;
            }
        
            // The required power is the higher of the bot's own cast power and the opponent's cast
            // power for the reaction's OpponentCast. RunCastSpell later raises it further for
            // blocks.
            int castReactionPower = Mathf.Max(
                GlobalContext.GetService<BotLogicService>().GetCastPower(botPlayer, null, true),
                GlobalContext.GetService<BotLogicService>().GetCastPower(opponentPlayer, reaction.OpponentCast, true)
            );
        
            foreach (BotSpellDefinition spellsDefinition in reaction.Spells)
            {
                if (hasCastSpell.Value || spellsDefinition == null)
                {
                    continue;
                }
            
                // The grid entries are copied into a list before any yield. The loop then walks
                // this copy while casts in progress change the grid.
                List<GridEntry> entries = GameToolBox.GameUtilities.Pooling.impl.ListPool<GridEntry>.Get(grid.GetEntryCount());
                entries.AddRange(grid.GetEntries());

                foreach (IGridEntry gridEntry in entries)
                {
                    if (hasCastSpell.Value)
                    {
                        continue;
                    }
                
                    SpellEntryAttachment spellAttachment = gridEntry.Attachment as SpellEntryAttachment;
                    // An entry is a candidate only if it holds a spell whose category level does
                    // not exceed the bot's level and matches the current definition.
                    if (spellAttachment != null
                        && spellAttachment.Spell.SpellDefinition.Category.Level <= botPlayer.Level
                        && spellsDefinition.Matches(spellAttachment.Spell.SpellDefinition))
                    {
                        // A spell claimed by another currently valid reaction is left alone,
                        // unless this reaction also claims it.
                        if (IsUnderExclusiveControl(spellAttachment)
                            && !reaction.ClaimsExclusiveControl(spellAttachment.Spell.SpellDefinition))
                        {
                            continue;
                        }

                        // The nested cast coroutine is awaited. It sets hasCastSpell on success,
                        // and that stops all further entries and definitions.
                        yield return StartCoroutine(RunCastSpell(
                            spellsDefinition,
                            reaction,
                            spellAttachment,
                            botPlayer,
                            opponentPlayer,
                            bot,
                            range,
                            hasCastSpell,
                            castReactionPower
                            ));
                    }
                }
            }

            // Follow-ups run after a successful cast, or always for a reaction with no spells of
            // its own. Each round tries the follow-ups in order until one reacts.
            if (hasCastSpell.Value || reaction.Spells.Length == 0)
            {
                // The counter rises by 1 per round and by another 1 when a follow-up reacts. With
                // FollowUpCount 3, two successful rounds reach 2 and then 4, and the loop stops.
                // Because this is a do-while, at least one round runs even when FollowUpCount is
                // 0.
                int followUpReactionCount = 0;
                do
                {
                    followUpReactionCount++;
                    BoolObject hasReacted = new BoolObject();

                    //attempt reactions in order
                    for (int iReaction = 0;
                            !hasReacted.Value && iReaction < reaction.FollowupReactions.Length;
                            iReaction++)
                    {
                        BotReactionDefinition botReactionDefinition = reaction.FollowupReactions[iReaction];
                        if (botReactionDefinition != null)
                        {
                            yield return StartCoroutine(
                                RunReaction(
                                    botPlayer,
                                    opponentPlayer,
                                    bot,
                                    botReactionDefinition,
                                    range,
                                    hasReacted
                                ));

                            if (hasReacted.Value)
                            {
                                followUpReactionCount++;
                            }
                        }
                    }

                    // A round in which no follow-up reacts ends the chain of follow-ups at once.
                    if (!hasReacted.Value)
                    {
                        yield break;
                    }
                    
                    //resnap grid, so effect detection can be updated with the reaction
                    yield return new WaitForTicks(1);
                    
                } while (followUpReactionCount < reaction.FollowUpCount && !botPlayer.IsKilled);
            }
        }

        /// <summary>
        /// Evaluates the reaction and keeps validBotReactions in sync, without duplicates. A change
        /// is logged only when the cached state flips. A null reaction is treated as invalid and
        /// leaves the cache unchanged.
        /// </summary>
        private bool UpdateGetIsReactionValid(BotReactionDefinition reaction, SuperSpellPlayer opponentPlayer)
        {
            if (reaction != null)
            {
                bool reactionIsValid = reaction.IsValid(this, opponentPlayer);
                if (reactionIsValid)
                {
                    if (!validBotReactions.Contains(reaction))
                    {
                        LOGGER.LogDebug("add valid reaction: " + reaction.name);
                        validBotReactions.Add(reaction);
                    }
                }
                else if (validBotReactions.Contains(reaction))
                {
                    LOGGER.LogDebug("Remove invalid reaction: " + reaction.name);
                    validBotReactions.Remove(reaction);
                }

                return reactionIsValid;
            }
            return false;
        }

        /// <summary>
        /// A spell is exclusive if any reaction in the valid cache claims its definition, including
        /// the reaction currently running.
        /// </summary>
        private bool IsUnderExclusiveControl(SpellEntryAttachment spellAttachment)
        {
            foreach (BotReactionDefinition reaction in validBotReactions)
            {
                if (reaction.ClaimsExclusiveControl(spellAttachment.Spell.SpellDefinition))
                {
                    return true;
                }
            }
        
            return false;
        }

        /// <summary>
        /// Builds and schedules one spell from a starting entry. It finds every valid chain from
        /// that entry and filters them down. It then picks one at random, waits out the handicapped
        /// delays, selects its entries one by one and locks in. hasCastSpell ends up true only if
        /// the chain stayed valid through every scheduled input.
        /// </summary>
        private IEnumerator RunCastSpell(
            BotSpellDefinition spellDefinition,
            BotReactionDefinition reaction,
            SpellEntryAttachment spellAttachment,
            SuperSpellPlayer botPlayer,
            SuperSpellPlayer opponentPlayer,
            BotDefinition bot,
            SeededRange rng,
            BoolObject hasCastSpell,
            int castReactionPower)
        {
            IMatchPlayerInputModel matchPlayerInputModel = GlobalContext.GetModel<IMatchPlayerInputModel>();
            IPlayerInputState playerInputState = matchPlayerInputModel.GetPlayerInputState(botPlayer);

            // A selection already in progress for this player blocks a new cast.
            if (playerInputState.IsBuildingSpell)
            {
                yield break;
            }

            // Example: a reaction power of 20 and an opponent block of 35 give 35. With a
            // multiplier of 1.2 this rounds to 42.
            int minSpellPower = castReactionPower;
            minSpellPower = Mathf.Max(minSpellPower, GetMinSpellPower(spellAttachment.Spell.SpellDefinition, botPlayer, opponentPlayer));
            minSpellPower = Mathf.RoundToInt(minSpellPower * reaction.MinCastPowerMultiplier);
            
            SpellChain selectedSpellChain = null;
            List<SpellChain> spellBuilds = new List<SpellChain>();

            SearchGrid(
                spellAttachment.GridEntry,
                null,
                spellBuilds,
                GlobalContext.GetModel<IMatchPlayerInputModel>().SpellChainRuleSet,
                reaction.IllegalMatchBotSpellDefinition);

            ReduceSpellBuildOptions(reaction, botPlayer, opponentPlayer, minSpellPower, spellDefinition, spellBuilds, rng);

            if (spellBuilds.Count == 0)
            {
                yield break;
            }
            
            // The chosen chain is copied before every build goes back to the pool. BeforePool
            // clears the entries of pooled chains, so the copy must be taken first.
            selectedSpellChain = spellBuilds[rng.Range(0, spellBuilds.Count)].GetCopy();
            foreach (var spell in spellBuilds)
            {
                spellChainObjectPool.Pool(spell);
            }
        
            // Re-checks the definition against the chain's first spell together with the chain's
            // length.
            if (selectedSpellChain != null
            && spellDefinition.Matches(
                    ((SpellEntryAttachment) selectedSpellChain.First.Attachment).Spell.SpellDefinition,
                    selectedSpellChain.ChainLength)
            )
            {
                int actionDelayHandicap = GetHandicapInt(botDefinition.Handicap.ActionDelayTicks);
                // The random offset is divided by 2 with integer truncation. With a handicap of
                // 10, a roll of -7 gives -3, so the bot waits 7 ticks.
                int actionDelayTicks = Mathf.RoundToInt(actionDelayHandicap + rng.Range(-actionDelayHandicap, actionDelayHandicap) / 2);
                if (actionDelayTicks > 0)
                {
                    yield return new WaitForTicks(actionDelayTicks);
                }
                
                // This finds the age in ticks of the youngest entry in the chain. The starting
                // value 999 stands for "no entry seen yet".
                int elementSpawnDelay = 999;
                foreach (IGridEntry gridEntry in selectedSpellChain.Entries)
                {
                    elementSpawnDelay = Mathf.Min(elementSpawnDelay, GlobalContext.GetModel<IMatchStateModel>().CurrentTick - (int) gridEntry.CreationTick);
                }

                // The bot does not start selecting until the youngest entry is at least two turns
                // old. If the youngest entry was created 3 ticks ago, it waits 2 × TICKS_PER_TURN
                // − 3 more ticks.
                int elementSpawnWaitTime = (int) Assets._SuperSpellSaga.Scripts.Game.Match.MatchTypes.TICKS_PER_TURN * 2 - elementSpawnDelay;
                if (elementSpawnWaitTime > 0)
                {
                    yield return new WaitForTicks(elementSpawnWaitTime);
                }
                
                int inputCount = 0;
                bool isSpellValid = true;

                // Schedules one selection per chain entry, in chain order, each at the next
                // possible execution turn, with a jittered handicapped pause between inputs. The
                // loop stops early as soon as the rule set rejects the chain. Chains from
                // SearchGrid have at least one entry, so the first index is always present.
                do
                {
                    int executionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                    SelectEntryAction action = new SelectEntryAction(botPlayer, executionTurn, selectedSpellChain[inputCount].Id);
                    GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(action);

                    inputCount++;

                    int inputDelay = GetHandicapInt(botDefinition.Handicap.InputDelay) + rng.Range(-1, 2);
                    if (inputDelay > 0)
                    {
                        yield return new WaitForTicks(inputDelay);
                    }
                    
                    isSpellValid = GlobalContext.GetModel<IMatchPlayerInputModel>().SpellChainRuleSet.IsSpellChainValid(selectedSpellChain, false);
                } while (isSpellValid && inputCount < selectedSpellChain.ChainLength);

                // A lock-in is scheduled even when the inputs stopped because the chain became
                // invalid. In that case the cast is still reported as unsuccessful.
                if (inputCount > 0)
                {
                    int executionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                    LockInSelectionAction lockInAction = new LockInSelectionAction(botPlayer, executionTurn);
                    GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(lockInAction);
                    
                    hasCastSpell.Value = isSpellValid;
                }
                
                yield return new WaitForTicks(1);
            }
        }

        /// <summary>
        /// Returns true when any of the given bot spell definitions matches the scroll's spell.
        /// </summary>
        private bool MatchesAnySpellDefinition(BotSpellDefinition[] spells, SpellEntryAttachment scroll)
        {
            foreach (BotSpellDefinition botSpellDefinition in spells)
            {
                if (botSpellDefinition.Matches(scroll.Spell.SpellDefinition))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Filters candidate chains in place, then trims them to the best few for the reaction's
        /// strategy. Higher SpellCastRandomness handicaps leave more candidates for RunCastSpell's
        /// random pick.
        /// </summary>
        private void ReduceSpellBuildOptions(
            BotReactionDefinition botReaction,
            SuperSpellPlayer botPlayer,
            SuperSpellPlayer opponentPlayer,
            int minSpellPower,
            BotSpellDefinition spellDefinition,
            List<SpellChain> spellBuilds,
            SeededRange rng)
        {
            int spellRandomness = GetHandicapInt(botDefinition.Handicap.SpellCastRandomness);
            // Walks backwards so RemoveAt keeps earlier indices valid. Filtering halts once the
            // list shrinks to spellRandomness entries. For example, with 5 builds and randomness
            // 2, it stops as soon as 2 remain, and the builds not yet visited are kept unchecked.
            for (int iBuild = spellBuilds.Count; iBuild-- > 0 && spellRandomness < spellBuilds.Count;)
            {
                SpellChain sp = spellBuilds[iBuild];
                int chainValue = GlobalContext.GetService<SpellCalculationService>().GetSpellPower(sp);

                int spellPowerRandomness = GetHandicapInt(botDefinition.Handicap.SpellFilterRandomness);
                // The jitter is a percentage of the chain's power. A power of 40 with 25%
                // randomness gives a bonus of 10, so the compared power lands roughly between 30
                // and 50.
                int randomBonus = Mathf.RoundToInt(chainValue * spellPowerRandomness / 100.0f);
                int power = chainValue + rng.Range(-randomBonus, randomBonus);
                int value = GlobalContext.GetService<SpellCalculationService>().GetPredictedSpellValue(sp);
                SpellDefinition chainType = ((SpellEntryAttachment)sp.First.Attachment).Spell.SpellDefinition;
                // A build is removed if the chain's first spell or length does not fit the
                // definition, or if its jittered power is below the minimum. It is also removed if
                // the reaction caps to bot HP and a self-harming spell would deal at least the
                // bot's HP, or if a deadly cast is required and the predicted value falls short of
                // the opponent's HP.
                if ((!spellDefinition.Matches(chainType, sp.ChainLength))
                    || power < minSpellPower
                    || (botReaction.CapToBotHp
                    && chainType.HasMeta(EEffectMetaInformation.SelfHarming)
                    && value >= botPlayer.Hitpoints)
                    || (botReaction.RequireDeadly
                    && value < (int)opponentPlayer.Hitpoints))
                {
                    spellBuilds.RemoveAt(iBuild);
                }
            }

            // Keeps at most 1 + spellRandomness builds. A randomness of 2 keeps the top 3.
            int reduceDownSize = 1 + spellRandomness;
            if (reduceDownSize < spellBuilds.Count)
            {
                // Sorts in descending order by predicted value. The EFFICIENT strategy uses
                // predicted value per chain entry with integer division, and STRONGEST uses the
                // raw value. Any other strategy compares every pair as equal, so the order is not
                // meaningful before the trim.
                spellBuilds.Sort((a, b) =>
                {
                    int predictedA = GlobalContext.GetService<SpellCalculationService>().GetPredictedSpellValue(a);
                    int predictedB = GlobalContext.GetService<SpellCalculationService>().GetPredictedSpellValue(b);

                    switch (botReaction.CastStrategy)
                    {
                        case EBotReactionCastStrategy.EFFICIENT:
                            return predictedB / b.ChainLength - predictedA / a.ChainLength;
                        case EBotReactionCastStrategy.STRONGEST:
                            return predictedB - predictedA;
                    }

                    return 0;
                });
                
                spellBuilds.RemoveRange(reduceDownSize, spellBuilds.Count - reduceDownSize);
            }
        }

        /// <summary>
        /// For a blockable spell facing an opponent whose active effect is a block, the minimum
        /// power is that block's cast power. In every other case it is 0.
        /// </summary>
        private int GetMinSpellPower(SpellDefinition spellType, SuperSpellPlayer botPlayer, SuperSpellPlayer opponentPlayer)
        {
            int castReactionPower = 0;

            if (spellType.HasMeta(EEffectMetaInformation.Blockable))
            {
                ActiveSpell opponentEffect = GlobalContext.GetModel<IActiveSpellEffectModel>().GetActiveEffect(opponentPlayer);
                if (opponentEffect != null && opponentEffect.SpellData.Spell.HasMeta(EEffectMetaInformation.Block))
                {
                    castReactionPower = opponentEffect.SpellData.CastPower;
                }
            }

            return castReactionPower;
        }

        /**
         * Use a list of spell chains instead of a list of lists of spells because spell chains also uses a pool to store grid objects and a list of those will make the garbage collector do some work.
         */
        private void SearchGrid(IGridEntry selection, SpellChain currentSpell, List<SpellChain> results, ISpellChainRuleSet rules, BotSpellDefinition illegalMatchBotSpellDefinition)
        {
            // A null entry here is a neighbour coordinate that the grid did not return, so the
            // branch ends there.
            if (selection == null)
            {
                return;
            }

            if (currentSpell != null)
            {
                // The first entry skips all of these checks. Each later entry must not already be
                // in the path and must share the first entry's mana type. It must not carry a
                // spell of a higher category level than the first spell, and must not match the
                // reaction's illegal definition.
                if (currentSpell.Entries.Contains(selection))
                {
                    return;
                }

                if (currentSpell.First.Attachment.ManaType.Id != selection.Attachment.ManaType.Id)
                {
                    return;
                }

                if (selection.Attachment is SpellEntryAttachment && currentSpell.First.Attachment is SpellEntryAttachment && (currentSpell.First.Attachment as SpellEntryAttachment).Spell.SpellDefinition.Category.Level < (selection.Attachment as SpellEntryAttachment).Spell.SpellDefinition.Category.Level)
                {
                    return;
                }

                if (illegalMatchBotSpellDefinition != null
                    && selection.Attachment is SpellEntryAttachment
                    && illegalMatchBotSpellDefinition.Matches((selection.Attachment as SpellEntryAttachment).Spell.SpellDefinition))
                {
                    return;
                }
            }

            // Every extension gets its own pooled chain holding a copy of the path so far plus
            // this entry. Each prefix is therefore a separate candidate.
            SpellChain chain = currentSpell != null ? currentSpell.GetCopy(spellChainObjectPool.Get()) : spellChainObjectPool.Get();
            chain.Entries.Add(selection);
        
            // Depth-first search over the four orthogonal neighbours. It enumerates every simple
            // same-mana path from the starting entry, so the work grows quickly with the size of
            // the connected region.
            SearchGrid(grid.GetEntry(selection.Coordinates.X - 1, selection.Coordinates.Y), chain, results, rules, illegalMatchBotSpellDefinition);
            SearchGrid(grid.GetEntry(selection.Coordinates.X + 1, selection.Coordinates.Y), chain, results, rules, illegalMatchBotSpellDefinition);
            SearchGrid(grid.GetEntry(selection.Coordinates.X, selection.Coordinates.Y + 1), chain, results, rules, illegalMatchBotSpellDefinition);
            SearchGrid(grid.GetEntry(selection.Coordinates.X, selection.Coordinates.Y - 1), chain, results, rules, illegalMatchBotSpellDefinition);
        
            // A chain is added to the results only if the rule set accepts it as a finished chain.
            // Rejected prefixes go straight back to the pool, after their extensions have already
            // been explored.
            if (rules.IsSpellChainValid(chain, true))
            {
                results.Add(chain);
            }
            else
            {
                spellChainObjectPool.Pool(chain);
            }
        }

        /// <summary>
        /// Pool of SpellChain instances for one bot, used to limit allocations during the
        /// exhaustive grid search.
        /// </summary>
        private class SpellChainObjectPool : GameToolBox.GameUtilities.Pooling.impl.AObjectPool<SpellChain>
        {
            private readonly SuperSpellPlayer owner;

            /// <summary>
            /// The value 25 is passed to the base pool.
            /// </summary>
            public SpellChainObjectPool(SuperSpellPlayer owner) : base(25)
            {
                this.owner = owner;
            }

            protected override SpellChain CreateInstance()
            {
                return new MatchInputSystem.VOs.SpellChain(owner);
            }

            /// <summary>
            /// Reused chains must start empty, because SearchGrid adds the start entry directly to
            /// a freshly taken chain.
            /// </summary>
            protected override void BeforePool(SpellChain instance)
            {
                instance.Entries.Clear();
            }
        }
    }
}
