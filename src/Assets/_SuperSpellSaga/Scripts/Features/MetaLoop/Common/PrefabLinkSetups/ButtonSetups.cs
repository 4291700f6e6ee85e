/*
 * Setup components that configure buttons instantiated from prefab links, each through
 * APrefabInstanceSetup's typed callback. ButtonAudioSetup copies an audio provider onto the
 * button's audio component. The two ButtonSetup forms forward ClickCallback to a serialized
 * UnityEvent. The icon, label and currency variants call the base first to wire the click, then
 * set their visuals.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.PrefabLinkSetups
{
    public class ButtonAudioSetup : APrefabInstanceSetup<AudioControllerComponent_Button>
    {
        [SerializeField] private AAudioProvider AudioProviderAny;

        protected override void OnPrefabInstantiated(AudioControllerComponent_Button component)
        {
            component.AudioProviderAny = AudioProviderAny;
        }
    }

    /// <summary>
    /// Non-generic form for BaseButton roots. The generic form below serves subclasses whose extra
    /// setters the derived setups need.
    /// </summary>
    public class ButtonSetup : APrefabInstanceSetup<BaseButton>
    {
        [SerializeField] private Button.ButtonClickedEvent onClick;

        protected override void OnPrefabInstantiated(BaseButton component)
        {
            // Each instantiation adds a subscription that invokes whatever targets the serialized
            // UnityEvent holds.
            component.ClickCallback += onClick.Invoke;
        }
    }

    public class ButtonSetup<T> : APrefabInstanceSetup<T>
        where T : BaseButton
    {
        [SerializeField] private Button.ButtonClickedEvent onClick;

        protected override void OnPrefabInstantiated(T component)
        {
            component.ClickCallback += onClick.Invoke;
        }
    }

    public class IconButtonSetup : ButtonSetup<IconButton>
    {
        [SerializeField] private Sprite icon;

        protected override void OnPrefabInstantiated(IconButton component)
        {
            base.OnPrefabInstantiated(component);
            component.SetIcon(icon);
        }
    }

    public class LabelButtonSetup : ButtonSetup<LabelButton>
    {
        [SerializeField] private string locaKey;

        protected override void OnPrefabInstantiated(LabelButton component)
        {
            base.OnPrefabInstantiated(component);
            // Wraps the key in a LocalizedText with no format parameters.
            component.SetLabel(new LocalizedText(locaKey));
        }
    }

    public class LabeledIconButtonSetup : ButtonSetup<LabeledIconButton>
    {
        [SerializeField] private Sprite icon;
        [SerializeField] private string locaKey;

        protected override void OnPrefabInstantiated(LabeledIconButton component)
        {
            base.OnPrefabInstantiated(component);
            component.SetIcon(icon);
            // Uses the key overload with an empty parameter list.
            component.SetLabel(locaKey);
        }
    }

    public class LabelWithCurrencyButtonSetup : ButtonSetup<LabelWithCurrencyButton>
    {
        [SerializeField] private CurrencyDefinition currency;
        [SerializeField] private string locaKey;

        protected override void OnPrefabInstantiated(LabelWithCurrencyButton component)
        {
            base.OnPrefabInstantiated(component);
            // Only the currency icon is set. The amount label stays untouched by this setup.
            component.SetCurrency(currency);
            component.SetLabel(new LocalizedText(locaKey));
        }
    }
}
