/*
 * Cell factory that takes renderers from a component pool built from one prefab under the list
 * container, gives them their data, and returns them to the pool on release. Optional created and
 * released callbacks, one of each, let callers configure renderers as they come and go.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.api;
using System;
using UnityUtilities.Pooling;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    public class PrefabListCellFactory<T> : IListCellFactory<T>
    {
        #region Privates

        private RendererCallback rendererCreatedCallback;
        private RendererCallback rendererReleasedCallback;
        readonly ComponentPool<ListCellRenderer<T>> rendererPool;

        #endregion

        public PrefabListCellFactory(ListCellRenderer<T> rendererPrefab, UnityEngine.Transform listContainer, int poolCapacity = 25)
        {
            // The pool receives the container, the prefab and poolCapacity, which defaults to 25.
            rendererPool = new ComponentPool<ListCellRenderer<T>>(listContainer, rendererPrefab, poolCapacity);
        }

        public ListCellRenderer<T> CreateRenderer(ListController<T> controller, T data)
        {
            var renderer = rendererPool.Get();
            // Runs before the created callback, so the callback sees a renderer that already holds
            // its data and has been initialized and updated.
            renderer.SetCellData(data);

            if (rendererCreatedCallback != null)
            {
                rendererCreatedCallback(renderer);
            }

            return renderer;
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through IListCellFactory&lt;T&gt;, as
        /// ListController calls it. ResetRenderer runs before the released callback and before the
        /// renderer is pooled.
        /// </summary>
        void IListCellFactory<T>.ReleaseRenderer(ListCellRenderer<T> renderer)
        {
            renderer.ResetRenderer();
            if (rendererReleasedCallback != null)
            {
                rendererReleasedCallback(renderer);
            }
            rendererPool.Pool(renderer);
        }

        /// <summary>
        /// Wraps the callback so it runs only for renderers of type U and silently skips all
        /// others. Replaces any earlier created callback.
        /// </summary>
        public void SetRendererCreatedCallback<U>(System.Action<U> callback) where U : ListCellRenderer<T>
        {
            SetRendererCreatedCallback((renderer) =>
            {
                var r = renderer as U;
                if (r != null)
                {
                    callback(r);
                }
            });
        }

        public void SetRendererCreatedCallback(RendererCallback callback)
        {
            rendererCreatedCallback = callback;
        }

        /// <summary>
        /// Same type filter as the created variant; replaces any earlier released callback.
        /// </summary>
        public void SetRendererReleasedCallback<U>(System.Action<U> callback) where U : ListCellRenderer<T>
        {
            SetRendererReleasedCallback((renderer) =>
            {
                var r = renderer as U;
                if (r != null)
                {
                    callback(r);
                }
            });
        }

        public void SetRendererReleasedCallback(RendererCallback callback)
        {
            rendererReleasedCallback = callback;
        }

        /// <summary>
        /// Signature shared by the created and released callbacks.
        /// </summary>
        public delegate void RendererCallback(ListCellRenderer<T> renderer);
    }
}
