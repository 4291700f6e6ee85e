/*
 * Shows the name and icon of the spell a player is casting and drives a casting animation through
 * MatchCastPanelAnimator. A cast-start signal with a positive duration for this player loads the
 * model's current cast and turns the animation on. A cast-finish signal turns it off only when the
 * player has no more spells queued, so a queue of casts keeps the panel up. The end of the match
 * turns the animation off, and clicking opens a details dialog for the last loaded cast.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UIPanelType = Assets._SuperSpellSaga.Scripts.UISystem.View.UIPanelType;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class MatchCastPanel : MonoBehaviour, IPlayerView, IPointerClickHandler {

    [SerializeField] private TextMeshProUGUI spellNameTxt;
    [SerializeField] private Image spellIcon;

    [SerializeField] private MatchCastPanelAnimator animator;

    private SuperSpellPlayer player;
    private SpellCastVO spellCast;

    /// <summary>
    /// True from a handled cast start until the finish that empties the queue; finish signals are
    /// ignored while it is false.
    /// </summary>
    private bool isCasting;


    private void Start() {
      GlobalContext.GetSignal<MatchFinishedSignal>().AddListenerOnce(OnMatchFinished);
    }


    public void SetPlayer(SuperSpellPlayer player) {
      this.player = player;
      if (player != null) {
        GlobalContext.GetSignal<SpellCastStartedSignal>().AddListener(OnCastStarted);
        GlobalContext.GetSignal<SpellCastFinishedSignal>().AddListener(OnCastFinished);
      }
    }


    public void OnPointerClick(PointerEventData eventData) {
      if (this.spellCast != null) {
        var context = SpellDetailsDialogContext.CreateFromSpellDefinition(spellCast.Spell, (int) spellCast.SpellLevel);
        GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SpellDetailsDialog>(context);
      }
    }


    private void OnDestroy() {
      GlobalContext.GetSignal<SpellCastStartedSignal>().RemoveListener(OnCastStarted);
      GlobalContext.GetSignal<SpellCastFinishedSignal>().RemoveListener(OnCastFinished);
      GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
    }


    private void OnMatchFinished(MatchResultVO result) {
      this.animator.SetIsCasting(false);
    }


    private void FinishSpellCast() {
      var castModel = GlobalContext.GetModel<IMatchCastModel>();
      // While spells are still queued, the panel stays in its casting state and waits for the next
      // cast start to refresh it.
      if (!castModel.HasSpellsInQeue(player)) {
        isCasting = false;
        this.animator.SetIsCasting(false);
      }
    }


    private void StartSpellCast() {
      // Set before the model lookup, so it is true even when the model has no casting spell for
      // the player.
      isCasting = true;

      var castModel = GlobalContext.GetModel<IMatchCastModel>();
      var spellCast = castModel.GetCastingSpell(player);
      if (spellCast != null) {
        this.spellCast = spellCast;

        var service = GlobalContext.GetService<LocalizationService>();
        var name = service.GetText(spellCast.Spell.Description.Name);
        spellNameTxt.text = name;
        spellIcon.sprite = spellCast.Spell.Visuals.Icon;
        animator.SetIsCasting(true);
      }
    }


    private void OnCastStarted(SpellCastVO castVo) {
      // Zero-duration casts are skipped and never show the panel.
      if (castVo.CastDurationTicks > 0 && castVo.Caster == player) {
        StartSpellCast();
      }
    }


    private void OnCastFinished(SuperSpellPlayer caster) {
      if (isCasting && caster == player) {
        FinishSpellCast();
      }
    }
  }
}
