/*
 * Applies damage to a match player: the modifiers the model holds for the target may rewrite the
 * DealDamageVO in place, and the result is capped at remaining hitpoints. Positive results are
 * stored in the global damage model, then hitpoints are reduced and damage and kill-check signals
 * are dispatched. SourceDamage keeps the pre-modifier amount for the log.
 */
namespace Assets
{
	namespace _SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services
	{
		using GameUtilities.Communication.Services.api;
		using GameUtilities.Communication.Registries.impl;
		using _SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
		using _SuperSpellSaga.Scripts.Features.SpellSystem.Models;
		using _SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
		using GameToolBox.GameUtilities.Pooling.impl;
		using UnityEngine;
		using _SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
		
		public class MatchDamageService : IService
		{
			private readonly MatchDamageModel model;
		
			public MatchDamageService(MatchDamageModel model)
			{
				this.model = model;
			}
		
			public DamageResultVO DealDamage(DealDamageVO vo)
			{
				var result = new DamageResultVO();
				result.SourceDamage = vo.Damage;
				result.Target = vo.Target;
				result.DamageDealer = vo.DamageDealer;
			
				var numModifiers = 0;
			
				if(!vo.Target.IsKilled)
				{
					// The loop walks a pooled copy of the modifiers, not the model's own
					// collection, and the copy goes back to the pool straight after.
					var modifiers = ListPool<IDamageModifier>.Get();
					modifiers.AddRange(model.GetModifiers(vo.Target));
					numModifiers = modifiers.Count;
					foreach(var subscription in modifiers)
					{
						subscription.ModifyDamage(vo);
					}
					ListPool<IDamageModifier>.Pool(modifiers);
				
					// Uses the damage after modifiers, e.g. 30 damage against 20 hitpoints applies
					// 20.
					result.AppliedDamage = Mathf.Min(vo.Damage, vo.Target.Hitpoints);
				
					if(result.AppliedDamage > 0f)
					{
						GlobalContext.GetModel<IMatchDamageModel>().StoreDamageResult(result);
					}
				
					DealDamageToPlayer(vo.Damage, vo.Target, vo.DamageDealer);
				}
			
				// Logging also runs for an already killed target, whose AppliedDamage stays at its
				// default.
				GlobalContext.GetService<MatchLogger>().Log(
					"<color=red>DAMAGE:</color> {0} damaged {1} with {2} by a {3} " +
					"(Original damage: {4} modified by {5} modifiers)",
					vo.DamageDealer.ToShortString(), 
					vo.Target.ToShortString(), 
					result.AppliedDamage,
            		vo.Source,
					result.SourceDamage,
					numModifiers
				);
			
				return result;
			}
		
			void DealDamageToPlayer(int damage, SuperSpellPlayer target, SuperSpellPlayer caster)
			{
				if(!target.IsKilled && damage > 0f)
				{
					var trueValue = Mathf.Min(damage, target.Hitpoints);
				
					target.AdjustHitpoints(-trueValue);
						
					var vo = new PlayerDamageVO(target, caster, damage, trueValue);
					GlobalContext.GetSignal<PlayerReceivedDamageSignal>().Dispatch(vo);
				
					// Dispatched after the damage signal, once hitpoints are already reduced.
					GlobalContext.GetSignal<PlayerCheckKilledSignal>().Dispatch(target);
				}
			}
		}
	}
}
