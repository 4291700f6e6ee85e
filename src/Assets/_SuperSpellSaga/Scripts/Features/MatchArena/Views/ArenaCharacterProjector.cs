/*
 * Places one player's character in the arena and drives its animations from global match signals.
 * Setup must run first: it spawns a hidden defeat effect and the character under the hero anchor,
 * records the owning player, and passes that player to the IPlayerView components found below this
 * object. Start subscribes handlers that react only to the owner's events, update a set of flags
 * and a pending lock-in counter, and then call UpdateAnimation. UpdateAnimation folds that state
 * into the animator's casting and active-spell parameters. A defeat schedules the effect and the
 * hiding of the hero through TimerService, and OnDestroy removes every listener added in Start.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.View.Anchors;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    public class ArenaCharacterProjector : MonoBehaviour
    {
        [SerializeField]
        private Transform effectContainer;

        [SerializeField]
        private AnchorComponent entrySpawnAnchor;

        [SerializeField]
        private AnchorComponent activeSpellAnchor;

        [SerializeField]
        private HeroAnchor heroAnchor;

        /// <summary>
        /// Delay passed to TimerService before the character is hidden after its owner is killed;
        /// the defeat-effect delay defaults to the same 0.5, so both start together unless tuned
        /// apart.
        /// </summary>
        [SerializeField]
        private float heroDefeatHideDelay = 0.5f;

        [SerializeField]
        private float defeatEffectSpawnDelay = 0.5f;

        /// <summary>
        /// Assigned in Setup; each handler compares the signal's player to it, so one projector
        /// only animates its own player's events.
        /// </summary>
        private SuperSpellPlayer owner;
        private MatchCharacter characterInstance;

        /// <summary>
        /// Created under the hero anchor in Setup and kept inactive until ShowDefeatEffect turns it
        /// on.
        /// </summary>
        private GameObject defeatEffect;

        private bool isCastingRunning;
        /// <summary>
        /// Counts lock-ins that passed validation but have not yet succeeded or failed; e.g. two
        /// valid lock-ins followed by one success leave 1, so the character still counts as
        /// casting.
        /// </summary>
        private int runningSpellChainLockIns;
        private bool isInputRunning;
        private bool hasQueuedSpells;
        private bool isActiveSpellRunning;
        /// <summary>
        /// Set when a cast finishes and sent as the FinishCast flag; it stays set while casting
        /// continues (e.g. queued spells) and is cleared once UpdateAnimation computes not-casting
        /// or an active spell starts.
        /// </summary>
        private bool showCastFinishAnimation;

        public Transform EffectContainer => effectContainer;
        public AnchorComponent EntrySpawnAnchor => entrySpawnAnchor;
        public AnchorComponent ActiveSpellAnchor => activeSpellAnchor;

        public MatchCharacter Character => characterInstance;

        /// <summary>
        /// Every subscription here has a matching removal in OnDestroy; a new signal must be added
        /// to both, or the global signal keeps calling this destroyed view.
        /// </summary>
        private void Start()
        {
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(OnSpellChainLockedIn);
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(OnSpellChainLockedInFailed);
            GlobalContext.GetSignal<SpellCastStartedSignal>().AddListener(OnSpellCastStarted);
            GlobalContext.GetSignal<SpellCastFinishedSignal>().AddListener(OnSpellCastFinished);
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnMatchFinished);
            GlobalContext.GetSignal<SpellHitReceivedSignal>().AddListener(OnSpellHitReceived);
            GlobalContext.GetSignal<PlayerGridInputStartedSignal>().AddListener(OnPlayerInputStarted);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().AddListener(OnPlayerInputFinished);
            GlobalContext.GetSignal<PlayerKilledSignal>().AddListener(OnPlayerDefeated);
            GlobalContext.GetSignal<ActiveSpellEffectSetSignal>().AddListener(OnActiveSpellSet);
            GlobalContext.GetSignal<ActiveSpellEffectTimedOutSignal>().AddListener(OnActiveSpellTimedOut);
            GlobalContext.GetSignal<ActiveSpellEffectCanceledSignal>().AddListener(OnActiveSpellCanceled);
            GlobalContext.GetSignal<PlayerCastQueueUpdatedSignal>().AddListener(OnCastQueueUpdated);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().RemoveListener(OnSpellChainLockedIn);
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().RemoveListener(OnSpellChainLockedInFailed);
            GlobalContext.GetSignal<SpellCastStartedSignal>().RemoveListener(OnSpellCastStarted);
            GlobalContext.GetSignal<SpellCastFinishedSignal>().RemoveListener(OnSpellCastFinished);
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
            GlobalContext.GetSignal<SpellHitReceivedSignal>().RemoveListener(OnSpellHitReceived);
            GlobalContext.GetSignal<PlayerGridInputStartedSignal>().RemoveListener(OnPlayerInputStarted);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().RemoveListener(OnPlayerInputFinished);
            GlobalContext.GetSignal<PlayerKilledSignal>().RemoveListener(OnPlayerDefeated);
            GlobalContext.GetSignal<ActiveSpellEffectSetSignal>().RemoveListener(OnActiveSpellSet);
            GlobalContext.GetSignal<ActiveSpellEffectTimedOutSignal>().RemoveListener(OnActiveSpellTimedOut);
            GlobalContext.GetSignal<ActiveSpellEffectCanceledSignal>().RemoveListener(OnActiveSpellCanceled);
            GlobalContext.GetSignal<PlayerCastQueueUpdatedSignal>().RemoveListener(OnCastQueueUpdated);
        }

        /// <summary>
        /// Re-reads the queue state from IMatchCastModel instead of tracking it here; it does not
        /// call UpdateAnimation, so the new value is applied by the next handler that does.
        /// </summary>
        private void OnCastQueueUpdated(SuperSpellPlayer player)
        {
            if (player == owner)
            {
                hasQueuedSpells = GlobalContext.GetModel<IMatchCastModel>().HasSpellsInQeue(player);
            }
        }

        /// <summary>
        /// A failed lock-in resolves a pending one just like a success; the clamp at 0 keeps a
        /// result without a counted start from driving the counter negative.
        /// </summary>
        private void OnSpellChainLockedInFailed(ISpellChain spellChain)
        {
            if (spellChain.Owner == owner)
            {
                runningSpellChainLockIns = Mathf.Max(0, runningSpellChainLockIns - 1);
                UpdateAnimation();
            }
        }

        private void OnSpellChainLockedIn(ISpellChain spellChain)
        {
            if (spellChain.Owner == owner)
            {
                runningSpellChainLockIns = Mathf.Max(0, runningSpellChainLockIns - 1);
                UpdateAnimation();
            }
        }

        /// <summary>
        /// Only LockIn actions by the owner that MatchInputService accepts as valid are counted, so
        /// rejected chains never start the casting pose.
        /// </summary>
        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes actionType)
        {
            if (actionType == EActionTypes.LockIn &&
                spellChain.Owner == owner &&
                GlobalContext.GetService<MatchInputService>().IsSpellChainValid(spellChain, true))
            {
                runningSpellChainLockIns++;
                UpdateAnimation();
            }
        }

        /// <summary>
        /// An active spell overrides everything: with isActiveSpellRunning true, isCasting is false
        /// even if a cast is running. The finish flag is sent first and cleared afterwards, so the
        /// animator sees it at least on the update that ends casting.
        /// </summary>
        private void UpdateAnimation()
        {
            var isCasting = isActiveSpellRunning ? false : isCastingRunning || isInputRunning || hasQueuedSpells || runningSpellChainLockIns > 0;
            characterInstance.Animator.SetCasting(isCasting, showCastFinishAnimation);
            characterInstance.Animator.SetActiveSpellRunning(isActiveSpellRunning);

            if (isCasting == false)
            {
                showCastFinishAnimation = false;
            }
        }

        /// <summary>
        /// DisposeCharacter destroys any earlier character before the new one is created, so
        /// calling Setup again still leaves one character; GetComponentsInChildren also covers this
        /// object and, by Unity's default, skips inactive children.
        /// </summary>
        public void Setup(SuperSpellPlayer player, MatchCharacter characterPrefab, GameObject defeatEffectPrefab)
        {
            defeatEffect = Instantiate(defeatEffectPrefab, heroAnchor.transform, false);
            defeatEffect.SetActive(false);

            DisposeCharacter();
            characterInstance = Instantiate(characterPrefab);
            heroAnchor.SetHero(characterInstance, -1f);
            owner = player;
            foreach (var playerView in GetComponentsInChildren<IPlayerView>())
            {
                playerView.SetPlayer(player);
            }
        }

        private void DisposeCharacter()
        {
            if (characterInstance != null)
            {
                Destroy(characterInstance.gameObject);
            }
        }

        private void OnMatchFinished(MatchResultVO result)
        {
            // Only the winner gets a reaction; the losing side's character is handled by the
            // defeat path.
            if (result.Winner == owner)
            {
                characterInstance.Animator.TriggerVictory();
            }
        }

        private void OnSpellCastFinished(SuperSpellPlayer player)
        {
            if (player == owner)
            {
                isCastingRunning = false;
                showCastFinishAnimation = true;
                UpdateAnimation();
            }
        }

        private void OnSpellCastStarted(SpellCastVO castVo)
        {
            if (castVo.Caster == owner)
            {
                isCastingRunning = true;
                UpdateAnimation();
            }
        }
        
        /// <summary>
        /// List.Find returns null when no target belongs to the owner; the hit animation plays
        /// whether or not the hit dealt damage.
        /// </summary>
        private void OnSpellHitReceived(bool withDamage, SpellCastVO spellCastVo)
        {
            if (spellCastVo.Targets.Find(targetVo => targetVo.Player == owner) != null)
            {
                characterInstance.Animator.TriggerGetHit();
            }
        }
        
        /// <summary>
        /// Two independent timers, so the effect appearing and the character hiding can be tuned
        /// separately through the two delays.
        /// </summary>
        private void OnPlayerDefeated(SuperSpellPlayer player)
        {
            if (player == owner)
            {
                GlobalContext.GetService<TimerService>().AddTimer(ShowDefeatEffect, defeatEffectSpawnDelay, false, -1f, false);
                GlobalContext.GetService<TimerService>().AddTimer(HideHero, heroDefeatHideDelay, false, -1f, false);
            }
        }

        /// <summary>
        /// Guards against a timer firing when Setup never created the effect.
        /// </summary>
        private void ShowDefeatEffect()
        {
            if (defeatEffect != null)
            {
                defeatEffect.SetActive(true);
            }
        }

        /// <summary>
        /// Hides rather than destroys, so DisposeCharacter can still remove the object later.
        /// </summary>
        private void HideHero()
        {
            characterInstance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Grid input signals carry no player, so only the projector whose owner is the local
        /// player reacts to them.
        /// </summary>
        private void OnPlayerInputStarted()
        {
            if (owner.IsLocalPlayer)
            {
                isInputRunning = true;
                UpdateAnimation();
            }
        }

        private void OnPlayerInputFinished()
        {
            if (owner.IsLocalPlayer)
            {
                isInputRunning = false;
                UpdateAnimation();
            }
        }

        private void OnActiveSpellSet(ActiveSpell activeSpell)
        {
            if (activeSpell.SpellData.Caster == owner)
            {
                // Clearing the finish flag here stops a finish-cast animation from playing as the
                // character switches into the active-spell state.
                showCastFinishAnimation = false;
                isActiveSpellRunning = true;
                UpdateAnimation();
            }
        }

        /// <summary>
        /// Cancel and timeout end the active spell the same way; UpdateAnimation then falls back to
        /// the ordinary casting flags.
        /// </summary>
        private void OnActiveSpellCanceled(ActiveSpell activeSpell)
        {
            if (activeSpell.SpellData.Caster == owner)
            {
                isActiveSpellRunning = false;
                UpdateAnimation();
            }
        }

        private void OnActiveSpellTimedOut(ActiveSpell activeSpell)
        {
            if (activeSpell.SpellData.Caster == owner)
            {
                isActiveSpellRunning = false;
                UpdateAnimation();
            }
        }
    }
}
