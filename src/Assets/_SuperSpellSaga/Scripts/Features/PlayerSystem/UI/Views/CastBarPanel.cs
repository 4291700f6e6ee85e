/*
 * Draws a filling cast bar and the cast power for one player's spell cast in progress, reading the
 * cast model every frame and interpolating between match ticks. OnEnable subscribes to cast starts
 * and, if a player is already set, picks up a cast that is under way; OnDisable unsubscribes. Each
 * cast gets one coroutine, which runs until the model reports a different cast, or none, for the
 * caster.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
  public class CastBarPanel : MonoBehaviour, IPlayerView {

    [SerializeField] private TextMeshProUGUI spellPowerTxt;
    [SerializeField] private RectTransform castBar;
    [SerializeField] private RectTransform castBarContainer;

    private SuperSpellPlayer player;


    public void SetPlayer(SuperSpellPlayer player) {
      this.player = player;
    }


    private void OnEnable() {
      GlobalContext.GetSignal<SpellCastStartedSignal>().AddListener(OnSpellCastStarted);
      
      // Catches up with a cast that began while the panel was disabled.
      if (this.player != null) {
        ShowCurrentCast();
      }
    }


    private void OnDisable() {
      GlobalContext.GetSignal<SpellCastStartedSignal>().RemoveListener(OnSpellCastStarted);
    }


    private void OnSpellCastStarted(SpellCastVO castVo) {
      if (castVo.Caster == player) {
        ShowCurrentCast();
      }
    }
    

    private void ShowCurrentCast() {
      var spellCast = GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell(player);
      // If the player has no cast, the text and the bar are left unchanged.
      if (spellCast != null) {
        spellPowerTxt.text = spellCast.CastPower.ToString();

        StopAllCoroutines();
        StartCoroutine(PerformCastProgress(spellCast));

        castBar.sizeDelta = new Vector2(0, castBar.sizeDelta.y);
      }
    }


    private IEnumerator PerformCastProgress(SpellCastVO currentSpellCast) {
      this.castBar.sizeDelta = new Vector2(0, this.castBar.sizeDelta.y);
      var matchStateModel = GlobalContext.GetModel<IMatchStateModel>();
      var isCastingSpell = true;
      // The loop ends once the cast model's casting spell for the caster is no longer this cast;
      // the bar then keeps its last width.
      while (isCastingSpell) {
        var castingSpell = GlobalContext.GetModel<IMatchCastModel>().GetCastingSpell(currentSpellCast.Caster);
        if (castingSpell == currentSpellCast) {
          if (!GlobalContext.GetModel<IMatchPauseModel>().IsPaused) {
            var castTime = GlobalContext.GetModel<IMatchCastModel>().GetRelativeCastProgress(currentSpellCast.Caster);
            var timeStampPassed = Time.time - matchStateModel.LastTickTimeStamp;
            // The modifier is truncated to int and raised to at least 1, so the division below
            // never uses zero or a negative value.
            var castSpeed = (int) GlobalContext.GetModel<ICastSpeedModifierModel>().GetModifier(castingSpell.Caster, castingSpell.CastDurationTicks);
            castSpeed = Mathf.Max(castSpeed, 1);
            // This is the fraction of the current tick that has elapsed, divided by the modifier.
            // For example, half a tick with a modifier of 10 adds 0.05 to the relative progress
            // from the model, and the clamp keeps the bar within the container width.
            var timePerTick = timeStampPassed / MatchTypes.TICK_TIME / castSpeed;

            var castProgress = castTime + timePerTick;
            this.castBar.sizeDelta = new Vector2(Mathf.Clamp(castProgress * this.castBarContainer.rect.width, 0, this.castBarContainer.rect.width), this.castBar.sizeDelta.y);
          }
          yield return null;
        }
        else {
          isCastingSpell = false;
        }
      }
    }
  }
}
