/*
 * Gives the number of deck slots to create for one spell category.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    using System;

    using EffectSystem.VOs;

    using UnityEngine;

    [Serializable]
    public class SpellCategoryRule
    {
        [SerializeField]
        public SpellCategoryDefinition category;

        [SerializeField]
        public int Count;
    }
}
