using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    /// <summary>
    /// Draws the particles of an emitter in toward a target.
    /// </summary>
    public class ImplodingEmitter : MonoBehaviour
    {
        /// <summary>
        /// Where the particles are drawn to.
        /// </summary>
        public Transform targetPos;
    }
}
