/*
 * Deals damage over time. The base TickingTokenEffect spreads the given number of ticks across the
 * token's lifetime. Each tick deals the per-tick damage, scaled by token level, to the token's
 * owner through MatchDamageService, credited to the creator.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class DotTokenEffect : TickingTokenEffect
	{
		private readonly ObscuredInt damagePerTick;

		/// <summary>
		/// The tick count goes to the base class; a count of zero or less starts no ticking, so no
		/// damage is ever dealt.
		/// </summary>
		public DotTokenEffect(ObscuredInt damageTickCount, ObscuredInt damagePerTick) : base(damageTickCount)
		{
			this.damagePerTick = damagePerTick;
		}

		protected override void Tick()
		{
			// Keeps the base tick logging before dealing damage.
			base.Tick();

			ObscuredInt calculatedDamage = SpellDefinition.GetCalculatedPower(token.TokenLevel, damagePerTick);
			var damageVo = DealDamageVO.Create(token.Creator, token.Owner, calculatedDamage, new TokenDamageSource(token.Definition));
			GlobalContext.GetService<MatchDamageService>().DealDamage(damageVo);
		}

	}
}
