/*
 * Shows a collection as one pooled renderer per item under Container. Initialize builds the
 * ComponentPool from the subclass's prefab on first use, either from Awake or from the first
 * SetCollection, and returns any renderers already under Container to the pool. Each SetCollection
 * pools every active renderer, then takes one renderer per item, reparents and resets it, and
 * passes it the data. Subclasses can hook in before a renderer is pooled and before data is
 * applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Pooling;
using UnityUtilities.UI.api;

namespace UnityUtilities.UI.impl
{
    public abstract class ACollectionRendererComponent<T> : MonoBehaviour, ICollectionRenderer<T>
    {
        #region Fields

        [SerializeField]
        private Transform Container;

        [SerializeField]
        private Transform PoolContainer;

        [SerializeField]
        private int poolCapacity = 10;

        private ComponentPool<ARendererComponent<T>> rendererPool;

        private IList<ARendererComponent<T>> activeRenderers;

        #endregion

        #region Properties

        protected abstract ARendererComponent<T> GetRendererPrefab();

        #endregion

        #region Methods

        private void Awake()
        {
            Initialize();
        }

        private void OnDestroy()
        {
            rendererPool.Dispose();
        }

        public void SetCollection(IEnumerable<T> collection)
        {
            // Initialize is repeated here because Awake does not run on an object that has never
            // been active, and SetCollection can be called before then.
            Initialize();

            foreach (var renderer in activeRenderers)
            {
                OnBeforePoolRenderer(renderer);

                rendererPool.Pool(renderer);
            }

            activeRenderers.Clear();

            foreach (var data in collection)
            {
                var renderer = rendererPool.Get();

                // With false, SetParent keeps the renderer's old local values, so scale and
                // position are reset to place it at the container origin.
                renderer.transform.SetParent(Container, false);
                renderer.transform.localScale = Vector3.one;
                renderer.transform.localPosition = Vector3.zero;

                activeRenderers.Add(renderer);

                OnBeforeApplyDataToRenderer(renderer);

                renderer.SetData(data);
            }
        }

        protected virtual void OnBeforeApplyDataToRenderer(ARendererComponent<T> renderer)
        {
            //optionally implement
        }

        protected virtual void OnBeforePoolRenderer(ARendererComponent<T> renderer)
        {
            //optionally implement
        }

        protected virtual void ClearExistingRenderers()
        {
            // These renderers were not handed out by the pool, so they are not in activeRenderers
            // and are pooled only here.
            var existingRenderers = Container.GetComponentsInChildren<ARendererComponent<T>>();

            foreach (var renderer in existingRenderers)
            {
                OnBeforePoolRenderer(renderer);

                rendererPool.Pool(renderer);
            }
        }

        private void Initialize()
        {
            if (rendererPool == null)
            {
                var rendererPrefab = GetRendererPrefab();
                rendererPool = new ComponentPool<ARendererComponent<T>>(PoolContainer, rendererPrefab, poolCapacity);
                rendererPool.Parent = PoolContainer;
                activeRenderers = new List<ARendererComponent<T>>();

                ClearExistingRenderers();
            }
        }

        #endregion
    }
}
