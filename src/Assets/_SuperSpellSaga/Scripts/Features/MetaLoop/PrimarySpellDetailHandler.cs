/*
 * Shows one spell-detail entry on a row widget, laid out by the category's value type. Text shows
 * only the category name. Numeric and LeveledPower parse the value as an integer, and any other
 * type shows the raw value as localized text. SetData stores the entry so that Update can later
 * recompute only LeveledPower values when the spell level or upgrade availability changes. A value
 * that cannot be parsed is logged and shown as "NaN" instead of throwing.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class PrimarySpellDetailHandler : SpellDetailHandler
    {
        private SpellDetailsEntry entry;

        public PrimarySpellDetailHandler(SpellDetailsEntryWidget widget) : base(widget)
        {
        }

        public void SetData(SpellDetailsEntry data, int spellLevel, bool upgradeAvailable)
        {
            entry = data;
            widget.SetIcon(data.Category.CategoryIcon);
            // Primary rows never get an info button. The upgrade marker is reset here so that only
            // the LeveledPower branch can turn it back on.
            widget.HideInfoButton();
            widget.SetUpgradeable(false);

            if (data.Category.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.Text)
            {
                widget.SetText(new LocalizedText(data.Category.CategoryName));
                // Text categories have no value part, so the row gets the single-text form and
                // skips all value handling.
                return;
            }

            ILocalizedText categoryText = new LocalizedText(data.Category.CategoryName);
            ILocalizedText valueText;
            if (data.Category.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.Numeric)
            {
                valueText = CreateNumericValue(data.Value);
            }
            else if (data.Category.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.LeveledPower)
            {
                widget.SetUpgradeable(upgradeAvailable);
                valueText = CreateLeveledValue(data.Value, spellLevel, upgradeAvailable);
            }
            else
            {
                valueText = new LocalizedText(data.Value);
            }

            widget.SetText(categoryText, valueText);
        }

        public override void Update(int spellLevel, bool upgradeAvailable)
        {
            // Does nothing before SetData has been called. Only LeveledPower values depend on
            // level, so other types keep their text.
            if (entry != null && entry.Category.ValueType == SpellDetailsCategoryDefinition.ECategoryValueTypes.LeveledPower)
            {
                widget.SetUpgradeable(upgradeAvailable);
                widget.UpdateValueText(CreateLeveledValue(entry.Value, spellLevel, upgradeAvailable));
            }
        }

        private ILocalizedText CreateLeveledValue(string value, int spellLevel, bool upgradeAvailable)
        {
            // The stored value is a base number, for example "10", which is turned into power for
            // the current level.
            if (int.TryParse(value, out int valueInt))
            {
                int currentPower = SpellDefinition.GetCalculatedPower(spellLevel, valueInt);
                var currentText = new LocalizedNumber(currentPower);

                if (upgradeAvailable)
                {
                    int nextPower = SpellDefinition.GetCalculatedPower(spellLevel + 1, valueInt);
                    // The upgrade shows only the gain. For example, a current power of 12 and a
                    // next-level power of 15 give 3, which is passed to "label_valueUpgrade".
                    int upgradeDifference = nextPower - currentPower;
                    // The tab delimiter separates the current power from the upgrade gain in one
                    // text.
                    var upgradeText = new LocalizedTextConcat(currentText, new LocalizedText("label_valueUpgrade", upgradeDifference)) { Delimiter = "\t" };
                    return upgradeText;
                }

                return currentText;
            }

            // Logs rather than throws, so one bad value still lets the row render.
            UnityEngine.Debug.LogException(new ArgumentException(string.Format("Value '{0}' can not be parsed to an integer!", value)));
            return new LocalizedText("NaN");
        }

        private ILocalizedText CreateNumericValue(string value)
        {
            if (int.TryParse(value, out var valueInt))
            {
                return new LocalizedNumber(valueInt);
            }

            UnityEngine.Debug.LogException(new ArgumentException(string.Format("Value '{0}' can not be parsed to an integer!", value)));
            return new LocalizedText("NaN");
        }
    }
}
