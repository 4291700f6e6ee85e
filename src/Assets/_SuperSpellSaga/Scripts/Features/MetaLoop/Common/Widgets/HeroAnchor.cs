/*
 * Places a HeroView so that one of its anchor points (foot, head or center) sits on this
 * transform's origin, and scales it. Only one hero is kept at a time.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class HeroAnchor : MonoBehaviour
	{
		private HeroView heroView;

		[SerializeField]
		private EAnchors anchor;

		[SerializeField]
		private float heroScale = 1f;

		public bool HasHero => heroView != null;
		public float HeroScale => heroScale;

		public enum EAnchors
		{
			Foot,
			Head,
			Center
		}


		public void SetHero(HeroView heroInstance, float heroScale = -1f)
		{
			SetHero(heroInstance, anchor, heroScale);
		}


		public void SetHero(HeroView heroInstance, EAnchors anchor, float heroScale = -1f)
		{
			DestroyHero();

			// A negative scale, the default -1, keeps the stored scale; a non-negative value
			// replaces it for this and later calls.
			if (heroScale >= 0f)
			{
				this.heroScale = heroScale;
			}

			heroView = heroInstance;
			heroView.transform.SetParent(transform, false);
			// The offset cancels the scaled anchor position. A foot anchor at (0, -50) with scale
			// 2 gives the hero a local position of (0, 100).
			heroView.transform.localPosition = -GetAnchor(heroView, anchor).localPosition * HeroScale;
			heroView.SetScale(HeroScale);
		}


		private Transform GetAnchor(HeroView heroView, EAnchors anchor)
		{
			switch (anchor)
			{
				case EAnchors.Center:
					return heroView.CenterAnchor;
				case EAnchors.Head:
					return heroView.HeadAnchor;
				default:
				// Values outside the enum fall through to the foot anchor.
				case EAnchors.Foot:
					return heroView.FootAnchor;
			}
		}


		public void DestroyHero()
		{
			if (heroView != null)
			{
				Destroy(heroView.gameObject);
				heroView = null;
			}
		}
	}
}
