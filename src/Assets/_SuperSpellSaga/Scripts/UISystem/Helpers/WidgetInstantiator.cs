/*
 * Creates a widget from a prefab, taking one from the prefab pool when that prefab has a pool and
 * cloning the prefab otherwise, then parents and initializes it.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Helpers
{
    public static class WidgetInstantiator
    {
        public static T Instantiate<T>(T widgetPrefab) where T : AWidget
        {
            // A null parent with worldPositionStays true leaves the widget at the scene root.
            return Instantiate(widgetPrefab, null, true);
        }

        public static T Instantiate<T>(T widgetPrefab, Transform parent, bool worldPositionStays) where T : AWidget
        {
            T widget;
            if (PrefabPool.HasPool(widgetPrefab))
            {
                widget = PrefabPool.Get<T>(widgetPrefab);
            }
            else
            {
                widget = GameObject.Instantiate<T>(widgetPrefab);
            }
            widget.transform.SetParent(parent, worldPositionStays);
            // Runs on every call, so pooled widgets are initialized again each time they are
            // reused.
            widget.Initialize();

            return widget;
        }
    }
}
