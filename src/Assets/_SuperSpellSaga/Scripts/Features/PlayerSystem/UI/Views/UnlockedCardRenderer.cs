/*
 * Renders one spell definition by setting the Inspector-assigned Image's sprite to the
 * definition's icon. A null definition throws a NullReferenceException.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine.UI;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class UnlockedCardRenderer : ARendererComponent<SpellDefinition> {
        [UnityEngine.SerializeField]
        Image cardIcon;

        public override void SetData(SpellDefinition data) {
            cardIcon.sprite = data.Visuals.Icon;
        }
    }
}
