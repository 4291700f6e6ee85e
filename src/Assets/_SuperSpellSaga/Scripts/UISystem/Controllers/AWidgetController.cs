/*
 * Base for controllers bound to a single AWidget of type T. At Start it resolves the widget,
 * initializes it and calls RegisterAtWidget. OnDestroy calls UnregisterFromWidget only if
 * registration happened and the widget still exists. Subclasses override the two empty hooks.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Controllers
{
    public class AWidgetController<T> : MonoBehaviour where T : AWidget
    {
        [SerializeField] private T widget;
        private bool isRegistered;

        public T Widget
        {
            get { return widget; }
        }

        void Start()
        {
            // The widget is searched for in order: the serialized reference first, then this
            // GameObject, then its children.
            if (widget == null)
            {
                widget = GetComponent<T>();
                if (widget == null)
                {
                    widget = GetComponentInChildren<T>();
                }
            }
            widget.Initialize();
            RegisterAtWidget(widget);
            isRegistered = true;
        }

        private void OnDestroy()
        {
            if (isRegistered)
            {
                isRegistered = false;
                // A Unity object compares equal to null once it is destroyed, so unregistration is
                // skipped if the widget was destroyed first.
                if (widget != null)
                {
                    UnregisterFromWidget(widget);
                }
            }
        }

        protected virtual void RegisterAtWidget(T widget)
        {
        }

        protected virtual void UnregisterFromWidget(T widget)
        {
        }
    }
}
