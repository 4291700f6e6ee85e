/*
 * Listens to EasyTouch touch-down events while enabled and sorts each touch into inside or outside
 * this widget's game object. A touch outside calls the Hide extension and logs; a touch inside
 * only logs, unless a subclass overrides the hooks.
 */
using Assets._SuperSpellSaga.Scripts.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using HedgehogTeam.EasyTouch;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    public class PopupWidget : AWidget
    {
        protected override void InitializeWidget()
        {
            base.InitializeWidget();
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();

            // Unsubscribing again on destroy is harmless, because removing a handler that is not
            // subscribed does nothing for a standard C# event.
            EasyTouch.On_TouchDown -= OnTouchDown;
        }

        private void OnEnable()
        {
            EasyTouch.On_TouchDown += OnTouchDown;
        }

        private void OnDisable()
        {
            EasyTouch.On_TouchDown -= OnTouchDown;
        }

        protected virtual void OnWidgetClicked()
        {
            UnityEngine.Debug.Log("Clicked inside widget");
        }

        protected virtual void OnClickedOutside()
        {
            this.Hide();
            
            UnityEngine.Debug.Log("Clicked outside of widget");
        }

        private void OnTouchDown(Gesture gesture)
        {
            if (gesture.IsOverUIGameObject(gameObject))
            {
                OnWidgetClicked();
            }
            else
            {
                OnClickedOutside();
            }
        }
    }
}
