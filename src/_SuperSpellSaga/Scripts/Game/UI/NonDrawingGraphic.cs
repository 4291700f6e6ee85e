using UnityEngine.UI;

namespace _SuperSpellSaga.Scripts.Game.UI
{
    /// <summary>
    /// Purely used for UI element raycasting
    /// </summary>
    public class NonDrawingGraphic : Graphic
    {
        /// <summary>
        /// Both dirty calls are ignored, since the graphic has nothing to rebuild.
        /// </summary>
        public override void SetMaterialDirty() { return; }
        public override void SetVerticesDirty() { return; }

        protected override void OnPopulateMesh(VertexHelper vh) 
        { 
            // Clearing the mesh leaves nothing drawn while the graphic can still be a raycast
            // target.
            vh.Clear(); 
        }
    }
}
