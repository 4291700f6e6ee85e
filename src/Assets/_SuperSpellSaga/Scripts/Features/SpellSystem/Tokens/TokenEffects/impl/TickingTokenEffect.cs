/*
 * Base for token effects that act periodically over the token's lifetime. On attach, a positive
 * tick count splits the span from spawn tick to destruction tick into equal integer intervals. A
 * MatchTickInterval is then started that calls Tick each interval. Detach stops it. Subclasses
 * override Tick for their per-tick action.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class TickingTokenEffect : ATokenEffect
	{
		private readonly ObscuredInt tickCount;
		private MatchTickInterval tickInterval;

		public TickingTokenEffect(ObscuredInt tickCount)
		{
			this.tickCount = tickCount;
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			// A count of zero or less skips the division and starts no interval.
			if ((int) tickCount > 0)
			{
				ObscuredInt duration = (ObscuredInt) ((int) token.DestructionTick - (int) token.SpawnTick);

				// Integer division drops the remainder: spawn 10, destruction 40 and count 4 give
				// duration 30 and interval 7.
				ObscuredInt tickInterval = (ObscuredInt) ((int) duration/(int) tickCount);

				GlobalContext.GetService<MatchLogger>()
				             .Log(String.Format("Starting ticking token with duration = {0} and tick interval = {1}", duration, tickInterval));

				// The local shares the field's name, so `this.` is needed to store the interval
				// for Detach.
				this.tickInterval = new MatchTickInterval(tickInterval);
				this.tickInterval.TickSignal.AddListener(Tick);
				this.tickInterval.Start();
			}
		}

		protected override void Detach()
		{
			// Null when the tick count was not positive and no interval was created.
			if (tickInterval != null)
			{
				tickInterval.Stop();
			}
		}

		/// <summary>
		/// Overrides call base.Tick to keep the per-tick log line.
		/// </summary>
		virtual protected void Tick()
		{
			GlobalContext.GetService<MatchLogger>().Log("Token tick of entry {0}", token.GridEntry.Id);
		}
	}
}
