/*
 * Configures each instantiated CharacterInformationPanel by passing the controller assigned in the
 * inspector to its OverrideAnimator method.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.PrefabLinkSetups;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Setup
{
    public class OpponentCharacterInformationPanelSetup : APrefabInstanceSetup<CharacterInformationPanel>
    {
        /// <summary>
        /// Assigned in the inspector and passed unchanged to every instantiated panel.
        /// </summary>
        [SerializeField]
        private RuntimeAnimatorController overrideController;

        protected override void OnPrefabInstantiated(CharacterInformationPanel component)
        {
            component.OverrideAnimator(overrideController);
        }
    }
}
