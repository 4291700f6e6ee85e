/*
 * Instantiates a list of prefabs under a parent transform. This happens automatically in Awake or
 * Start, depending on the step selected in the inspector, or on demand through InstantiatePrefabs.
 * A flag makes the batch run at most once per component, and subclasses can hook in just before
 * and just after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityUtilities.Common
{
    public class PrefabInstanteComponent : MonoBehaviour
    {
        [SerializeField] private EInitializationSteps initializationStep = default;
        [SerializeField] private List<GameObject> prefabs = default;
        [SerializeField] private Transform parent = default;
        
        public bool HasInstantiatedPrefabs { get; private set; }

        private void Awake()
        {
            HasInstantiatedPrefabs = false;
            if (initializationStep == EInitializationSteps.Awake)
            {
                InstantiatePrefabs();
            }
        }

        private void Start()
        {
            if (initializationStep == EInitializationSteps.Start)
            {
                InstantiatePrefabs();
            }
        }
        
        public void InstantiatePrefabs()
        {
            // Any later call does nothing, including the automatic Start call after an earlier
            // manual one.
            if (HasInstantiatedPrefabs)
                return;
            
            OnBeforeInstantiation();
            foreach (var prefab in prefabs)
            {
                // A null parent places each instance at the scene root.
                Instantiate( prefab, parent );
            }
            
            // The flag is set before OnAfterInstantiation runs, so that hook already sees
            // HasInstantiatedPrefabs as true.
            HasInstantiatedPrefabs = true;
            OnAfterInstantiation();
        }

        protected virtual void OnBeforeInstantiation()
        {
        }

        protected virtual void OnAfterInstantiation()
        {
        }

        
    }
}
