/*
 * Abstract base for a displayed hero. It exposes three serialized anchor transforms that
 * HeroAnchor aligns against and leaves scaling to subclasses.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public abstract class HeroView : MonoBehaviour
	{
		[SerializeField]
		private Transform headAnchor;
		[SerializeField]
		private Transform centerAnchor;
		[SerializeField]
		private Transform footAnchor;

		public Transform HeadAnchor => headAnchor;
		public Transform CenterAnchor => centerAnchor;
		public Transform FootAnchor => footAnchor;

		public abstract void SetScale(float scale);
	}
}
