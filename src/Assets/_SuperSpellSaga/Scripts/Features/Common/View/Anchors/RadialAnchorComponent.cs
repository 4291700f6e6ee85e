/*
 * Returns a random point inside an ellipsoid around the object, sized per axis by extents; zero
 * extents give the exact position.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.View.Anchors
{
	public class RadialAnchorComponent : AnchorComponent
	{
		[SerializeField]
		private Vector3 extents = Vector3.zero;

		public override Vector3 GetAnchorPosition ()
		{
			// With extents (2,0,1), x varies by up to ±2, y stays fixed and z varies by up to ±1.
			return transform.position + Vector3.Scale (extents, UnityEngine.Random.insideUnitSphere);
		}

		private void OnDrawGizmosSelected ()
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine (transform.position, transform.position + extents);
			Gizmos.DrawLine (transform.position, transform.position - extents);
		}
	}
}
