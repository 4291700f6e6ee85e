/*
 * Shows one mana type's UI icon; hiding toggles only the visuals child, so this component's
 * GameObject stays active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
	public class ManaSlotWidget : MonoBehaviour
	{
		[SerializeField]
		private GameObject visuals;

		[SerializeField]
		private Image manaIcon;

		public void SetVisible(bool isVisible)
		{
			visuals.SetActive(isVisible);
		}

		public void SetManaType(ManaDefinition manaType)
		{
			manaIcon.sprite = manaType.UiIcon;
		}
	}
}
