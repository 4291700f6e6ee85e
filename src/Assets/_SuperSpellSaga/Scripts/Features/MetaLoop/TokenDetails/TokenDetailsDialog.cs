/*
 * Shows an icon, a localized header and a level-dependent description for a token. The texts are
 * rebuilt from the dialog context whenever the context changes. The close button is wired once at
 * initialization and requests close on the dialog.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.Source.Prefabed;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.TokenDetails
{
    public class TokenDetailsDialog : ADialog
    {
        [SerializeField] private Image               tokenIcon;
        [SerializeField] private TextMeshProUGUI     headerTxt;
        [SerializeField] private TextMeshProUGUI     descriptionTxt;
        [SerializeField, PrefabLink] private BaseButton closeButton;

        protected override void OnContextChanged()
        {
            var context = GetContext<TokenDetailsDialogContext>();
            
            tokenIcon.sprite = context.TokenDefinition.Visuals.Icon;
            TokenDetailsDefinition tokenDescription = context.TokenDefinition.Description.Details;
            // The header goes through the localization service taken from the global registry,
            // while the description is produced by the details definition for the context's token
            // level.
            string header = GlobalContext.GetService<LocalizationService>().GetText(tokenDescription.Header);
            headerTxt.text      = header;
            descriptionTxt.text = tokenDescription.LocalizeMessage(context.TokenLevel);
        }

        protected override void InitializeView()
        {
            base.InitializeView();

            // Subscribed only once, in InitializeView, so repeated openings do not add duplicate
            // close handlers.
            closeButton.ClickCallback += RequestClose;
        }
    }
}
