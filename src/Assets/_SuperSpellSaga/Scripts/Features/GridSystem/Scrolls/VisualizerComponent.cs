/*
 * AttachTo parents the object without keeping its world position, so local offsets apply relative
 * to the anchor; Detach destroys the whole object.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class VisualizerComponent : MonoBehaviour, IVisualizer
	{
		public void AttachTo(Transform anchor)
		{
			transform.SetParent (anchor, false);
		}

        public void Detach()
        {
            GameObject.Destroy (gameObject);
        }
    }
}
