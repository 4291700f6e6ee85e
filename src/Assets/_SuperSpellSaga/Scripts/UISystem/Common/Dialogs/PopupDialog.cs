/*
 * Renders a PopUpDialogContext as a popup. Each time the context changes, the view localizes the
 * header and message keys and rebuilds the button row from pooled PopUpButton instances.
 * InitializeView must run before the first context change, because SetButtons needs the pool it
 * creates. Clicking any button asks for this dialog type to close and then runs that button's
 * callback.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs
{
    public class PopupDialog : ADialog
    {
        [SerializeField] private PopUpButton buttonPrefab;
        [SerializeField] private TextMeshProUGUI headerTxt;
        [SerializeField] private TextMeshProUGUI messageTxt;
        [SerializeField] private Transform buttonContainer;
        private ComponentPool<PopUpButton> buttonPool;

        protected override void InitializeView()
        {
            base.InitializeView();
            // Creates the pool that SetButtons draws every button from.
            buttonPool = new ComponentPool<PopUpButton>(buttonContainer, buttonPrefab, 5);
        }

        protected override void OnContextChanged()
        {
            base.OnContextChanged();
            PopUpDialogContext context = GetContext<PopUpDialogContext>();
            
            // The keys are looked up again on each context change, so reusing a context object
            // still produces fresh text.
            headerTxt.text = GlobalContext.GetService<LocalizationService>().GetText(context.HeaderLocaKey);
            messageTxt.text = GlobalContext.GetService<LocalizationService>().GetText(context.MessageLocaKey);
            SetButtons(context.Buttons);
        }

        private void SetButtons(List<PopUpDialogButtonVO> contextButtons)
        {
            // Hands every PopUpButton under the container to the pool before the new buttons are
            // taken, including inactive ones.
            buttonPool.Pool(buttonContainer.GetComponentsInChildren<PopUpButton>(true));

            foreach (PopUpDialogButtonVO buttonVo in contextButtons)
            {
                PopUpButton button = buttonPool.Get();
                // Passing worldPositionStays false, then resetting position and scale, places a
                // reused instance at the container origin at unit scale, whatever its previous
                // parent was.
                button.transform.SetParent(buttonContainer, false);
                button.transform.localPosition = Vector3.zero;
                button.transform.localScale = Vector3.one;

                button.SetLocaKey(buttonVo.ButtonLabelKey);
                // Each lambda captures its own iteration's buttonVo, so every button runs its own
                // callback. That callback may be null, because the VO constructor defaults it to
                // null.
                button.ClickCallback = () => OnButtonClicked(buttonVo.ButtonCallback);
            }
        }

        private void OnButtonClicked(System.Action callback)
        {
            // The close signal carries this dialog's runtime type and goes out before the callback
            // runs, so anything the callback opens comes after the close request.
            GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(GetType());
            callback.TryInvoke();
        }
    }
}
