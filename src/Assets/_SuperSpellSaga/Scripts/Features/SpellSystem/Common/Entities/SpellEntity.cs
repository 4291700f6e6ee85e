/*
 * Runs a spell's effects for a trigger. For every effect entry bound to the fired trigger, the
 * cast data is cloned, the entry's selector fills the clone's targets, and the effect executes on
 * that clone. After all matching entries have run, a hit signal is dispatched for the OnHit and
 * OnNonDamageHit triggers. Cloning per entry gives each effect its own target list, so one
 * selector's targets never leak into another effect.
 */
using System.Collections.Generic;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;



namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities
{
	public class SpellEntity : ISpellEntity
	{
		private readonly List<SpellEffectEntry> effectEntries;

		private bool casted;
		
		public SpellEntity( SpellCastVO spellCastVo, List<SpellEffectEntry> effectEntries)
		{
			CastVo = spellCastVo;
			this.casted = false;
			this.effectEntries = effectEntries;
		}

		public SpellCastVO CastVo { get; private set; }
		
		public void FireTrigger( ESpellEffectTriggers trigger, SpellCastVO castVo)
		{
			// The flag is set before any effect runs, including when no entry matches OnCast.
			if ( trigger == ESpellEffectTriggers.OnCast )
				casted = true;
			
			foreach ( SpellEffectEntry entry in effectEntries )
			{
				if (entry.Trigger == trigger)
				{
					SpellCastVO cachedCastVO = castVo.Clone(true);
					CollectTargets( cachedCastVO, entry.TargetSelector );
					ISpellEffect effect = entry.GetEffect();
					effect.Execute(cachedCastVO);
				}
			}

			// The signal receives the castVo that was passed in, not the per-entry clones that
			// carry the selected targets.
			DispatchSpellEffectSignals( trigger, castVo );
		}

		/// <summary>
		/// Replaces the clone's targets with fresh target VOs, one for each player the selector
		/// returns from a pooled list.
		/// </summary>
		void CollectTargets(SpellCastVO castVo, ISpellTargetSelector selector)
		{
			var playerTargets = ListPool<SuperSpellPlayer>.Get();
			selector.SelectTargets(castVo, playerTargets );
			
			castVo.Targets.Clear();
			foreach ( var target in playerTargets )
			{
				castVo.Targets.Add( new SpellCastTargetVO( castVo, target ) );
			}
		}

		private void DispatchSpellEffectSignals(ESpellEffectTriggers trigger, SpellCastVO castVo)
		{
			switch (trigger)
			{
				case ESpellEffectTriggers.OnCast:
					break;
				case ESpellEffectTriggers.OnHit:
					// true marks a damaging hit; OnNonDamageHit below sends false. All other
					// triggers dispatch nothing.
					GlobalContext.GetSignal<SpellHitReceivedSignal>().Dispatch( true, castVo );
					break;
				case ESpellEffectTriggers.OnBlock:
					break;
				case ESpellEffectTriggers.OnCancel:
					break;
				case ESpellEffectTriggers.OnTimeOut:
					break;
				case ESpellEffectTriggers.OnCastStart:
					break;
				case ESpellEffectTriggers.OnNonDamageHit:
					GlobalContext.GetSignal<SpellHitReceivedSignal>().Dispatch( false, castVo );
					break;
			}
		}
	}
}
