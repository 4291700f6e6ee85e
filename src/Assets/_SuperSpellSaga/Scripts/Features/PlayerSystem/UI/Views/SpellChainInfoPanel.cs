/*
 * Shows a spell's icon and power and can mirror itself to the left or right side around the
 * position recorded by Initialize, which must run before either side call.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class SpellChainInfoPanel : MonoBehaviour {
    [SerializeField] private Image spellIcon;
    [SerializeField] private TextMeshProUGUI spellPowerTxt;
    [SerializeField] private Transform panel;
    [SerializeField] private Transform mirrorContainer;
    [SerializeField] private Transform iconAnchor;
    /// <summary>
    /// Holds the full starting local position, not only x.
    /// </summary>
    private Vector3 originalXPosition;

    public void Initialize() {
      originalXPosition = panel.localPosition;
    }

    public void SetData(SpellDefinition spell, int spellPower) {
      this.spellIcon.sprite = spell.Visuals.Icon;
      this.spellPowerTxt.text = spellPower.ToString();
    }

    public void SetToLeftSide() {
      this.mirrorContainer.localScale = new Vector3(-1, 1, 1);
      // Mirrors x and shifts it by the panel width so the panel sits on the opposite side; for
      // example, x 50 and width 200 give -250.
      panel.localPosition = new Vector3(-originalXPosition.x - panel.rectTransform().rect.width, originalXPosition.y, originalXPosition.z);

      // Snaps the icon to the anchor after the flip.
      spellIcon.transform.position = iconAnchor.position;
    }
    

    public void SetToRightSide() {
      this.mirrorContainer.localScale = new Vector3(1, 1, 1);
      this.panel.localPosition = new Vector3(originalXPosition.x, originalXPosition.y, originalXPosition.z);

      spellIcon.transform.position = iconAnchor.position;
    }


    public void Show() {
      gameObject.SetActive(true);
    }


    public void Hide() {
      gameObject.SetActive(false);
    }
  }
}
