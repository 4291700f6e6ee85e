/*
 * Flashes a short message during sudden death: the localized start text when the mode begins, and
 * the remaining seconds on each countdown signal. Each message replaces the label and fires the
 * Show trigger, so repeated signals replay the animation. Listeners are added in Start and removed
 * in OnDestroy.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class MatchEndCountdownPanelScript : MonoBehaviour {
    [SerializeField] private Animator animator;
    [SerializeField] private TextMeshProUGUI infoText;


    public void Start() {
      GlobalContext.GetSignal<SuddenDeathModeStartedSignal>().AddListener(ShowStartSuddenDeath);
      GlobalContext.GetSignal<SuddenDeathCountdownSignal>().AddListener(ShowCountdown);
    }


    private void ShowCountdown(int seconds) {
      Show(seconds.ToString());
    }


    private void OnDestroy() {
      GlobalContext.GetSignal<SuddenDeathModeStartedSignal>().RemoveListener(ShowStartSuddenDeath);
      GlobalContext.GetSignal<SuddenDeathCountdownSignal>().RemoveListener(ShowCountdown);
    }


    private void ShowStartSuddenDeath() {
      var service = GlobalContext.GetService<LocalizationService>();
      var text = service.GetText("suddendeath_start");

      Show(text);
    }


    private void Show(string text) {
      infoText.SetText(text);
      animator.SetTrigger("Show");
    }
  }
}
