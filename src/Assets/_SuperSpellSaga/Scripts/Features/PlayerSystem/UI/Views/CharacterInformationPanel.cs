/*
 * Shows one player's name, mana level and level icon, and drives the panel's Animator through a
 * match. SetPlayer stores the player and fills the static parts of the panel. Global signals then
 * move the animation: match start shows the panel, match end hides it for every player except the
 * winner, and a level-up plays a transition. The mana panel is refreshed only when the level-up
 * animation reports it has finished. The level icon comes from the spell category that
 * SpellDatabaseService returns for a level.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using Registries = GameUtilities.Communication.Registries;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation.AnimationEvents.Handlers;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class CharacterInformationPanel : MonoBehaviour, IPlayerView {
        [SerializeField] private Animator animator;
        [SerializeField] private AnimationStateEventListener animatorListener;
        [SerializeField] private ManaLevelPanel manaLevelPanel;
        [SerializeField] private Image newLevelIcon;
        [SerializeField] private TextMeshProUGUI playerNameTxt;
        [SerializeField] private TextMeshProUGUI opponentNameTxt;
        private SuperSpellPlayer player;

        /// <summary>
        /// Animator parameter names are hashed once here, so the SetBool and SetTrigger calls below
        /// do not hash the strings on every call.
        /// </summary>
        private readonly int IsVisibleBool = Animator.StringToHash("IsVisible");
        private readonly int LevelUpTrigger = Animator.StringToHash("LevelUp");


        private void Start() {
            animatorListener.EventSignal.AddListener(OnLevelUpAnimationFinished);
            // Match start and finish use AddListenerOnce, so this panel reacts to them a single
            // time; OnDestroy still removes them in case they never fired.
            Registries.impl.GlobalContext.GetSignal<MatchStartedSignal>().AddListenerOnce(OnMatchStarted);
            Registries.impl.GlobalContext.GetSignal<MatchFinishedSignal>().AddListenerOnce(OnMatchFinished);
            Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().AddListener(OnLevelUp);
        }

        private void OnDestroy() {
            Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().RemoveListener(OnLevelUp);
            Registries.impl.GlobalContext.GetSignal<MatchStartedSignal>().RemoveListener(OnMatchStarted);
            Registries.impl.GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
        }

        public void SetPlayer(SuperSpellPlayer player) {
            this.player = player;

            // GetLevelIcon returns null when no spell category matches the level; ManaLevelPanel
            // then hides its icon instead of showing an empty sprite.
            manaLevelPanel.SetLevel(player.Level, GetLevelIcon(player.Level));

            // Only one of the two name labels is left active, chosen by whether the player is
            // local.
            if (player.IsLocalPlayer) {
                playerNameTxt.text = player.PlayerProfile.PlayerName;
                playerNameTxt.gameObject.SetActive(true);
                opponentNameTxt.gameObject.SetActive(false);
            }
            else {
                opponentNameTxt.text = player.PlayerProfile.PlayerName;
                opponentNameTxt.gameObject.SetActive(true);
                playerNameTxt.gameObject.SetActive(false);
            }
        }

        public void OverrideAnimator(RuntimeAnimatorController controller) {
            animator.runtimeAnimatorController = controller;
        }

        private Sprite GetLevelIcon(ObscuredInt level) {
            var category = Registries.impl.GlobalContext.GetService<SpellDatabaseService>().GetSpellCategory(level);
            return category == null ? null : category.CardIcon;
        }

        private void OnLevelUp(PlayerLevelUpVO vo) {
            // Events for other players are ignored. Only the preview icon changes here, and the
            // mana panel keeps the old level until OnLevelUpAnimationFinished runs.
            if (vo.Player == player) {
                newLevelIcon.sprite = GetLevelIcon(vo.NewLevel);
                animator.SetTrigger(LevelUpTrigger);
            }
        }

        private void OnMatchStarted() {
            animator.SetBool(IsVisibleBool, true);
        }

        private void OnMatchFinished(MatchResultVO matchResultVo) {
            // The winner's panel stays visible; every other player's panel, including a draw with
            // no matching winner, is hidden.
            if (matchResultVo.Winner != player) {
                animator.SetBool(IsVisibleBool, false);
            }
        }

        private void OnLevelUpAnimationFinished() {
            // This is raised by the animator event listener at the end of the level-up animation,
            // and it reads the player's current Level rather than the level carried by the event.
            manaLevelPanel.SetLevel(player.Level, GetLevelIcon(player.Level));
        }
    }
}
