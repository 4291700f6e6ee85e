/*
 * Plays the level-up popup for the local player, but only while animation is enabled by
 * SetLevelUpAnimationEnabledSignal and only if the deck still holds a card whose category level is
 * at least the new level. One category panel is chosen from the new level before the Show trigger
 * fires.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class LevelUpPopupProjector : MonoBehaviour {
        private const string ShowTrigger = "Show";
        [SerializeField] private Animator animator;
        [SerializeField] private RectTransform[] categoryPanels;

        /// <summary>
        /// Defaults to true, so the popup plays until a signal disables it.
        /// </summary>
        private ObscuredBool isAnimationEnabled = true;

        private void Start() {
            Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().AddListener(OnLevelUp);
            Registries.impl.GlobalContext.GetSignal<SetLevelUpAnimationEnabledSignal>().AddListener(OnSetLevelUpAnimationEnabled);
        }

        private void OnDestroy() {
            Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().RemoveListener(OnLevelUp);
            Registries.impl.GlobalContext.GetSignal<SetLevelUpAnimationEnabledSignal>().RemoveListener(OnSetLevelUpAnimationEnabled);
        }

        private void OnSetLevelUpAnimationEnabled(ObscuredBool isEnabled) {
            isAnimationEnabled = isEnabled;
        }

        private void OnLevelUp(PlayerLevelUpVO vo) {
            if (isAnimationEnabled && vo.Player.IsLocalPlayer && HasUnlockableCards(vo.Player.Level, vo.Player.CardDeck)) {
                for (int i = 0; i < categoryPanels.Length; i++) {
                    // Panel index equals level minus 2: level 2 activates panel 0 and level 3
                    // activates panel 1. At level 1, or at a level beyond the array, every panel
                    // is deactivated.
                    categoryPanels[i].gameObject.SetActive(vo.Player.Level - 2 == i);
                }

                animator.SetTrigger(ShowTrigger);
            }
        }

        private bool HasUnlockableCards(int playerLevel, ISpellCardDeck deck) {
            foreach (ISpellCard card in deck) {
                // Returns true on the first card whose category level is equal to or above the
                // player's level. An empty deck gives false, so no popup is shown.
                if (card.SpellDefinition.Category.Level >= playerLevel) {
                    return true;
                }
            }

            return false;
        }
    }
}
