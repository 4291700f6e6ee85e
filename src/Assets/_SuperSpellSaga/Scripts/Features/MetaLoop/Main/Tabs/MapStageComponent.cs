/*
 * Map marker that ties a stage definition to a position; StageId reads the definition's Id.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class MapStageComponent : MonoBehaviour
    {
        [SerializeField] 
        private StageDefinition definition;

        public int StageId => definition.Id;
        public StageDefinition Definition => this.definition;
    }
}
