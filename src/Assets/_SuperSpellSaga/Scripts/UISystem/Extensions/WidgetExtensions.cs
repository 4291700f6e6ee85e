/*
 * Shortcuts that reach a widget's WidgetVisualizer through RequireComponent to fetch it, show it
 * or hide it.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Extensions
{
    public static class WidgetExtensions
    {
        public static T GetWidgetVisualier<T>(this AWidget widget) where T : WidgetVisualizer
        {
            // The as cast yields null when the visualizer is not of type T, instead of throwing.
            T visualizer = widget.GetWidgetVisualier() as T;
            return visualizer;
        }

        public static WidgetVisualizer GetWidgetVisualier(this AWidget widget)
        {
            return widget.RequireComponent<WidgetVisualizer>();
        }

        public static void Show(this AWidget widget, bool instant)
        {
            widget.GetWidgetVisualier().Show(instant);
        }

        /// <summary>
        /// Here instant defaults to false, while Show requires the caller to pass it.
        /// </summary>
        public static void Hide(this AWidget widget, bool instant = false)
        {
            widget.GetWidgetVisualier().Hide(instant);
        }
    }
}
