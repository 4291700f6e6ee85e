/*
 * Unity asset, created from the editor's Create menu, that stores an identifier string and a list
 * of CustomTag entries and exposes both through getter-only properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Definitions
{
    [CreateAssetMenu(fileName = "CustomTagDefinition", menuName = "SuperSpellSaga/Common/CustomTagDefinition", order = 1)]
    public class CustomTagDefinition : ScriptableObject
    {
        [Tooltip("The identifier is used to fast check if a text contains custom tags.")]
        [SerializeField]
        private string customTagIdenfitier;
        public string CustomTagIdenfitier => this.customTagIdenfitier;

        [SerializeField]
        private List<CustomTag> customTags;
        /// <summary>
        /// The getter returns the serialized list itself, so changes made through it alter the list
        /// held by this asset.
        /// </summary>
        public List<CustomTag> CustomTags => this.customTags;
    }
}
