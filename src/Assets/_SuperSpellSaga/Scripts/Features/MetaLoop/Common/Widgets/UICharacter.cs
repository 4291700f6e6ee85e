/*
 * A hero view made of a single Image, scaled by resizing its rect relative to the size it had on
 * the first scale call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class UICharacter : HeroView
	{
		[SerializeField]
		private Image hero;

		private Vector2? defaultSize;


		public override void SetScale(float scale)
		{
			if (!defaultSize.HasValue)
			{
				// The original size is cached once, so scales do not compound. A 100x200 image at
				// 0.5 becomes 50x100, and at 2 afterward becomes 200x400.
				defaultSize = hero.rectTransform.sizeDelta;
			}

			Vector2 size = this.defaultSize.Value * scale;
			hero.rectTransform.sizeDelta = size;
		}


		public void SetColor(Color color)
		{
			hero.color = color;
		}
	}
}
