/*
 * Scene-side map prefab for one area that holds its stage, slot and boss markers, plus a pivot
 * marking the map's far end. AreaMapWidget instantiates it, reads the markers' world positions to
 * place its UI widgets, and turns the end pivot's height into the scroll area size.
 */
using System;
using UnityEngine;
using UnityUtilities.UI.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    [ExecuteInEditMode]
    public class AreaMapComponent : MonoBehaviour
    {
        [SerializeField]
        private Transform mapEndPivot;

        [SerializeField]
        private MapStageComponent[] stages = null;

        [SerializeField]
        private MapSlotComponent[] slots = null;

        [SerializeField]
        private MapBossComponent areaBoss = null;

        public MapStageComponent ActiveStage { get; private set; }

        /// <summary>
        /// The height is the end pivot's local y scaled to pixels. For example, a pivot at y 40
        /// with 100 pixels per unit gives 4000.
        /// </summary>
        public float GetMapHeight(float pixelsPerUnit)
        {
            var worldHeight = mapEndPivot.localPosition.y;
            
            
            return worldHeight * pixelsPerUnit;
        }
        
        /// <summary>
        /// Array.Find returns the first stage whose StageId matches, or null when none does;
        /// GetSlot works the same way for slots.
        /// </summary>
        public MapStageComponent GetStage(int id)
        {
            return Array.Find(stages, stage => stage.StageId == id);
        }
        
        /// <summary>
        /// Returns the serialized array itself, not a copy, so callers share it and any changes
        /// they make.
        /// </summary>
        public MapStageComponent[] GetStages()
        {
            return stages;
        }
        
        public MapSlotComponent GetSlot(int id)
        {
            return Array.Find(slots, slot => slot.SlotId == id);
        }
        
        public MapSlotComponent[] GetSlots()
        {
            return slots;
        }

        public MapBossComponent GetAreaBoss()
        {
            return areaBoss;
        }

        /// <summary>
        /// Sprites are handled by SpriteRendererHelper, and mesh renderers are set here by layer
        /// id. GetComponentsInChildren without arguments skips inactive children, so their mesh
        /// renderers keep their old layer.
        /// </summary>
        public void SetSortingLayer(string layer, int sortingOrder)
        {
            int layerId = SortingLayer.NameToID(layer);
            SpriteRendererHelper.SetSortingLayerInHierarchy(gameObject, layer, sortingOrder);
            
            var meshRenderers = GetComponentsInChildren<MeshRenderer>();
            foreach (var currentMeshRenderer in meshRenderers)
            {
                currentMeshRenderer.sortingLayerID = layerId;
                currentMeshRenderer.sortingOrder = sortingOrder;
            }
        }
    }
}
