/*
 * Shows a localized network status banner: it is visible with the match-start text from Awake
 * until the first turn update, and after that each synchronization update shows or hides it.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class NetworkStatusIndicatorPanelScript : MonoBehaviour {

  [SerializeField] private LocalizedTextComponent text;
  [SerializeField] private Animator animator;


  public void Awake() {
    SetVisible("networkStatus_matchStart", true);
    GlobalContext.GetSignal<TurnUpdatedSignal>().AddListenerOnce(OnMatchStarted);
    GlobalContext.GetSignal<UpdateMatchStateSynchronizationSignal>().AddListener(OnSynchronizationUpdated);
  }


  public void OnDestroy() {
    GlobalContext.GetSignal<TurnUpdatedSignal>().RemoveListener(OnMatchStarted);
    GlobalContext.GetSignal<UpdateMatchStateSynchronizationSignal>().RemoveListener(OnSynchronizationUpdated);
  }


  private void OnSynchronizationUpdated(ObscuredBool isSynchronizing) {
    // The synchronizing text is set even when the flag is false, so the label changes while the
    // banner is being hidden.
    SetVisible("networkStatus_isSynchronizing", isSynchronizing);
  }


  private void OnMatchStarted() {
    SetVisible(null, false);
  }


  /// <summary>
  /// A null or empty key keeps the current text and only changes visibility.
  /// </summary>
  private void SetVisible(string textKey = null, bool isVisible = true) {

    if (!string.IsNullOrEmpty(textKey)) {
      text.SetText(new LocalizedText(textKey));
    }

    animator.SetBool("IsVisible", isVisible);
  }



}
