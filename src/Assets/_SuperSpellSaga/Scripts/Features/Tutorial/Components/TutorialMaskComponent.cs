/*
 * While enabled, moves the tutorial components that TutorialService finds for componentIdentifier
 * under this object's transform. On disable, it puts each one back under the parent it had when
 * collected. OnEnable must collect before moving, because MaskEntry records each original parent
 * at construction. The list is rebuilt on every enable, so each revert uses the parents from the
 * latest collection.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Components
{
    public class TutorialMaskComponent : MonoBehaviour
    {
        /// <summary>
        /// Pairs a component with its parent at collection time so RevertComponents can restore
        /// that exact parent.
        /// </summary>
        private class MaskEntry
        {
            public readonly TutorialComponent Component;
            public readonly Transform Parent;

            public MaskEntry(TutorialComponent component)
            {
                Component = component;
                Parent = component.transform.parent;
            }
        }

        [SerializeField] private string componentIdentifier;

        private List<MaskEntry> maskedComponents;


        private void OnEnable()
        {
            CollectComponents();
            MoveComponentsToMask();
        }

        private void OnDisable()
        {
            RevertComponents();
        }

        private void CollectComponents()
        {
            var components =
                GlobalContext.GetService<TutorialService>().FindComponents<TutorialComponent>(componentIdentifier);

            // A new list is built each time, so entries from an earlier enable are not reverted
            // twice.
            maskedComponents = new List<MaskEntry>();
            foreach (var comp in components)
            {
                maskedComponents.Add(new MaskEntry(comp));
            }
        }

        private void MoveComponentsToMask()
        {
            foreach (var entry in maskedComponents)
            {
                // Passing true keeps each component's world position while it changes parent.
                entry.Component.transform.SetParent(transform, true);
            }
        }

        private void RevertComponents()
        {
            foreach (var entry in maskedComponents)
            {
                entry.Component.transform.SetParent(entry.Parent, true);
            }
        }
    }
}
