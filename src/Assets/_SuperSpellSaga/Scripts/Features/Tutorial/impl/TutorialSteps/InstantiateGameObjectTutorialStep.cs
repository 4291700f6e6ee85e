/*
 * Tutorial step that instantiates a prefab under an optional parent and exposes the created object
 * through Instance, so later code can reach it.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class InstantiateGameObjectTutorialStep : ITutorialStep
    {
        private readonly GameObject prefab;
        private readonly Transform parent;

        public InstantiateGameObjectTutorialStep(GameObject prefab, Transform parent = null)
        {
            this.parent = parent;
            this.prefab = prefab;
        }

        /// <summary>
        /// Null until Execute runs. Each run replaces it with the newest copy.
        /// </summary>
        public GameObject Instance { get; private set; }

        public IEnumerator Execute(ITutorialController controller)
        {
            // Passing false keeps the prefab's local transform values relative to parent. A null
            // parent places the copy at the scene root.
            Instance = Object.Instantiate(prefab, parent, false);
            yield break;
        }
    }
}
