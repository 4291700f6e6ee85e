/*
 * Serializable pair that maps a spell category asset to a display color, exposed through read-only
 * properties.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [Serializable]
    public class SpellRingColorEntry
    {
        [SerializeField]
        private SpellCategoryDefinition category;

        [SerializeField]
        private Color color;

        public SpellCategoryDefinition Category => category;

        public Color Color => color;
    }
}
