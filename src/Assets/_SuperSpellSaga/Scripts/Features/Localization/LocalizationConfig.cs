/*
 * A ScriptableObject asset that binds the localization feature: it registers a LocalizationService
 * built from the custom tag definition and maps ChangeLanguageSignal to ChangeLanguageCommand.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization
{
    [CreateAssetMenu(fileName = "Config_Localization", menuName = "SuperSpellSaga/Configuration/Localization Config", order = 1)]
    public class LocalizationConfig : AConfigDefinition
    {
        /// <summary>
        /// Assigned in the asset's inspector; Bind reads it, so it must be set before binding.
        /// </summary>
        [SerializeField]
        private CustomTagDefinition customTags;

        public override void Bind(IBinder binder)
        {
            binder.BindService(new LocalizationService(customTags.CustomTagIdenfitier, customTags.CustomTags));
            binder.SignalBinder
                  .BindCommand(GlobalContext.GetSignal<ChangeLanguageSignal>(),
                               new ChangeLanguageCommand());
        }
    }
}
