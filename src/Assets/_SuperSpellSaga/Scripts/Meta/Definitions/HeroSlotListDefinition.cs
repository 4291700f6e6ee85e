/*
 * An asset holding an ordered list of ManaDefinition entries used as hero slots, exposed directly
 * through HeroSlots; unlike the other definitions it derives from ScriptableObject rather than
 * ADefinition.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    [CreateAssetMenu(fileName = "HeroSlotListDefinition", menuName = "SuperSpellSaga/Meta/Hero Slot List - Definition", order = 1)]
    public class HeroSlotListDefinition : ScriptableObject
    {
        [SerializeField]
        List<ManaDefinition> heroSlots = null;

        public List<ManaDefinition> HeroSlots { get { return heroSlots; } }
    }
}
