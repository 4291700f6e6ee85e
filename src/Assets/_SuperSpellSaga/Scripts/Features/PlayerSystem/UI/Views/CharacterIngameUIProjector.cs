/*
 * Holds the UI anchors for one character and passes its player to every IPlayerView below it, so a
 * single call configures the name panel, the bars and the effects together.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class CharacterIngameUIProjector : MonoBehaviour {
        [SerializeField] private RectTransform emoteAnchor;
        public RectTransform EmoteAnchor { get { return emoteAnchor; } }
        [SerializeField] private IngameUITooltipController tooltipPanel;
        [SerializeField] private RectTransform numberAnchor;
        public RectTransform NumberAnchor { get { return numberAnchor; } }

        public virtual void SetPlayer(SuperSpellPlayer player) {
            // Passing true includes inactive children, so views that are hidden at this moment
            // still get the player.
            var views = GetComponentsInChildren<IPlayerView>(true);
            foreach (IPlayerView view in views) {
                view.SetPlayer(player);
            }
        }

        public void SetTooltipVisibility(bool isVisible) {
            tooltipPanel.SetVisibility(isVisible);
        }
    }
}
