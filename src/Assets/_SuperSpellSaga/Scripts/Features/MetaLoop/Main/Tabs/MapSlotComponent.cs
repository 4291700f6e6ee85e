/*
 * Map marker that ties a slot definition to a position; SlotId reads the definition's Id.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class MapSlotComponent : MonoBehaviour
    {
        [SerializeField]
        private MapSlotDefinition definition;

        public MapSlotDefinition Definition => this.definition;
        public int SlotId => definition.Id;
    }
}
