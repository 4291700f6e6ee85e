/*
 * Draws a star rating across a fixed row of images, where each ranking point is worth half a star.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
	public class RankingStarsWidget : AWidget
	{
		[SerializeField]
		private Sprite emptyStar;

		[SerializeField]
		private Sprite fullStar;

		[SerializeField]
		private Sprite halfStar;

		[SerializeField]
		private Image[] starContainers;

		public void SetRankingValue(int rankingValue)
		{
			// For example, ranking 5 gives 2 full stars and 3 filled stars: stars 0 and 1 are
			// full, star 2 is half and the rest are empty. Stars beyond the number of images are
			// not drawn.
			int fullStars = Mathf.FloorToInt(rankingValue / 2f);
			int filledStars = fullStars + rankingValue % 2;
			for (int i = 0; i < starContainers.Length; i++)
			{
				Sprite sprite = emptyStar;
				if (i < fullStars)
				{
					sprite = fullStar;
				}
				else if (i < filledStars)
				{
					sprite = halfStar;
				}
				starContainers[i].sprite = sprite;
			}
		}
	}
}
