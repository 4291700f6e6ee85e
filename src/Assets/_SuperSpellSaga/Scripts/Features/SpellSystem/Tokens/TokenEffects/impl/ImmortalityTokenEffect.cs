/*
 * Makes the token's owner immortal while the token is attached. This instance is registered as an
 * immortality source in the match damage model. Detach unregisters it and then asks for a kill
 * check on the owner.
 */
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class ImmortalityTokenEffect : ATokenEffect
	{
		public ImmortalityTokenEffect()
		{ 
        }

		protected override void AttachTo(TokenEntryAttachment token)
		{
			// Passes `this` as the source, so the later removal matches this effect's own
			// registration.
			GlobalContext.GetModel<IMatchDamageModel>().AddImmortality(token.Owner, this);
		}

		protected override void Detach()
		{
			// Check killed to resolve instant token destroy. for example, prison trap.
            SuperSpellPlayer owner = token.Owner;
            GlobalContext.GetModel<IMatchDamageModel>().RemoveImmortality(token.Owner, this);
			// Dispatched after the removal so the kill check runs without this effect's
			// immortality counted.
			GlobalContext.GetSignal<PlayerCheckKilledSignal>().Dispatch(owner);
		}
	}
}
