/*
 * Wraps a Unity Button and re-exposes its clicks as a plain ClickCallback event. InitializeWidget
 * caches the Button and subscribes OnClick. DestroyWidget unsubscribes it. Subclasses override
 * OnClick and call the base to keep the event firing.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons
{
    [RequireComponent(typeof(Button))]
    public class BaseButton : AWidget
    {
        private Button button;

        public event Action ClickCallback;

        public void RemoveAllListeners()
        {
            // Drops every subscriber at once. Assigning null is allowed because the event is
            // declared in this class.
            ClickCallback = null;
        }

        public virtual void SetInteractable(bool isInteractable)
        {
            // Uses the Button cached in InitializeWidget, so this must not be called before that.
            this.button.interactable = isInteractable;
        }

        protected override void InitializeWidget()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);
        }

        protected override void DestroyWidget()
        {
            button.onClick.RemoveListener(OnClick);
        }

        protected virtual void OnClick()
        {
            ClickCallback.TryInvoke();
        }
    }
}
