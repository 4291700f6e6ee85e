using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    /// <summary>
    /// Shows and hides a widget. This one switches the widget's game object on and off; subclasses
    /// show the change in their own way.
    /// </summary>
    public class WidgetVisualizer : MonoBehaviour
    {
        public virtual bool IsVisible
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        public virtual void Show(bool instant)
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide(bool instant)
        {
            gameObject.SetActive(false);
        }
    }
}
