/*
 * A placeholder component that holds a prefab reference and, on Awake or on demand, creates one
 * copy of it. The copy becomes its child, or, when replaceWithLink is set, takes its place in the
 * hierarchy while the placeholder destroys itself. The copy is made through PrefabInstantiator, so
 * links and linkers nested in the prefab are resolved as well. Afterwards, IPrefabLinkListener
 * components on this object are told about the new instance.
 */
using System;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets.Prefabed.Runtime;
using UnityEngine;

namespace Assets.Source.Prefabed
{
    public sealed class PrefabLink : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private bool replaceWithLink;

        [SerializeField]
        private string instanceName;

        [SerializeField]
        private GameObject prefab;

        /// <summary>
        /// The created copy, not serialized; besides Instantiate, only Dispose and SetInstance
        /// change it.
        /// </summary>
        private GameObject instance;

        public bool HasPrefab
        {
            get { return prefab != null; }
        }

        public bool IsInstantiated
        {
            get { return instance != null; }
        }

        private void Awake()
        {
            Instantiate();
        }

        /// <summary>
        /// Creates at most one copy: when a copy already exists or prefab is null, it returns the
        /// current instance, which may be null.
        /// </summary>
        public GameObject Instantiate()
        {
            if (HasPrefab && !IsInstantiated)
            {
                // With replacement, the copy goes under the link's parent as a sibling; otherwise
                // it becomes the link's child. worldPositionStays false keeps the prefab's local
                // transform values.
                Transform parent = replaceWithLink ? transform.parent : transform;
                instance = PrefabInstantiator.Instantiate(prefab, parent, false);

                if (!string.IsNullOrEmpty(instanceName))
                {
                    instance.name = instanceName;
                }

                if (replaceWithLink)
                {
                    // Copies the sibling index, world position, local scale and, for UI objects,
                    // anchors, pivot, size and anchored position, so the copy fills the link's
                    // slot.
                    int siblingIndex = transform.GetSiblingIndex();
                    instance.transform.SetSiblingIndex(siblingIndex);

                    instance.transform.position = transform.position;
                    instance.transform.localScale = transform.localScale;

                    RectTransform instanceRectTransform = instance.transform as RectTransform;
                    RectTransform linkRectTransform = transform as RectTransform;
                    if (instanceRectTransform && linkRectTransform)
                    {
                        instanceRectTransform.anchorMax = linkRectTransform.anchorMax;
                        instanceRectTransform.anchorMin = linkRectTransform.anchorMin;
                        instanceRectTransform.pivot = linkRectTransform.pivot;

                        instanceRectTransform.sizeDelta = linkRectTransform.sizeDelta;
                        instanceRectTransform.anchoredPosition = linkRectTransform.anchoredPosition;
                    }

                    // Unity delays Destroy until the end of the frame, so InformListeners below
                    // still finds this object's listeners.
                    Destroy(gameObject);
                }

                InformListeners();
            }

            return instance;
        }

        public T Instantiate<T>() where T : Component
        {
            var instance = Instantiate();
            return instance != null ? instance.GetComponent<T>() : null;
        }

        private void InformListeners()
        {
            if (instance != null)
            {
                var listeners = ListPool<IPrefabLinkListener>.Get();
                GetComponents(listeners);
                foreach (var listener in listeners) 
                    listener.OnPrefabInstantiated(instance);
                ListPool<IPrefabLinkListener>.Pool(listeners);
            }
        }

        /// <summary>
        /// Clearing the field after destroying lets a later Instantiate create a fresh copy.
        /// </summary>
        public void Dispose()
        {
            if (IsInstantiated)
            {
                Destroy(instance.gameObject);
                instance = null;
            }
        }

        /// <summary>
        /// Sets the instance without creating anything or notifying listeners; a non-null value
        /// makes Instantiate return it instead of making a copy.
        /// </summary>
        public void SetInstance(GameObject instance)
        {
            this.instance = instance;
        }

        public GameObject GetInstance()
        {
            return instance;
        }

        public GameObject GetPrefab()
        {
            return prefab;
        }

        public void SetPrefab(GameObject prefab)
        {
            this.prefab = prefab;
        }
    }
}
