/*
 * Shows a secondary-effect detail entry, whose value text is built by the entry's value object
 * from the spell level and upgrade availability. When the entry has detailed information, an info
 * button is shown. A click on it forwards the button container's world position and that
 * information to the callback set through SetShowDetailedInfoCallback. Update refreshes every
 * entry that is not a Text category.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using System;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SecondarySpellDetailHandler : SpellDetailHandler
    {
        private SpellSecondaryEffectDetailsEntry entry;
        private Action<Vector3, ASpellDetailsDefinition> showDetailedInfoCallback;

        public SecondarySpellDetailHandler(SpellDetailsEntryWidget widget) : base(widget)
        {
        }

        /// <summary>
        /// Returns true as soon as any parameter scales with level. An empty parameter list gives
        /// false.
        /// </summary>
        private bool HasUpgradeableValue(SpellSecondaryEffectDetailsEntry data)
        {
            foreach (var parameter in data.Value.Parameters)
            {
                if (parameter.ParameterType == SpellTextParameter.ETypes.LevelScaledNumber)
                {
                    return true;
                }
            }
            return false;
        }

        public void SetData(SpellSecondaryEffectDetailsEntry data, int spellLevel, bool upgradeAvailable)
        {
            entry = data;
            widget.SetIcon(data.Category.CategoryIcon);
            widget.SetUpgradeable(upgradeAvailable && HasUpgradeableValue(data));
            // The info button appears only when there is detailed information to open.
            if (data.DetailedInformation != null)
            {
                widget.ShowInfoButton(OnInfoButtonClicked);
            }
            else
            {
                widget.HideInfoButton();
            }

            if (data.Category.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.Text)
            {
                widget.SetText(new LocalizedText(data.Category.CategoryName));
                return;
            }

            widget.SetUpgradeable(false);

            ILocalizedText categoryText = new LocalizedText(data.Category.CategoryName);
            ILocalizedText valueText = data.Value.CreateText(spellLevel, upgradeAvailable);
            widget.SetText(categoryText, valueText, wrapValueText: true);
        }

        public override void Update(int spellLevel, bool upgradeAvailable)
        {
            if (entry != null && entry.Category.ValueType != SpellDetailsCategoryDefinition.ECategoryValueTypes.Text)
            {
                // The marker needs both an available upgrade and at least one level-scaled
                // parameter.
                widget.SetUpgradeable(upgradeAvailable && HasUpgradeableValue(entry));
                widget.UpdateValueText(entry.Value.CreateText(spellLevel, upgradeAvailable));
            }
        }

        public void SetShowDetailedInfoCallback(Action<Vector3, ASpellDetailsDefinition> callback)
        {
            showDetailedInfoCallback = callback;
        }

        private void OnInfoButtonClicked()
        {
            // Ignores clicks when no entry or no detailed information is set.
            if (entry == null || entry.DetailedInformation == null)
            {
                return;
            }

            // Sends the world position of the click-button container along with the entry's
            // detailed information.
            showDetailedInfoCallback.TryInvoke(widget.ClickButtonContainer.transform.position, entry.DetailedInformation);
        }
    }
}
