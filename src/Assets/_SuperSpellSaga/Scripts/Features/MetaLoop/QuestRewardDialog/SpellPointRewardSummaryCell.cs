/*
 * Shows a single spell point reward as a hero name, either a "new spell" label or a point amount,
 * and the spell card. The visible part lives on a separate child object that can be toggled, or
 * snapped to its idle pose with ShowInstant.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

using UnityUtilities.UI.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.QuestRewardDialog
{
    public class SpellPointRewardSummaryCell : AWidget
    {
        [SerializeField] private SpellCardVisualizer visualizer;
        [SerializeField] private LocalizedTextComponent heroNameTxt;
        [SerializeField] private LocalizedTextComponent rewardTxt;
        [SerializeField] private GameObject visuals;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            // The whole visualizer hierarchy is put on the "UI" sorting layer so the card draws
            // along with the dialog UI.
            visualizer.gameObject.SetSortingLayerInHierarchy("UI");
        }

        public void SetReward(SpellPointsReward reward)
        {
            // The hero name is reached through Spell.Owner.Owner, so the spell must have an owner
            // chain that ends in a character.
            heroNameTxt.SetText(new LocalizedText(reward.Spell.Owner.Owner.CharacterDefinition.Details.CharacterName));
            
            // Unlocking a spell shows a fixed label instead of the point count.
            if (reward.DidUnlockSpell)
            {
                rewardTxt.SetText(new LocalizedText("label_newSpell_questRewards"));
            }
            else
            {
                rewardTxt.SetText(new LocalizedRewardAmount(reward.SpellPoints));
            }

            visualizer.SetSpell(reward.Spell.SpellDefinition);
        }

        public void ShowInstant()
        {
            SetVisible(true);

            // The visuals object must carry an Animator; playing "Idle" skips any entry animation.
            visuals.GetComponent<Animator>().Play("Idle");
        }

        public void SetVisible(bool isVisible)
        {
            visuals.SetActive(isVisible);
        }
    }
}
