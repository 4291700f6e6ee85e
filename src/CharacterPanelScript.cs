/*
 * Spawns floating effects over one player's character when the match reports that player took
 * damage, was healed or fully blocked a spell. Each signal is filtered to the player set through
 * IPlayerView. Effect prefabs are instantiated under the HP modifier parent. A static coroutine
 * also shows a tooltip panel while a touch is held.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication;
using Registries = GameUtilities.Communication.Registries;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using HedgehogTeam.EasyTouch;

public class CharacterPanelScript : MonoBehaviour, IPlayerView {
    public RectTransform NumberEffectAnchor;
    public RectTransform HpModifierEffectParent;
    public CharacterNumberEffectScript NumberEffectPrefab;
    public SpellInteractionInfoPanel SpellInteractionPrefab;

    private SuperSpellPlayer Player;

    public void Start() {
        Registries.impl.GlobalContext.GetSignal<SpellBlockedSignal>().AddListener(OnSpellBlocked);
        Registries.impl.GlobalContext.GetSignal<PlayerReceivedDamageSignal>().AddListener(OnPlayerReceivedDamage);
        Registries.impl.GlobalContext.GetSignal<PlayerReceivedHealSignal>().AddListener(OnPlayerReceivedHeal);
    }

    private void OnDestroy() {
        Registries.impl.GlobalContext.GetSignal<SpellBlockedSignal>().RemoveListener(OnSpellBlocked);
        Registries.impl.GlobalContext.GetSignal<PlayerReceivedDamageSignal>().RemoveListener(OnPlayerReceivedDamage);
        Registries.impl.GlobalContext.GetSignal<PlayerReceivedHealSignal>().RemoveListener(OnPlayerReceivedHeal);
    }

    private void OnPlayerReceivedDamage(PlayerDamageVO data) {
        // Only positive applied damage is shown, so fully absorbed hits produce no "0".
        if (data.Target.Equals(Player) && data.AppliedDamage > 0) {
            // The amount is negated, so damage is shown as a negative change and heals as a
            // positive one.
            ShowNumberEffect(HpModifierEffectParent, -data.AppliedDamage);
        }
    }

    private void OnPlayerReceivedHeal(PlayerHealVO data) {
        if (data.Player.Equals(Player) && data.ActualPower > 0) {
            ShowNumberEffect(HpModifierEffectParent, data.ActualPower);
        }
    }

    private void OnSpellBlocked(DamageBlockVO data) {
        // Partial blocks are skipped here; only a complete block shows the text.
        if (data.DamageVo.Target == Player && data.IsBlockedCompletely) {
            var activeSpell = Registries.impl.GlobalContext.GetModel<IActiveSpellEffectModel>().GetActiveEffect(data.DamageVo.Target);
            var color = Color.gray;
            // The text is gray unless the target has an active spell effect, in which case that
            // spell's mana colour is used.
            if (activeSpell != null) {
                color = activeSpell.SpellData.Spell.ManaType.ManaColor;
            }

            ShowTextEffect(HpModifierEffectParent, "BLOCKED", color);
        }
    }

    public void SetPlayer(SuperSpellPlayer Player) {
        this.Player = Player;
    }

    private IEnumerator RunDamageCalcAnimation(PlayerDamageVO data, BoolObject IsRunningHitpointsAnimation) {

        yield break;
    }

    private IEnumerator RunHealCalcAnimation(PlayerHealVO Message, BoolObject IsRunningHitpointsAnimation) {
        yield break;
    }

    /// <summary>
    /// The parameter has the same name as the field and hides it; the callers pass the field in.
    /// </summary>
    private void ShowNumberEffect(Transform HpModifierEffectParent, int Change, bool KeepDefaultColor = false) {
        var NumberEffectInstance = Instantiate(NumberEffectPrefab);
        NumberEffectInstance.transform.SetParent(HpModifierEffectParent, false);
        NumberEffectInstance.Init(Change, KeepDefaultColor);
    }

    private void ShowTextEffect(Transform HpModifierEffectParent, string text, Color32 color) {
        var effectInstance = Instantiate(NumberEffectPrefab);
        effectInstance.transform.SetParent(HpModifierEffectParent, false);
        effectInstance.Init(text, color);
    }

    private void ShowSpellInteraction(string interactionName, Sprite element1Image, string element1Name, Sprite element2Image, string element2Name) {
        var effectInstance = Instantiate(SpellInteractionPrefab);
        effectInstance.transform.SetParent(HpModifierEffectParent, false);
        effectInstance.Init(interactionName, element1Image, element1Name, element2Image, element2Name);
    }

    /// <summary>
    /// Slightly delayed method for tooltip projection based on the user input
    /// </summary>
    /// <param name="toolTipPanel">Reference to the target tooltip panel GameObject</param>
    public static IEnumerator RunTooltip(RectTransform toolTipPanel, float delay = 0.125f) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);

            // A press released before the delay ends is treated as a tap, and no tooltip is shown.
            if (EasyTouch.GetTouchCount() == 0) {
                yield break;
            }
        }

        toolTipPanel.gameObject.SetActive(true);
        var pauseAnchor = new object();

        // The pause request is only dispatched when PhotonNetwork is in offline mode.
        if (PhotonNetwork.offlineMode) {
            Registries.impl.GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(true, pauseAnchor);
        }

        while (EasyTouch.GetTouchCount() > 0) {
            yield return null;
        }

        toolTipPanel.gameObject.SetActive(false);

        // This dispatch runs in both online and offline mode, using the same anchor object created
        // for this run.
        Registries.impl.GlobalContext.GetSignal<RequestMatchPauseSignal>().Dispatch(false, pauseAnchor);
    }
}
