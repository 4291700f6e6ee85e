/*
 * Lets a tap trigger a random action animation on a Spine UI character that was assigned earlier.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	public class TapableCharacterWidget : AWidget
	{
		private UISpineCharacter character;


		public void SetCharacter(UISpineCharacter character)
		{
			this.character = character;
		}


		public void PlayRandomAnimation()
		{
			// Only an idle character reacts, so taps during an action do not restart it.
			if (character.IsIdleAnimation)
			{
				character.PlayRandomActionAnimation();
			}
		}
	}
}
