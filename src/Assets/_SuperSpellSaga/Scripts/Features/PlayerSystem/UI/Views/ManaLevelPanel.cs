/*
 * Displays a mana level as text together with an optional level icon.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class ManaLevelPanel : MonoBehaviour {
        [SerializeField] private TextMeshProUGUI levelTxt;
        [SerializeField] private Image levelIcon;

        public void SetLevel(ObscuredInt newLevel, Sprite icon) {
            levelTxt.text = newLevel.ToString();
            // A null sprite disables the Image, so no blank graphic is drawn.
            levelIcon.enabled = icon != null;
            levelIcon.sprite = icon;
        }
    }
}
