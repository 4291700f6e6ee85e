/*
 * Shows the spell currently in effect for one player: when a set signal arrives for that player's
 * spell, it fills in name, power and icon, makes the panel visible through the animator and runs a
 * per-frame coroutine that shrinks a bar as the spell's ticks run out. A time-out, a cancel or the
 * end of the match hides it, and a cancel also plays a Break animation. Listeners for the spell
 * signals are added only after SetPlayer gets a non-null player, and all of them are removed in
 * OnDestroy. Clicking while a spell is stored opens a details dialog for it.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using System.Collections;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using UIPanelType = Assets._SuperSpellSaga.Scripts.UISystem.View.UIPanelType;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class ActiveSpellPanel : MonoBehaviour, IPlayerView, IPointerClickHandler {
    [SerializeField] private TextMeshProUGUI spellNameTxt;
    [SerializeField] private Image spellIcon;
    [SerializeField] private TextMeshProUGUI spellPowerTxt;
    [SerializeField] private Animator animator;
    [SerializeField] private RectTransform progressBar;
    [SerializeField] private RectTransform progressBarContainer;


    /// <summary>
    /// Set by SetPlayer. Every signal handler compares the spell's caster with it, because the
    /// signals are global and each panel must react only to its own player.
    /// </summary>
    private SuperSpellPlayer player;
    /// <summary>
    /// The last spell that matched this player, kept so the click handler can open its details.
    /// </summary>
    private ActiveSpell activeSpell;


    private void Start() {
      GlobalContext.GetSignal<MatchFinishedSignal>().AddListenerOnce(OnMatchFinished);
    }


    public void OnPointerClick(PointerEventData eventData) {
      if (this.activeSpell != null) {
        
        var context = SpellDetailsDialogContext.CreateFromSpellDefinition(activeSpell.SpellData.Spell, (int) activeSpell.SpellData.SpellLevel);
        GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SpellDetailsDialog>(context);
      }
    }


    public void SetPlayer(SuperSpellPlayer player) {
      this.player = player;
      if (player != null) {
        GlobalContext.GetSignal<ActiveSpellEffectSetSignal>().AddListener(OnActiveSpellSet);
        GlobalContext.GetSignal<ActiveSpellEffectTimedOutSignal>().AddListener(OnActiveSpellTimedOut);
        GlobalContext.GetSignal<ActiveSpellEffectCanceledSignal>().AddListener(OnActiveSpellCanceled);
      }
    }


    private void OnMatchFinished(MatchResultVO result) {
      SetVisibility(false);
    }


    private void OnActiveSpellCanceled(ActiveSpell activeSpell) {
      if (activeSpell.SpellData.Caster == player) {
        // Ends the progress coroutine so the bar stops updating before the panel is hidden.
        StopAllCoroutines();
        animator.SetTrigger("Break");
        // Evaluates the animator once with zero delta, so the Break trigger is processed now,
        // before IsVisible is cleared in the next step.
        animator.Update(0);
        SetVisibility(false);
      }
    }


    private void OnActiveSpellTimedOut(ActiveSpell activeSpell) {
      if (activeSpell.SpellData.Caster == player) {
        SetVisibility(false);
      }
    }


    private void OnDestroy() {
      GlobalContext.GetSignal<ActiveSpellEffectSetSignal>().RemoveListener(OnActiveSpellSet);
      GlobalContext.GetSignal<ActiveSpellEffectTimedOutSignal>().RemoveListener(OnActiveSpellTimedOut);
      GlobalContext.GetSignal<ActiveSpellEffectCanceledSignal>().RemoveListener(OnActiveSpellCanceled);
      GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
    }


    private void OnActiveSpellSet(ActiveSpell activeSpell) {
      if (activeSpell.SpellData.Caster == player) {
        this.activeSpell = activeSpell;

        var service = GlobalContext.GetService<LocalizationService>();
        var name = service.GetText(activeSpell.SpellData.Spell.Description.Name);
        
        spellNameTxt.text = name;
        spellPowerTxt.text = activeSpell.SpellData.CastPower.ToString();
        spellIcon.sprite = activeSpell.SpellData.Spell.Visuals.Icon;

        // Clears a Break trigger that may still be pending from an earlier cancel, so it does not
        // fire on the new spell.
        animator.ResetTrigger("Break");
        SetVisibility(true);

        // Restarting means only one coroutine runs, and it always tracks the newest spell.
        StopAllCoroutines();
        StartCoroutine(PerformCastProgress(activeSpell));
      }
    }


    private void SetVisibility(bool isVisible) {
      animator.SetBool("IsVisible", isVisible);
    }


    private IEnumerator PerformCastProgress(ActiveSpell activeSpell) {
      this.progressBar.sizeDelta = new Vector2(this.progressBar.sizeDelta.x, this.progressBar.sizeDelta.y);
      var model = GlobalContext.GetModel<IMatchStateModel>();
      // Ticks are counted from ActivationTick, and duration is the spell's full length in ticks.
      var currentTick = model.CurrentTick - activeSpell.ActivationTick;
      var duration = (float) (activeSpell.EndTick - activeSpell.ActivationTick);
      while (currentTick <= activeSpell.EndTick) {
        // While the match is paused the bar keeps its width, but the loop still yields every
        // frame.
        if (!GlobalContext.GetModel<IMatchPauseModel>().IsPaused) {
          currentTick = model.CurrentTick - activeSpell.ActivationTick;
          // Sub-tick interpolation: seconds since the model's last tick, divided by TICK_TIME,
          // give the fraction of the current tick that has passed, so the bar moves smoothly
          // between ticks.
          var timeStampPassed = Time.time - model.LastTickTimeStamp;
          var timePerTick = timeStampPassed / MatchTypes.TICK_TIME;
          // Example: activation 100, end 200, current tick 150 and half a tick elapsed give (50 +
          // 0.5) / 100 = 0.505, so the bar is drawn at 49.5% of the container width. The clamp
          // keeps it between zero and full width.
          var tickProgress = (currentTick + timePerTick) / duration;

          this.progressBar.sizeDelta = new Vector2(Mathf.Clamp((1 - tickProgress) * this.progressBarContainer.rect.width, 0, this.progressBarContainer.rect.width), this.progressBar.sizeDelta.y);
        }

        yield return null;
      }
    }
  }
}
