/*
 * Serializable bundle of a name, description text and sprite icon, filled in through the Unity
 * inspector via private serialized fields and read by other code only through get-only properties.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [Serializable]
    public class DetailsDefinition
    {
        [SerializeField]
        private string name;
        [SerializeField]
        private string description;
        [SerializeField]
        private Sprite icon;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public Sprite Icon
        {
            get
            {
                return icon;
            }
        }
    }
}
