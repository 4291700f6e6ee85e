/*
 * Default anchor that returns the object's own world position; subclasses override it to spread
 * positions.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.View.Anchors
{
	public class AnchorComponent : MonoBehaviour
	{
		public virtual Vector3 GetAnchorPosition ()
		{
			return transform.position;
		}
	}
}
