/*
 * Picks a random child transform's position on each call, or the object's own position when no
 * children are set.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.View.Anchors
{
	public class ArrayAnchorComponent : AnchorComponent
	{
		[SerializeField]
		private Transform[] childAnchors;

		public override Vector3 GetAnchorPosition ()
		{
			if (childAnchors.Length > 0)
				return childAnchors[UnityEngine.Random.Range (0, childAnchors.Length)].position;
			else
				return transform.position;
		}
	}
}
