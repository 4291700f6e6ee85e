/*
 * Shows one spell slot: it sets the image to the spell definition's icon, and hides or shows the
 * whole slot by toggling its own GameObject.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
	public class HeroSpellSlotWidget : MonoBehaviour
	{
		[SerializeField]
		private Image spellIcon;

		public void SetSpell(SpellDefinition spell)
		{
			spellIcon.sprite = spell.Visuals.Icon;
		}

		public void SetVisible(bool isVisible)
		{
			base.gameObject.SetActive(isVisible);
		}
	}
}
