/*
 * Damages the token's owner when the token's grid entry is destroyed by timeout. Attach subscribes
 * to the grid entry's event signal and Detach unsubscribes. Events that are not destroy events are
 * dropped. Damage is scaled by the token level, attributed to the token's creator with the token
 * definition as its source, and handed to MatchDamageService.
 */
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class DamageOnDestroyTokenEffect : ATokenEffect
	{
		private readonly ObscuredInt damageOnDestroy;

		public DamageOnDestroyTokenEffect(ObscuredInt damageOnDestroy)
		{
			this.damageOnDestroy = damageOnDestroy;
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			// Runs the shared base attach step before subscribing to the entry's events.
			base.AttachTo(token);

			token.GridEntry.EventSignal.AddListener(OnEventOccured);
		}

		protected override void Detach()
		{
			token.GridEntry.EventSignal.RemoveListener(OnEventOccured);
		}

		private void OnEventOccured(IGridEntryEventVO eventVo)
		{
			// The `as` cast yields null for every other event type, so those events are ignored.
			var destroyEventVo = eventVo as GridEntryDestroyEventVO;
			if (destroyEventVo != null)
			{
				OnDestroyed(destroyEventVo);
			}
		}

		private void OnDestroyed(GridEntryDestroyEventVO eventVo)
		{
			// Only timeout destruction deals damage. Destruction from any other source, such as
			// the Effect source that EntryDestroyerTokenEffect uses, does nothing here.
			if (eventVo.Source == EDestructionSources.Timeout)
			{
				// Damage is recomputed from the current token level when the event fires, not
				// cached at attach.
				ObscuredInt calculatedDamage = SpellDefinition.GetCalculatedPower(token.TokenLevel, damageOnDestroy);
				var damageVo = DealDamageVO.Create(token.Creator, token.Owner, calculatedDamage, new TokenDamageSource(token.Definition));
				GlobalContext.GetService<MatchDamageService>().DealDamage(damageVo);
			}
		}
	}
}
