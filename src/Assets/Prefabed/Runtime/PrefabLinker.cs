/*
 * Keeps a list of bindings on a GameObject, each pairing a component field named by string with a
 * PrefabLink. At runtime it fills each field with the component of the field's type found on the
 * link's instance. The lookup and edit methods find, add or remove bindings by target and field
 * name. OnBeforeSerialize drops bindings whose field name is empty or cannot be found on the
 * target. BindPrefabs runs from Awake, or earlier from PrefabInstantiator, and only its first call
 * does any work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets.Prefabed.Runtime;
using Assets.Source.Prefabed;
using UnityEngine;

namespace Assets.Prefabed.Runtime
{
    /// <summary>
    /// One field assignment: the component written to, the link that supplies the instance, and the
    /// field's name, which is resolved by reflection.
    /// </summary>
    [Serializable]
    public class PrefabLinkBinding
    {
        public Component Target;
        public PrefabLink Link;
        public string FieldName;
    }

    public class PrefabLinker : MonoBehaviour, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Set by the first BindPrefabs call, so any later call returns at once without assigning
        /// fields again.
        /// </summary>
        private bool hasBinded = false;
        [SerializeField] private List<PrefabLinkBinding> bindings = new List<PrefabLinkBinding>();

        public List<PrefabLinkBinding> Bindings
        {
            get { return bindings; }
        }

        private void Awake()
        {
            BindPrefabs();
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        /// Bindings with a null target are kept; BindPrefabs skips them later with a warning.
        /// </summary>
        public void OnBeforeSerialize()
        {
            for (int i = bindings.Count - 1; i >= 0; i--)
            {
                var binding = bindings[i];
                if (binding.Target == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(binding.FieldName))
                {
                    Debug.LogWarning(
                        string.Format("[PrefabLinker] Removed binding from {0} because the field name is null or empty!",
                            gameObject.name), gameObject);
                    bindings.RemoveAt(i);
                }
                else
                {
                    var targetType = binding.Target.GetType();
                    // Private fields declared in a base class of the target are not returned by
                    // this lookup, so bindings to them are removed.
                    var field = targetType.GetField(binding.FieldName,
                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

                    if (field == null)
                    {
                        Debug.LogWarning(
                            string.Format(
                                "[PrefabLinker] Removed binding from {0} because the component '{1}' has no field '{2}'!",
                                gameObject.name, targetType.Name, binding.FieldName), gameObject);
                        bindings.RemoveAt(i);
                    }
                }
            }
        }

        public PrefabLink GetPrefabLink(Component target, string fieldName)
        {
            // Returns the first binding that matches both target and field name, or null if none
            // does.
            var entry = bindings.Find(x => x.Target == target && x.FieldName == fieldName);
            return entry != null ? entry.Link : null;
        }

        public bool HasLinksForTarget(Component target)
        {
            return bindings.Find(x => x.Target == target) != null;
        }

        public void DeleteBinding(Component target, string fieldName)
        {
            // Removes every matching binding, whereas the Find-based lookups see only the first
            // match.
            bindings.RemoveAll(x => x.Target == target && x.FieldName == fieldName);
        }

        public bool HasBinding(Component target, string fieldName)
        {
            return bindings.Find(x => x.Target == target && x.FieldName == fieldName) != null;
        }

        public void OnAfterDeserialize()
        {
        }

        /// <summary>
        /// Each binding is checked in turn; a failed check logs a warning and skips only that
        /// binding. The field receives instance.GetComponent(fieldType). For example,
        /// TestComponentToLink.privateComponent would get the TestPrefabComponent on the link's
        /// copy.
        /// </summary>
        public void BindPrefabs()
        {
            if (hasBinded)
                return;

            hasBinded = true;

            foreach (var binding in bindings)
            {
                if (binding.Target == null)
                {
                    Debug.LogWarning("The target of a linker entry is null!", this);
                    continue;
                }

                var targetType = binding.Target.GetType();
                var field = targetType.GetField(binding.FieldName,
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                if (field == null)
                {
                    Debug.LogWarning(string.Format("{0} - {1}: Prefabed field '{2}' not found!", name, targetType.Name, binding.FieldName),
                        this);
                    continue;
                }

                if (binding.Link == null)
                {
                    Debug.LogWarning(
                        string.Format("{0} - {1}: Prefabed field '{2}' has no prefab link!", name, targetType.Name, binding.FieldName), this);
                    continue;
                }

                if (!binding.Link.HasPrefab)
                {
                    Debug.LogWarning(
                        string.Format("{0} - {1}: PrefabLink '{2}' of field '{3}' has no prefab!", name, targetType.Name, binding.Link.name,
                            binding.FieldName), this);
                    continue;
                }

                // Returns the existing copy if the link already made one, for example in its own
                // Awake, so the copy is reused rather than created again.
                var instance = binding.Link.Instantiate();
                if (instance == null)
                {
                    Debug.LogWarning(
                        string.Format("{0} - {1}: PrefabLink '{2}' of field '{3}' has no instance!", name, targetType.Name, binding.Link.name,
                            binding.FieldName), this);
                    continue;
                }

                var fieldValue = instance.GetComponent(field.FieldType);
                if (fieldValue == null)
                {
                    Debug.LogWarning(
                        string.Format("{0} - {1}: PrefabLink '{2}' of field '{3}' has no component of type '{4}'!", name, targetType.Name,
                            binding.Link.name, binding.FieldName, field.FieldType), this);
                    continue;
                }

                field.SetValue(binding.Target, fieldValue);
            }
        }

        /// <summary>
        /// Replaces the link of an existing binding for this target and field, or appends a new
        /// binding. This keeps one binding per pair as long as all additions go through here.
        /// </summary>
        public void SetLink(Component target, string fieldName, PrefabLink link)
        {
            var binding = bindings.Find(existingBinding => existingBinding.Target == target && existingBinding.FieldName == fieldName);
            if (binding == null)
            {
                binding = new PrefabLinkBinding();
                binding.Target = target;
                binding.FieldName = fieldName;
                bindings.Add(binding);
            }

            binding.Link = link;
        }
    }
}
